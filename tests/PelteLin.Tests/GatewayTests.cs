/*
 * Drives the gateway list, its row menus, the add-controller wizard, network setup and the slave
 * unit list through AppFixture's Run console, then checks the results in the server's Data tables,
 * Data.Commands and Data.Requests. Open goes from the launcher past the notice to a left-menu
 * item. RowOf and RowMenu find a row by the MAC text it shows and act on it. Actions that reach a
 * board are gated by typing phone digits: "5678" is accepted and "1234" is refused with nothing
 * sent. Until polls the screen while the app's background work runs.
 */
using System;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using PelteLin.Common;
using Xunit;

namespace PelteLin.Tests
{
    /// <summary>Gateway management (Gateway.List, Gateway.ListUnit) and the add-controller wizard, acted on through the console.</summary>
    public class GatewayTests : AppFixture
    {
        /// <summary>
        /// Resets BeanFactory's static state so each test begins like a fresh process.
        /// </summary>
        public GatewayTests()
        {
            // A new process: the app's globals start empty.
            BeanFactory.Current = new BeanFactory.CurrentInfo();
            BeanFactory.User = new BeanFactory.UserInfo();
            BeanFactory.APConnect = new BeanFactory.APConnectInfo();
        }

        /// <summary>From the launcher to the dashboard's left menu item.</summary>
        string Open(string leftMenu = "제어기 목록")
        {
            // With this setting the battery prompt never opens, so the next tap reaches the
            // notice.
            Phone.Settings["battery_optimization_ignored"] = "true";
            Phone.Start(Phone.Launcher);
            // Closes the notice dialog that opens with the dashboard.
            Run("tap alertBtnClose");
            // The left menu opens from the dashboard, and the chosen item's screen text is
            // returned.
            Run("tap imageViewMenuLeft");
            return Run("menu " + leftMenu);
        }

        Host.IRows Rows => (Host.IRows)Phone.Find("recyclerView");
        /// <summary>
        /// Finds the index of the first row whose texts contain the MAC. First throws if no row has
        /// it, which fails the test.
        /// </summary>
        int RowOf(string mac) => Enumerable.Range(0, Rows.RowCount).First(i => Host.Phone.RowTexts(Rows.RowView(i)).Contains(mac));
        string RowMenu(string mac, string item)
        {
            // Taps the menu icon inside that row, then picks the named item from the popup.
            Run("tap recyclerView " + RowOf(mac) + " imgGatewayMenu");
            return Run("menu " + item);
        }
        /// <summary>
        /// Returns null once the server no longer holds the gateway, which the delete tests rely
        /// on.
        /// </summary>
        JObject Gateway(string mac) => Row("gateways", "mac_address", mac);
        /// <summary>
        /// Matches on the "command" field of each command the server received.
        /// </summary>
        JObject[] Sent(string command) => Data.Commands.Where(c => (string)c["command"] == command).ToArray();

        /// <summary>Lets the app's background work run until the condition holds.</summary>
        string Until(Func<string, bool> done, int seconds)
        {
            string screen = Run("screen");
            // Keeps going until the condition holds or the real-time deadline passes. Each round
            // costs at least 200 ms plus a "wait 1", so 20 seconds allows only a limited number of
            // rounds. The last screen read is returned even if the condition never held.
            for (var end = DateTime.UtcNow.AddSeconds(seconds); !done(screen) && DateTime.UtcNow < end; screen = Run("wait 1"))
                Thread.Sleep(200);
            return screen;
        }

        #region list
        [Fact]
        public void ListShowsTheGatewaysAndPullsToRefresh()
        {
            string screen = Open();
            // The seeded data yields four gateway rows, shown as "position  :  name".
            Assert.Contains("recyclerView [RecyclerView] 4 rows", screen);
            Assert.Contains("\"1  :  메인 컨트롤러\"", screen);

            // The server row is renamed directly. Only the pull-to-refresh can bring the new name
            // onto the screen.
            Gateway("AA:BB:CC:00:00:02")["controllerName"] = "양액 컨트롤러";
            Assert.Contains("\"2  :  양액 컨트롤러\"", Run("refresh swipeRefreshLayout"));
        }

        [Fact]
        public void ListIsNotReorderedByDrag()
        {
            // List never turns its callback's dragEnabled on, so a drag doesn't start.
            Open();
            // The drag must be refused, and after back neither the stored position nor a list-save
            // request shows any change.
            Assert.Contains("recyclerView can't be dragged", Run("drag recyclerView 0 2"));
            Run("back");
            Assert.IsType<MainActivity>(Phone.Top);
            Assert.Equal(0, (int)Gateway("AA:BB:CC:00:00:01")["position"]);
            Assert.DoesNotContain(Data.Requests, r => r.Path == "Gateway/SetGatewayList");
        }

        [Fact]
        public void DeleteModeDeletesTheMarkedGatewaysAfterThePhoneDigits()
        {
            Open();
            // "다중 삭제" turns on delete mode. A row is marked by tapping it, and the right button
            // starts the delete behind the phone-digit check.
            RowMenu("AA:BB:CC:00:00:02", "다중 삭제");
            Run("tap recyclerView " + RowOf("AA:BB:CC:00:00:02"));
            Run("tap btnMenuRight");
            Run("dtype 5678");
            string screen = Run("press 확인");

            // After the delete only three rows remain, and the unmarked gateway survives.
            Assert.Contains("토스트: 게이트웨이 정보를 성공적으로 제거 하였습니다.", screen);
            Assert.Contains("recyclerView [RecyclerView] 3 rows", screen);
            Assert.Null(Gateway("AA:BB:CC:00:00:02"));
            Assert.NotNull(Gateway("AA:BB:CC:00:00:01"));
        }

        [Fact]
        public void WrongPhoneDigitsAreRefused()
        {
            Open();
            RowMenu("AA:BB:CC:00:00:01", "보드 재시작");
            Run("dtype 1234");
            Assert.Contains("전화번호가 틀립니다.", Run("press 확인"));
            // Closes the error message, then checks that no reset command was sent.
            Run("press 확인");
            Assert.Empty(Sent("RESET"));

            RowMenu("AA:BB:CC:00:00:02", "다중 삭제");
            Run("tap recyclerView " + RowOf("AA:BB:CC:00:00:02"));
            Run("tap btnMenuRight");
            Run("dtype 1234");
            // The same wrong digits also block the multiple delete, so the marked gateway stays.
            Assert.Contains("전화번호가 틀립니다.", Run("press 확인"));
            Assert.NotNull(Gateway("AA:BB:CC:00:00:02"));
        }
        #endregion

        #region row menu
        [Fact]
        public void RowMenuScreensOpenWithTheGatewaysMac()
        {
            Open();
            // Each row-menu item must open its screen with the row's MAC as the first extra. Back
            // returns to the list before the next item.
            foreach (var (item, screen) in new[] { ("정보 수정", "Update"), ("메모", "UpdateMemo"), ("삭제", "Update"), ("무선 인터넷 연결 이력", "ListWifiHistory"),
                ("판매 정보 등록", "SalesRegistration"), ("시한성 정보 등록", "LogicList"), ("Open API 인증키 등록", "OpenAPIKey"), ("슬레이브 설정", "ListUnit") })
            {
                Assert.Contains("화면 열림: " + screen + " (mac_address=AA:BB:CC:00:00:03", RowMenu("AA:BB:CC:00:00:03", item));
                Run("back");
            }
        }

        [Fact]
        public void FirmwareUpdatePollsTheBoardsProgressUntilComplete()
        {
            Open();
            RowMenu("AA:BB:CC:00:00:01", "펌웨어 업데이트");
            Run("dtype 5678");
            Run("press 확인");
            // Exactly one UPDATE command is sent once the digits are accepted.
            Assert.Single(Sent("UPDATE"));

            // Completion arrives through background polling, so the screen is watched for up to 20
            // seconds.
            string screen = Until(s => s.Contains("펌웨어 업데이트가 완료되었습니다."), 20);
            Assert.Contains("펌웨어 업데이트가 완료되었습니다.", screen);
            Assert.Equal("WorkComplete", (string)Gateway("AA:BB:CC:00:00:01")["eUpdate_flag"]);
        }

        [Fact]
        public void FirmwareUpdateOfABoardThatNeverAnswersEndsInFailure()
        {
            Open();
            RowMenu("AA:BB:CC:00:00:01", "펌웨어 업데이트");
            Run("dtype 5678");
            Run("press 확인");
            // The board never takes the command: the server goes on reporting it ready.
            Gateway("AA:BB:CC:00:00:01")["eUpdate_flag"] = "Ready";

            // The app must give up on its own with the failure message, within 90 seconds here.
            // The waiting message must not still be on the final screen.
            string screen = Until(s => s.Contains("펌웨어 업데이트에 실패 하였습니다."), 90);
            Assert.Contains("펌웨어 업데이트에 실패 하였습니다.", screen);
            Assert.DoesNotContain("보드의 펌웨어 업데이트 대기 중입니다.", screen);
        }

        [Fact]
        public void BoardCommandsReachTheServerBehindThePhoneCheck()
        {
            Open();
            RowMenu("AA:BB:CC:00:00:01", "네트워크 연결 방법 변경");
            // The third choice in the list sets network type 2 on the server.
            Run("item 2");
            Run("dtype 5678");
            Assert.Contains("토스트: 대상 보드 네트워크 타입 변경", Run("press 확인"));
            Assert.Equal(2, (int)Gateway("AA:BB:CC:00:00:01")["networkType"]);

            RowMenu("AA:BB:CC:00:00:01", "SSID 변경");
            // The three fields are SSID, password and phone digits, and they are sent as a single
            // APIF command line.
            Run("dtype 0 HomeAP");
            Run("dtype 1 pw1234");
            Run("dtype 2 5678");
            Run("press 확인");
            Assert.Equal("APIF SSID=HomeAP PWD=pw1234", (string)Data.Commands.Last()["command"]);

            foreach (var (item, command) in new[] { ("WIFI AP 재검색", "REFRESH_AP"), ("보드 재시작", "RESET"), ("보드 재접속", "RECONNECT") })
            {
                RowMenu("AA:BB:CC:00:00:01", item);
                Run("dtype 5678");
                Run("press 확인");
                // Each of these items must send exactly one command, addressed to the chosen
                // gateway.
                Assert.Equal("AA:BB:CC:00:00:01", (string)Assert.Single(Sent(command))["mac_address"]);
            }
        }

        [Fact]
        public void CurrentMeasurementProposesACheckValueThatIsSaved()
        {
            Open();
            RowMenu("AA:BB:CC:00:00:03", "전류 감지");
            // Two "next" presses step through the run and stop measurements.
            Run("press 다음");
            string screen = Run("press 다음");
            Assert.Contains("RUN : 512, STOP : 522", screen);
            // The proposed check value is the midpoint of the two readings: (512 + 522) / 2 = 517.
            Assert.Contains("[EditText] \"517\"", screen);

            Assert.Contains("토스트: 전류 값 등록 성공", Run("press 확인"));
            Assert.Equal(517, (int)Gateway("AA:BB:CC:00:00:03")["powerOnCheckValue"]);
            // Saving the value also makes the app send one RECONNECT command.
            Assert.Single(Sent("RECONNECT"));
        }

        [Fact]
        public void ManualCheckValueIsSaved()
        {
            Open();
            RowMenu("AA:BB:CC:00:00:03", "전류 감지 체크값 등록");
            Run("dtype 300");
            Assert.Contains("토스트: 전류 값 등록 성공", Run("press 확인"));
            Assert.Equal(300, (int)Gateway("AA:BB:CC:00:00:03")["powerOnCheckValue"]);
        }

        [Fact]
        public void QrCodeRegistrationStoresTheCodeForTheGateway()
        {
            Open();
            RowMenu("AA:BB:CC:00:00:01", "QR 코드 등록");
            Run("dtype 0 QR20269999");
            Assert.Contains("토스트: QRCode 등록 성공", Run("press 확인"));
            // The code is stored with the gateway's MAC as source and the first group as its
            // group.
            var code = Row("qrcodes", "reg_code", "QR20269999");
            Assert.Equal("AA:BB:CC:00:00:01", (string)code["src_mac"]);
            Assert.Equal("G0001", (string)code["reg_group_id"]);
        }

        [Fact]
        public void QrCodeRegistrationOpensForAStoreWithoutGroups()
        {
            // With every group deleted, the registration still has to open and save.
            Data.Delete("groups", g => true);
            Open();
            Assert.Contains("QR코드를 등록 하시겠습니까?", RowMenu("AA:BB:CC:00:00:01", "QR 코드 등록"));
            Run("dtype 0 QR20268888");
            Assert.Contains("토스트: QRCode 등록 성공", Run("press 확인"));
            Assert.Equal("AA:BB:CC:00:00:01", (string)Row("qrcodes", "reg_code", "QR20268888")["src_mac"]);
        }
        #endregion

        #region add-controller wizard
        [Fact]
        public void AddWizardRegistersTheStandbyControllerAndCloses()
        {
            Open();
            // The seeded standby board is registered as soon as the wizard opens.
            string screen = Run("tap btnMenuRight");
            Assert.Contains("기기 등록이 정상적으로 완료 되었습니다.", screen);
            var added = Gateway("AA:BB:CC:00:00:09");
            Assert.Equal("CC00", (string)added["controllerName"]);
            Assert.Equal(StoreID, (string)added["store_id"]);

            // Confirming closes the wizard back to the list, which now shows five rows.
            Assert.Contains("recyclerView [RecyclerView] 5 rows", Run("press 확인"));
            Assert.IsType<PelteLin.SubActivity.Gateway.List>(Phone.Top);
        }

        [Fact]
        public void DoneRegistersABoardThatCameOnlineWhileThePageWaits()
        {
            // The board is held back so that the server first reports no standby controller.
            var board = Data.Table("searchControllers")[0];
            Data.Delete("searchControllers", x => x == board);
            Open();
            Run("tap btnMenuRight");

            // The board reaches the server while the page still waits for it, and "완료" is tapped.
            lock (Data.Lock) Data.Table("searchControllers").Add(board);
            Assert.Contains("기기 등록이 완료 되었습니다.", Run("tap btn_next"));
            Assert.Equal(StoreID, (string)Gateway("AA:BB:CC:00:00:09")["store_id"]);
        }

        [Fact]
        public void BoardThatNeverShowsUpEndsInTheConnectionError()
        {
            Open();
            // The phone now reports an access point that no searched board matches, so the wait
            // can only time out.
            Phone.Settings["wifi_bssid"] = "11:22:33:44:55:66";
            Run("tap btnMenuRight");
            // The toast is printed by whichever wait it falls in, so every wait's output is kept.
            string seen = "";
            // Each wait's output is appended, so a toast printed in an earlier round is still
            // found.
            string screen = Until(s => (seen += s).Contains("접속 오류"), 90);
            Assert.Contains("토스트: 기기가 접속 되지 않은 상태입니다.", seen);
            Assert.Contains("게이트웨이 ICT서버 접속 실패", screen);

            Run("press 확인");
            Assert.IsType<PelteLin.SubActivity.Gateway.List>(Phone.Top);
            // A board that failed to connect must not be left registered.
            Assert.Null(Gateway("11:22:33:44:55:66"));
        }

        [Fact]
        public void InternetSetupConfirmsABoardThatIsOnline()
        {
            // The board is already online, so setup confirms at once.
            string screen = Open("제어기 네트워크 설정");
            Assert.Contains("인터넷 정보가 정상적으로 등록 되었습니다.", screen);
            Run("press 확인");
            Assert.IsType<MainActivity>(Phone.Top);
        }

        [Fact]
        public void InternetSetupOutlivesTurningThePhone()
        {
            Open("제어기 네트워크 설정");
            // After rotation the setup screen is still on top and still shows the confirmation.
            string screen = Run("rotate");
            Assert.IsType<PelteLin.SubActivity.Gateway.NetworkSetting>(Phone.Top);
            Assert.Contains("인터넷 정보가 정상적으로 등록 되었습니다.", screen);
            Run("press 확인");
            Assert.IsType<MainActivity>(Phone.Top);
        }
        #endregion

        #region ListUnit
        [Fact]
        public void SlaveSettingShowsAGatewaysUnitsAndControlsThem()
        {
            Open();
            string screen = RowMenu("AA:BB:CC:00:00:04", "슬레이브 설정");
            // The unit list opens on the chosen gateway, with the fan shown as off.
            Assert.Contains("\"환풍기\" | txtUnitValue [TextView] \"꺼짐\"", screen);

            // Picking another gateway in the spinner reloads the list with that gateway's three
            // units.
            screen = Run("pick cboGateway 1");
            Assert.Contains("group_list [RecyclerView] 3 rows", screen);
            Assert.Contains("\"급수 펌프\"", Run("refresh swipeRefreshLayout"));

            // An expired unit answers with a message and sends no command.
            Assert.Contains("사용 기한이 종료 되었습니다.", Run("tap group_list 2"));
            Run("press 확인");
            Assert.Empty(Data.Commands);

            Run("pick cboGateway 3");
            // On the fourth gateway, tapping the fan switches it on both on screen and on the
            // server.
            Assert.Contains("\"환풍기\" | txtUnitValue [TextView] \"켜짐\"", Run("tap group_list 0"));
            Assert.True((bool)Row("units", "unit_name", "환풍기")["isRelayState"]);
        }

        [Fact]
        public void LongPressEditOpensTheUnitEditorWithItsExtras()
        {
            Open();
            RowMenu("AA:BB:CC:00:00:02", "슬레이브 설정");
            // A long press on a row opens its menu. "수정" opens the unit editor with the unit's
            // identity as extras.
            Run("hold group_list 2");
            Assert.Contains("화면 열림: Add (mode=UPDATE, mac_address=AA:BB:CC:00:00:02, unit_type=RELAY, unit_id=3, func=0, reg_addr=0", Run("menu 수정"));
            Assert.Equal("PelteLin.SubActivity.Unit.Add", Phone.Top.GetType().FullName);
        }
        #endregion
    }
}
