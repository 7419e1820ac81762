/*
 * Runs DeviceControl and the REST data classes against the server the fixture starts, then checks
 * the commands, requests and table rows the server recorded. Every test signs in before it calls
 * anything, either directly or through Units, because the gateway and device calls run as the
 * signed-in user. Units puts the code groups into BeanFactory.Info before it asks for the device
 * list. The last test stops the server and checks that each data call returns its empty, null or
 * false result instead of throwing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PelteLin.Common;
using PelteLin.Models;
using PelteLin.Process;
using PelteLin.REST;
using Xunit;

namespace PelteLin.Tests
{
    /// <summary>The rules DeviceControl rests on, through the REST layer and the server stand-in.</summary>
    public class RestTests : AppFixture
    {
        /// <summary>
        /// Builds a new DeviceControl on a new Activity for each call, so no test shares a control
        /// instance with another.
        /// </summary>
        private DeviceControl Control() => new DeviceControl(new Android.App.Activity());

        private async Task<List<NodeUnit>> Units()
        {
            SignIn();
            // The code groups go into the shared BeanFactory.Info before the device list is
            // requested.
            BeanFactory.Info.listCodeGroup = DMLInfo.CodeDictionaryGroup("", "", "", false);
            // Empty strings for all four filters, with 3 as the last argument.
            return await DMLStore.GetListUnitAsync("", "", "", "", 3);
        }

        /// <summary>
        /// Reads the cmd field of the most recently recorded command. Last() throws if no command
        /// was recorded.
        /// </summary>
        private string LastCmd => (string)Data.Commands.Last()["cmd"];

        [Fact]
        public async Task Rs485RelayRowIsPickedByStateWhenTogglingAndByPurposeWhenTimed()
        {
            var units = await Units();
            var relay1 = units.Single(u => u.unit_name == "양액기 1번");
            // With the relay marked off, ProcessUnit485Relay has to choose the row that switches
            // it on.
            relay1.isRelayState = false;
            Assert.True(Control().ProcessUnit485Relay(relay1));
            // The command name shows which row was chosen, so this assert ties the choice to
            // isRelayState.
            Assert.Equal("R12_ONON", LastCmd);

            // 30 x 100 ms on a BUTTON_ON_SEC relay: the purpose's row, with the time in its value.
            var relay2 = units.Single(u => u.unit_name == "양액기 2번");
            Assert.True(Control().ProcessUnit485Relay(relay2));
            Assert.Equal("R2_ON_SEC", LastCmd);
            // The value field is compared as text, so the time must arrive as "30" exactly.
            Assert.Equal("30", (string)Data.Commands.Last()["value"]);
        }

        [Fact]
        public async Task ExternalDeviceOfAnotherBoardIsRefused()
        {
            var ext = (await Units()).Single(u => u.eUnitType == Const.eUnitType.EXT);
            // A board name the app does not handle makes ProcessExt return false before any
            // command is recorded, as the empty Commands list shows.
            ext.board_name = "ACME";
            Assert.False(Control().ProcessExt(ext));
            Assert.Empty(Data.Commands);
        }

        /// <summary>
        /// Each case pairs a gateway with a rule key and the REST path that gateway's firmware
        /// needs. The trailing comments give the gateway's type.
        /// </summary>
        [Theory]
        [InlineData("AA:BB:CC:00:00:04", "1001", "AutoMode/UpdateFlag_New")]              // GW_PC 8.50
        [InlineData("AA:BB:CC:00:00:02", "1002", "AutoMode/UpdateFlag")]                  // MB_10A
        public async Task AutomaticRuleIsSwitchedThroughTheCallItsFirmwareNeeds(string mac, string eventKey, string path)
        {
            SignIn();
            var gateway = DMLGateway.GetList("", "").Single(g => g.mac_address == mac);
            // Sets the target to the opposite of the stored flag, so every run makes a change the
            // asserts can see.
            bool use = !(bool)Row("rules", "eventKey", eventKey)["isUse"];

            Control().ProcessEventUseFlag(new NodeModeSetting { nodeGateway = gateway, macAddress = mac, eventKey = eventKey, isUse = use }, 0);

            // Three checks follow: the path of the last request, the flag in the server's rules
            // row, and isUseConfirm on the unit whose unit_id equals the rule key in a freshly
            // fetched list.
            Assert.Equal(path, Data.Requests.Last().Path);
            Assert.Equal(use, (bool)Row("rules", "eventKey", eventKey)["isUse"]);
            Assert.Equal(use, (await Units()).Single(u => u.unit_id == eventKey).isUseConfirm);
        }

        [Fact]
        public async Task WithTheServerDownCallsGiveTheirFailureValueWithoutThrowing()
        {
            // The relay is fetched while the server is still running, so ProcessPower can be tried
            // on it once the server is down.
            var relay = (await Units()).First(u => u.eUnitType == Const.eUnitType.RELAY);
            Server.Stop();

            // From here on, each call must return its failure value (an empty list, null or false)
            // instead of throwing.
            Assert.Empty(DMLGateway.GetList("", ""));
            Assert.Empty(await DMLGroup.GetListAsync(UserID));
            Assert.Null(DMLGateway.GetInformation("AA:BB:CC:00:00:01"));
            Assert.False(DMLGateway.CommandController("AA:BB:CC:00:00:01", Const.eCMDPowerController.RESET, 0, 0, ""));
            Assert.False(Control().ProcessPower(relay));
        }
    }
}
