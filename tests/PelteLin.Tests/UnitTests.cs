/*
 * Drives the device list (List2) and the add, edit, copy and delete screen (Add) through the
 * console. Each test checks the screen text, the server's unit rows and the commands the server
 * recorded. The constructor clears the BeanFactory globals. OpenList then signs in, fills the code
 * lists and the gateway list, and starts List2. RowOf and RowMenu find a row by the device's exact
 * name and open its menu, so tests address devices by name and not by position. The tests cover
 * gateway filtering, refresh, sorting, adding each kind of device, action time ranges, reordering,
 * and what happens when the network or the server is down.
 */
using System.Linq;
using PelteLin.Common;
using PelteLin.REST;
using Xunit;

namespace PelteLin.Tests
{
    /// <summary>Unit.List2 (the device list) and Unit.Add (add, edit, copy, delete a device) through the console engine.</summary>
    public class UnitTests : AppFixture
    {
        public UnitTests()
        {
            // A new process: the app's globals start empty.
            BeanFactory.Current = new BeanFactory.CurrentInfo();
            BeanFactory.User = new BeanFactory.UserInfo();
            BeanFactory.Info = new BeanFactory.CodeInfo();
        }

        /// <summary>Signs in and loads what the start screen loads, as a developer (who sees the action times), then opens the list.</summary>
        private string OpenList()
        {
            // Everything set here lives in BeanFactory, and all of it is set before List2 starts.
            SignIn();
            BeanFactory.User.Developer = true;
            BeanFactory.Info.listCode = DMLInfo.CodeDictionary("", false);
            BeanFactory.Info.listCodeGroup = DMLInfo.CodeDictionaryGroup("", "", "", false);
            BeanFactory.Current.listGateway = DMLGateway.GetList();
            return Run("start List2");
        }

        /// <summary>The row of the device list that shows this name.</summary>
        private int RowOf(string name)
        {
            var rows = (Host.IRows)Phone.Find("mRecyclerView");
            // Matches the name inside quotes, so a name that only appears within a longer one does
            // not match. First() throws if no row shows the name.
            return Enumerable.Range(0, rows.RowCount).First(i => Host.Phone.RowTexts(rows.RowView(i)).Contains("\"" + name + "\""));
        }

        private string RowMenu(string name, string item)
        {
            // Taps the row's menu icon and picks the item, returning the screen after the pick.
            Run("tap mRecyclerView " + RowOf(name) + " imgUnitMenu");
            return Run("menu " + item);
        }

        /// <summary>
        /// Throws if the view found is not a TextView.
        /// </summary>
        private string Text(string id) => ((Android.Widget.TextView)Phone.Find(id)).Text;

        [Fact]
        public void ListOpenedOverTheDashboardLeavesOutItsScheduleUnits()
        {
            Phone.Settings["battery_optimization_ignored"] = "true";
            Phone.Start(Phone.Launcher);
            Run("tap alertBtnClose");
            Run("tap imageViewMenuLeft");
            // The list is opened from the side menu after the dashboard's alert is closed. A list
            // opened this way leaves out the schedule unit.
            var screen = Run("menu UNIT 목록");
            Assert.Contains("\"양액기 1번\"", screen);
            Assert.DoesNotContain("\"양액 스케줄\"", screen);
        }

        [Fact]
        public void ListShowsTheGatewaysUnitsAndPickingAGatewayFilters()
        {
            var screen = OpenList();
            // The list opens on the first of four gateways and shows only that gateway's units.
            Assert.Contains("cboGateway [Spinner] \"메인 컨트롤러 (AA:BB:CC:00:00:01)\" (1/4)", screen);
            Assert.Contains("\"양액기 1번\"", screen);
            Assert.DoesNotContain("\"급수 펌프\"", screen);

            // Picking gateway 1 replaces the rows with the second gateway's units.
            screen = Run("pick cboGateway 1");
            Assert.Contains("\"급수 펌프\"", screen);
            Assert.DoesNotContain("\"양액기 1번\"", screen);
        }

        [Fact]
        public void PullToRefreshShowsTheServersChange()
        {
            OpenList();
            // The server's row is renamed after the list opened, so only the refresh can show the
            // new name.
            Row("units", "unit_name", "양액기 1번")["unit_name"] = "양액기 3번";
            Assert.Contains("\"양액기 3번\"", Run("refresh swipe_refresh_layout"));
        }

        [Fact]
        public void SortByAddressNameAndRegistrationUpAndDown()
        {
            // The newest create_time puts this device first when sorted by registration,
            // descending.
            Row("units", "unit_name", "양액기 1번")["create_time"] = "20260301090000";
            OpenList();
            var rows = (Host.IRows)Phone.Find("mRecyclerView");
            // Collects the names as shown before sorting. The expected first row is then computed
            // with .NET's default string order.
            var names = Enumerable.Range(0, rows.RowCount).Select(i => ((Android.Widget.TextView)Phone.Find("txtUnitName", rows.RowView(i))).Text).ToList();

            Run("tap laySort");
            Run("menu 장치명 ↓");
            Assert.Equal("장치명 ↓", Text("btnSortMenu"));
            Assert.Equal(0, RowOf(names.OrderByDescending(n => n).First()));
            Run("tap laySort");
            Run("menu 장치명 ↑");
            Assert.Equal(0, RowOf(names.OrderBy(n => n).First()));

            Run("tap laySort");
            Run("menu 주소 ↓");
            Assert.Equal("주소 ↓", Text("btnSortMenu"));
            // Descending by address puts this device first, and ascending puts the button device
            // first.
            Assert.Equal(0, RowOf("야간 환기"));
            Run("tap laySort");
            Run("menu 주소 ↑");
            Assert.Equal(0, RowOf("차광막 버튼"));

            Run("tap laySort");
            Run("menu 등록순 ↓");
            Assert.Equal("등록순 ↓", Text("btnSortMenu"));
            Assert.Equal(0, RowOf("양액기 1번"));
        }

        [Fact]
        public void PlusAddsARelayWithTheChosenActionAndTime()
        {
            OpenList();
            Run("pick cboGateway 1");
            var screen = Run("tap menuRight");
            Assert.Contains("mode=ADD", screen);
            Assert.Contains("\"제어장치 추가\"", screen);
            // menuRight opens Add in ADD mode, with no progress bar on screen.
            Assert.DoesNotContain("progressBar [ProgressBar]", screen);

            Run("pick cboUnitSeq 1");
            Run("pick cboRelayAction 1");
            Run("type edtRelayActionTime 7");
            // Tapping the name field fills in a default name built from the chosen sequence and
            // the type.
            Run("tap txtUnitName");
            Assert.Equal("2 릴레이", Text("edtUnitName"));
            screen = Run("tap BtnApply");

            Assert.Contains("화면 닫힘: Add", screen);
            Assert.Contains("\"2 릴레이\"", screen);
            var unit = Data.Table("units").Single(u => (string)u["mac_address"] == "AA:BB:CC:00:00:02" && (int)u["iUnit_id"] == 2);
            Assert.Equal("BUTTON_OFF", (string)unit["purposeKey"]);
            // The 7 typed into the time field is stored as 700, that is, 7 × 100.
            Assert.Equal(700, (int)unit["io_toggle_time"]);
            // BUTTON_OFF on an NC relay switches it to 0 at once.
            Assert.Contains(Data.Commands, c => (string)c["command"] == "SET_IO" && (int)c["cmd_num"] == 2 && (int)c["cmd_value"] == 0);
        }

        [Fact]
        public void RelayWithTheToggleActionIsAddedAndUpdated()
        {
            OpenList();
            Run("pick cboGateway 3");
            Run("tap menuRight");
            // The third action is toggle. It is saved as TOGGLE and is still selected when the
            // unit is edited.
            Assert.Contains("cboRelayAction [Spinner] \"토글\"", Run("pick cboRelayAction 2"));
            Run("type edtUnitName 토글 릴레이");
            Assert.Contains("\"토글 릴레이\"", Run("tap BtnApply"));
            Assert.Equal("TOGGLE", (string)Row("units", "unit_name", "토글 릴레이")["purposeKey"]);

            Assert.Contains("cboRelayAction [Spinner] \"토글\"", RowMenu("토글 릴레이", "수정"));
            Run("type edtUnitName 토글 릴레이 A");
            Assert.Contains("화면 닫힘: Add", Run("tap BtnApply"));
            Assert.Equal("TOGGLE", (string)Row("units", "unit_name", "토글 릴레이 A")["purposeKey"]);
        }

        [Fact]
        public void Rs485RelaySecondChannelIsAddedAndReopensOnItsChannel()
        {
            OpenList();
            Run("tap menuRight");
            Run("pick cboUnitLocation 1");
            // On the second location, the sixth type is the two-channel relay.
            Assert.Contains("cboUnitType [Spinner] \"RM-5C2 릴레이\"", Run("pick cboUnitType 5"));
            Run("pick cboRequestAction 2");
            Run("type edtUnitName 교반기 2번");
            Assert.Contains("\"교반기 2번\"", Run("tap BtnApply"));
            var unit = Row("units", "unit_name", "교반기 2번");
            // Choosing relay 2 stores 512 as req_start_address.
            Assert.Equal(512, (int)unit["req_start_address"]);

            var screen = RowMenu("교반기 2번", "수정");
            Assert.Contains("\"제어장치 수정\"", screen);
            Assert.Contains("cboUnitType [Spinner] \"RM-5C2 릴레이\"", screen);
            // Reopening the unit selects relay 2 again from that address.
            Assert.Contains("cboRequestAction [Spinner] \"릴레이 2\"", screen);
        }

        [Fact]
        public void SupplyMeterOnChannel90KeepsItsCountFromAddToEdit()
        {
            OpenList();
            Run("pick cboGateway 1");
            Run("tap menuRight");
            Run("pick cboUnitType 2");
            Run("pick cboPurposeOfUse 2");
            // The supply purpose changes the unit shown next to the time field.
            Assert.Equal("PC/ ℓ", Text("txtRelayActionMethod"));
            Run("type edtRelayActionTime 20");
            Run("tap txtUnitName");
            // The default name takes channel 90.
            Assert.Equal("90 유량", Text("edtUnitName"));
            Assert.Contains("화면 닫힘: Add", Run("tap BtnApply"));

            var unit = Row("units", "unit_name", "90 유량");
            // The count of 20 is stored unscaled, unlike the relay time, which is multiplied by
            // 100.
            Assert.Equal(20, (int)unit["io_toggle_time"]);
            Assert.Equal("SUPPLY", (string)unit["purposeKey"]);
            // Adding the meter also sets tempHumiType on its gateway's row.
            Assert.Equal("유량", (string)Row("gateways", "mac_address", "AA:BB:CC:00:00:02")["tempHumiType"]);

            RowMenu("90 유량", "수정");
            // Reopened, the count shows 20 again.
            Assert.Equal("20", Text("edtRelayActionTime"));
        }

        [Fact]
        public void UpdateSendsTheVersionQueryFirstForRs485ControlTypes()
        {
            OpenList();
            var screen = RowMenu("양액기 1번", "수정");
            Assert.Contains("mode=UPDATE", screen);
            Assert.Contains("\"제어장치 수정\"", screen);
            // On edit the type spinner is disabled.
            Assert.Contains("(disabled)", screen.Split('\n').First(l => l.Contains("cboUnitType")));
            // Opening this RS-485 unit sends VER_REQ to its address, 21.
            Assert.Contains(Data.Commands, c => (string)c["cmd"] == "VER_REQ" && (int)c["unit_address"] == 21);
        }

        [Fact]
        public void UpdateSavesTheWindSensorWithItsNorthSetting()
        {
            OpenList();
            RowMenu("풍향계", "수정");
            Assert.Equal("북향설정 - 북", Text("BtnSettingNorth"));
            Run("tap BtnSettingNorth");
            // One tap moves the north setting from 북 to 북동.
            Assert.Equal("북향설정 - 북동", Text("BtnSettingNorth"));

            Run("type edtUnitName 북쪽 풍향계");
            var screen = Run("tap BtnApply");
            Assert.Contains("\"북쪽 풍향계\"", screen);
            // After the save, 북동 is stored as unit_correction_value 2.
            Assert.Equal(2, (int)Row("units", "unit_name", "북쪽 풍향계")["unit_correction_value"]);

            // Reopened, the north set is kept.
            RowMenu("북쪽 풍향계", "수정");
            Assert.Equal("북향설정 - 북동", Text("BtnSettingNorth"));
        }

        [Fact]
        public void CopyPicksTheIRSignalThroughTheChainTestSendsItAndAddsTheCopy()
        {
            OpenList();
            Run("pick cboGateway 2");
            var screen = RowMenu("에어컨 켜기", "복사");
            Assert.Contains("mode=COPY", screen);
            // Copy opens with the source unit's signal already selected.
            Assert.Contains("cboIRSignal [Spinner] \"에어컨 전원\"", screen);

            // Picking another product updates the maker, remote and signal spinners to follow it.
            screen = Run("pick cboIRProduct 1");
            Assert.Contains("cboIRMaker [Spinner] \"SAMSUNG\"", screen);
            Assert.Contains("cboIRRemocon [Spinner] \"TV01\"", screen);
            Assert.Contains("cboIRSignal [Spinner] \"TV 전원\"", screen);

            Assert.Contains("토스트: IR 전송 완료", Run("tap BtnIRTest"));
            // The test button sends SEND_IR with the signal's code, 1002. The copy later stores
            // the same code as ir_code.
            Assert.Contains(Data.Commands, c => (string)c["command"] == "SEND_IR" && (int)c["cmd_num"] == 1002);

            Run("tap txtUnitName");
            Assert.Equal("TV 전원", Text("edtUnitName"));
            screen = Run("tap BtnApply");
            Assert.Contains("\"TV 전원\"", screen);
            // The copy is saved as a new IR row on the third gateway.
            Assert.Contains(Data.Table("units"), u => (string)u["mac_address"] == "AA:BB:CC:00:00:03" && (string)u["unit_type"] == "IR" && (int)u["ir_code"] == 1002);
        }

        [Fact]
        public void DeleteRemovesTheRelayTheIRAndTheRs485Unit()
        {
            OpenList();
            Run("pick cboGateway 1");
            // The delete screen is Add in delete mode, with the apply button labelled [삭제].
            var screen = RowMenu("급수 펌프", "삭제");
            Assert.Contains("\"제어장치 삭제\"", screen);
            Assert.Contains("[삭제]", screen);
            screen = Run("tap BtnApply");
            Assert.DoesNotContain("\"급수 펌프\"", screen);
            // Each delete removes both the list row and the server row. The three deletes cover a
            // relay on gateway 1, an IR unit on gateway 2 and an RS-485 sensor on gateway 0.
            Assert.Null(Row("units", "unit_name", "급수 펌프"));

            Run("pick cboGateway 2");
            RowMenu("에어컨 켜기", "삭제");
            screen = Run("tap BtnApply");
            Assert.DoesNotContain("\"에어컨 켜기\"", screen);
            Assert.Null(Row("units", "unit_name", "에어컨 켜기"));

            Run("pick cboGateway 0");
            RowMenu("풍향계", "삭제");
            Assert.DoesNotContain("\"풍향계\"", Run("tap BtnApply"));
            Assert.Null(Row("units", "unit_name", "풍향계"));
        }

        [Fact]
        public void UpdateSavesTheRelayAndTheIRUnit()
        {
            OpenList();
            Run("pick cboGateway 1");
            RowMenu("급수 펌프", "수정");
            Run("type edtUnitName 급수 펌프 A");
            Assert.Contains("\"급수 펌프 A\"", Run("tap BtnApply"));
            // Rows are looked up by unit_id, so the rename is checked on the same row that was
            // edited.
            Assert.Equal("급수 펌프 A", (string)Row("units", "unit_id", "3")["unit_name"]);

            Run("pick cboGateway 2");
            RowMenu("에어컨 켜기", "수정");
            Run("type edtUnitName 에어컨 A");
            // Saving an IR unit reports success with a toast.
            Assert.Contains("토스트: IR 수정 완료", Run("tap BtnApply"));
            Assert.Equal("에어컨 A", (string)Row("units", "unit_id", "11")["unit_name"]);
        }

        [Fact]
        public void SettingsOpensTheDevicesSettingsScreenOnlyForTypesThatHaveOne()
        {
            OpenList();
            Run("pick cboGateway 3");
            Run("tap mRecyclerView " + RowOf("환풍기") + " imgUnitMenu");
            // For a device type without settings, the open menu, the first screen line starting
            // with "-- menu", has no settings item.
            Assert.DoesNotContain("설정", Phone.Screen().Split('\n').First(l => l.StartsWith("-- menu")));
            Run("back");

            Run("pick cboGateway 0");
            var screen = RowMenu("풍향계", "설정");
            // For the wind sensor, settings opens SettingAddress with the gateway's MAC and the
            // unit type.
            Assert.Contains("화면 열림: SettingAddress (mac_address=AA:BB:CC:00:00:01, unit_type=WIND_DIRECTION", screen);
        }

        [Fact]
        public void SettingsOpensTheAddressScreenForTheLevelSensor()
        {
            // Adds the level sensor row on the server before the list opens.
            AddLevelSensor();
            OpenList();
            Run("pick cboGateway 0");
            Assert.Contains("화면 열림: SettingAddress (mac_address=AA:BB:CC:00:00:01, unit_type=XKC_Y25_RS485", RowMenu("수위 센서", "설정"));
        }

        [Fact]
        public void DraggedOrderIsSavedOnLeaving()
        {
            OpenList();
            Run("pick cboGateway 1");
            Run("drag mRecyclerView 0 1");
            // Dragging only reorders the rows on screen. No SetGroupUnitList request is sent yet.
            Assert.DoesNotContain(Data.Requests, r => r.Path == "Group/SetGroupUnitList");
            Run("back");
            // Leaving with back sends the order.
            var saved = Data.Requests.Last(r => r.Path == "Group/SetGroupUnitList").Body["list"];
            Assert.Equal("3", (string)saved[1]["unit_id"]);
            // The dragged pump, unit 3, is second in the saved list and gets position 1.
            Assert.Equal(1, (int)Row("units", "unit_name", "급수 펌프")["position"]);
        }

        [Fact]
        public void NewRs485MotorStepsTheAddressAroundTheEndsAndShowsItsActionTime()
        {
            OpenList();
            Run("pick cboGateway 1");
            Run("tap menuRight");
            var screen = Run("pick cboUnitLocation 1");
            Assert.Contains("cboUnitType [Spinner] \"MT-5DC 모터\"", screen);
            Assert.Contains("cboAddress [Spinner] \"1\"", screen);
            // The address wraps at both ends: minus from 1 gives 255, and plus from 255 gives 1.
            Assert.Contains("cboAddress [Spinner] \"255\"", Run("tap btnAddressMinus"));
            Assert.Contains("cboAddress [Spinner] \"1\"", Run("tap btnAddressPlus"));
            // One more plus sets address 2. That address becomes part of the default name and the
            // saved unit_id.
            Run("tap btnAddressPlus");

            Run("pick cboRelayAction 1");
            Assert.Equal("10", Text("edtRelayActionTime"));
            // The first action presets a time of 10, in units of 0.1 seconds.
            Assert.Equal(" 0.1초", Text("txtRelayActionMethodUnit"));

            Run("tap txtUnitName");
            Assert.Equal("#2 MT-5DC 모터", Text("edtUnitName"));
            Assert.Contains("\"#2 MT-5DC 모터\"", Run("tap BtnApply"));
            Assert.Equal("2", (string)Row("units", "unit_name", "#2 MT-5DC 모터")["unit_id"]);
        }

        [Fact]
        public void ActionTimesOutOfRangeAreRefused()
        {
            OpenList();
            Run("pick cboGateway 1");
            Run("tap menuRight");
            // A relay time outside 0 to 250 shows a toast and clears the field.
            Assert.Contains("토스트: 0 - 250 사이의 값만 입력 가능합니다.", Run("type edtRelayActionTime 300"));
            Assert.Equal("", Text("edtRelayActionTime"));

            // A supply meter counts up to 1000.
            Run("pick cboUnitType 2");
            Run("pick cboPurposeOfUse 2");
            Assert.DoesNotContain("토스트", Run("type edtRelayActionTime 900"));
            // With the supply purpose the range becomes 1 to 1000, so 900 is kept and 1200 is
            // cleared.
            Assert.Contains("토스트: 1 - 1000 사이의 값만 입력 가능합니다.", Run("type edtRelayActionTime 1200"));
            Assert.Equal("", Text("edtRelayActionTime"));
        }

        [Fact]
        public void Sm420RequestActionShowsOnlyItsOwnRows()
        {
            OpenList();
            Run("tap menuRight");
            Run("pick cboUnitLocation 1");
            var screen = Run("pick cboUnitType 6");
            // The 4-20mA action shows the decimal point and state spinners.
            Assert.Contains("cboRequestAction [Spinner] \"4-20mA\"", screen);
            Assert.Contains("cboDecimalPoint [Spinner]", screen);
            Assert.Contains("cboUnitStateDesc [Spinner]", screen);

            screen = Run("pick cboRequestAction 1");
            // The second action hides those spinners, and picking the first again brings them
            // back.
            Assert.DoesNotContain("cboDecimalPoint [Spinner]", screen);
            Assert.DoesNotContain("cboUnitStateDesc [Spinner]", screen);

            Assert.Contains("cboDecimalPoint [Spinner]", Run("pick cboRequestAction 0"));
        }

        [Fact]
        public void AddWithoutInternetClosesWithoutSaving()
        {
            OpenList();
            Run("pick cboGateway 1");
            Run("tap menuRight");
            Run("type edtUnitName 오프라인 릴레이");
            Run("set network off");
            var screen = Run("tap BtnApply");
            // With the network off, Apply closes the screen without saving the unit anywhere.
            Assert.Contains("화면 닫힘: Add", screen);
            Assert.DoesNotContain("\"오프라인 릴레이\"", screen);
            Assert.Null(Row("units", "unit_name", "오프라인 릴레이"));
        }

        [Fact]
        public void AddRefusesWhileTheServerCanNotBeReached()
        {
            OpenList();
            Run("pick cboGateway 1");
            Run("tap menuRight");
            Server.Stop();
            // With the server stopped, Apply shows the add failure dialog.
            Assert.Contains("제어장치 추가에 실패하였습니다. ( 이미 등록된 기기 입니다.", Run("tap BtnApply"));
            Run("press 확인");
            Run("back");

            // Once the dialog is confirmed and the list is back, menuRight refuses to open Add and
            // shows the server-communication message.
            Assert.Contains("ICT서버와 통신이 원활하지 않습니다. 잠시 후 다시 시도해 주세요.", Run("tap menuRight"));
        }
    }
}
