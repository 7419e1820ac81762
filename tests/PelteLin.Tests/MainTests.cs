/*
 * Tests start-up and the main dashboard by driving MainActivity through AppFixture's Run console,
 * then checking screen text and the server's Data tables and commands. Open starts from the
 * launcher with the battery prompt settled and the notice closed, optionally picking a group in
 * cboGroup. The tile helpers locate a dashboard tile by its quoted name, and Sent filters server
 * commands by their "kind". Opened checks the "screen opened" line together with the extras the
 * app passed. Server rows are sometimes edited directly to test what the app shows after a
 * refresh.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using PelteLin.Common;
using Xunit;

namespace PelteLin.Tests
{
    /// <summary>The start and the main dashboard (MainActivity), acted on through the console as a person does.</summary>
    public class MainTests : AppFixture
    {
        /// <summary>
        /// Resets every BeanFactory global the dashboard reads, so each test begins like a fresh
        /// process.
        /// </summary>
        public MainTests()
        {
            // A new process: the app's globals start empty.
            BeanFactory.Current = new BeanFactory.CurrentInfo();
            BeanFactory.User = new BeanFactory.UserInfo();
            BeanFactory.Info = new BeanFactory.CodeInfo();
            BeanFactory.NotificationInfo = new BeanFactory.NotificationData();
            BeanFactory.PhoneInfo = new BeanFactory.PhoneData();
        }

        /// <summary>Starts the app from the launcher with the battery prompt settled and the notice closed.</summary>
        string Open(int group = 0)
        {
            Phone.Settings["battery_optimization_ignored"] = "true";
            Phone.Start(Phone.Launcher);
            string screen = Run("tap alertBtnClose");
            // Group 0 keeps the first group shown after start-up, and any other index picks that
            // spinner entry.
            return group == 0 ? screen : Run("pick cboGroup " + group);
        }

        Host.IRows Tiles => (Host.IRows)Phone.Find("recyclerViewGroupUnit");
        /// <summary>
        /// Matching the quoted name avoids hitting a tile whose name merely contains it.
        /// </summary>
        int TileOf(string name) => Enumerable.Range(0, Tiles.RowCount).First(i => Host.Phone.RowTexts(Tiles.RowView(i)).Contains("\"" + name + "\""));
        string Tile(string name) => Host.Phone.RowTexts(Tiles.RowView(TileOf(name)));
        string Tap(string name) => Run("tap recyclerViewGroupUnit " + TileOf(name));
        string Hold(string name) => Run("hold recyclerViewGroupUnit " + TileOf(name));
        JObject Unit(string name) => Row("units", "unit_name", name);
        /// <summary>
        /// Matches on the "kind" field of each command sent.
        /// </summary>
        JObject[] Sent(string kind) => Data.Commands.Where(c => (string)c["kind"] == kind).ToArray();

        /// <summary>The screen opened, with these extras among its own.</summary>
        static void Opened(string output, string screen, params string[] extras)
        {
            // Only a line with " (" after the screen name counts, so the screen must have been
            // opened with extras.
            string line = output.Split('\n').FirstOrDefault(l => l.StartsWith("화면 열림: " + screen + " ("));
            // Passing the full output as the message shows what did open when the assert fails.
            Assert.True(line != null, output);
            foreach (var e in extras) Assert.Contains(e, line);
        }

        #region start
        [Fact]
        public void StartOpensTheDashboardOfThePhoneUsersGroups()
        {
            string screen = Open();
            Assert.IsType<MainActivity>(Phone.Top);
            // "(1/2)" is the spinner's position out of its count: the first of two groups.
            Assert.Contains("cboGroup [Spinner] \"1동 하우스\" (1/2)", screen);
            Assert.Contains("\"꺼짐\"", Tile("환풍기"));
            Assert.Contains("\"235\"", Tile("온도 센서"));
            // The signed-in user id is saved to preferences under USER_ID.
            Assert.Equal(UserID, FuncSystem.getPreferencesString(Phone.Top, Const.eSaveKey.USER_ID.ToString()));
        }

        [Fact]
        public void BatteryPromptAsksUntilCancelledThenNeverAgain()
        {
            Phone.Start(Phone.Launcher);
            Assert.Contains("배터리 최적화가 되어 있으면", Run("screen"));
            // OK sends the battery-optimisation settings intent for the app's package.
            Assert.Contains("인텐트: android.settings.REQUEST_IGNORE_BATTERY_OPTIMIZATIONS package:com.peltelin", Run("press 확인"));

            Phone.Start(Phone.Launcher);
            // Cancelling once is enough: the third start shows no prompt at all.
            Run("press 취소");
            Phone.Start(Phone.Launcher);
            Assert.DoesNotContain("배터리 최적화", Run("screen"));
        }

        [Fact]
        public void UnreadNoticeClosedWithDontShowAgainIsReadOnTheServer()
        {
            Phone.Settings["battery_optimization_ignored"] = "true";
            Phone.Start(Phone.Launcher);
            Assert.Contains("alertWebView [WebView] page " + Server.BaseUrl + "/RemoteShop/notice/1", Run("screen"));
            // Ticking the do-not-show-again box before closing is what marks the notice read on
            // the server.
            Run("check alertCheckConfirm");
            Assert.DoesNotContain("alertWebView", Run("tap alertBtnClose"));
            Assert.True((bool)Row("notices", "noticeDTTM", "20261201090000")["readYN"]);
        }

        [Fact]
        public void NotificationOpensItsGroupOrSignsInItsUser()
        {
            Open();
            // A notification for the signed-in user only switches the dashboard to its group.
            Assert.Contains("cboGroup [Spinner] \"2동 하우스\"", Run("start MainActivity notify_user_id=farmer01 notify_group_id=G0002"));
            // A notification for another user restarts through LoadingActivity with both ids, and
            // auto login is turned off.
            Opened(Run("start MainActivity notify_user_id=farmer02 notify_group_id=G0001"), "LoadingActivity", "notify_user_id=farmer02", "notify_group_id=G0001");
            Assert.False(BeanFactory.User.AutoLogin);
        }
        #endregion

        #region groups, refresh
        [Fact]
        public void GroupsSwitchBySpinnerAndBySwipe()
        {
            Open();
            Assert.Contains("\"양액기 1번\"", Run("pick cboGroup 1"));
            // Picking the second group stores its id as the active group.
            Assert.Equal("G0002", FuncSystem.getPreferencesString(Phone.Top, Const.eSaveKey.action_group_id.ToString()));
            // Swiping the pager back to page 0 returns to the first group.
            string screen = Run("swipe pagerMain 0");
            Assert.Contains("cboGroup [Spinner] \"1동 하우스\" (1/2)", screen);
            Assert.Contains("\"환풍기\"", screen);
        }

        [Fact]
        public void RefreshShowsWhatTheServerNowHolds()
        {
            Open();
            // The server row changes first, so only the refresh button can bring it onto the tile.
            Unit("환풍기")["isRelayState"] = true;
            Run("tap btnRefresh");
            Assert.Contains("\"켜짐\"", Tile("환풍기"));
        }
        #endregion

        #region tile taps
        [Fact]
        public void RelaySwitchesAtOnceOrAfterTheConfirm()
        {
            Open();
            // The fan switches on at once without a confirm.
            Tap("환풍기");
            Assert.True((bool)Unit("환풍기")["isRelayState"]);
            Assert.Contains("\"켜짐\"", Tile("환풍기"));

            // The heat lamp asks first, and only the OK turns it off.
            Assert.Contains("보온등의 꺼짐 하시겠습니까?", Tap("보온등"));
            Run("press 확인");
            Assert.False((bool)Unit("보온등")["isRelayState"]);
            Assert.Contains("\"꺼짐\"", Tile("보온등"));
        }

        [Fact]
        public void IrIrChannelAndExternalDeviceSendTheirCommands()
        {
            Open();
            Tap("에어컨 켜기");
            Tap("TV 전원");
            Tap("외부 장치");
            // Each of the three tiles sends one command, in tap order, to its own board.
            Assert.Equal(new[] { "AA:BB:CC:00:00:03", "AA:BB:CC:00:00:01", "AA:BB:CC:00:00:04" },
                Data.Commands.Select(c => (string)c["mac_address"]).ToArray());
        }

        [Fact]
        public void FlowMeterResetIsConfirmedThenClearsTheTotal()
        {
            Open();
            // The flow meter asks before resetting, then its total is 0 on the server and on the
            // tile.
            Assert.Contains("유량계의 유량 누적 데이터를 초기화 하시겠습니까?", Tap("유량계"));
            Run("press 확인");
            Assert.Equal(0, (int)Unit("유량계")["unit_value"]);
            Assert.Contains("\"0\"", Tile("유량계"));
        }

        [Fact]
        public void Rs485RegisterButtonTogglesAndDataIsWritten()
        {
            Open();
            // A tap on a register button toggles its value to 1.
            Tap("차광막 버튼");
            Assert.Equal(1, (int)Unit("차광막 버튼")["reg_val"]);

            // A data register asks for a value, which is written as typed.
            Assert.Contains("관수 시간의 데이터를 등록 하시겠습니까?", Tap("관수 시간"));
            Run("dtype 45");
            Run("press 확인");
            Assert.Equal(45, (int)Unit("관수 시간")["reg_val"]);
            Assert.Contains("\"45\"", Tile("관수 시간"));
        }

        [Fact]
        public void TwoWordRegisterIsWrittenAndOutOfRangeRefused()
        {
            Open();
            Tap("목표 습도");
            // 70000 exceeds a 16-bit register, so it is stored in the two-word field.
            Run("dtype 70000");
            Run("press 확인");
            Assert.Equal(70000, (int)Unit("목표 습도")["reg_val_2word"]);
            Assert.Contains("\"70000\"", Tile("목표 습도"));

            Tap("목표 습도");
            // 3000000000 is beyond ±2000000000, so it is refused and the earlier 70000 remains.
            Run("dtype 3000000000");
            Assert.Contains("-2000000000 ~ 2000000000 까지만 입력이 가능합니다.", Run("press 확인"));
            Assert.Equal(70000, (int)Unit("목표 습도")["reg_val_2word"]);
        }

        [Fact]
        public void Rs485RelaySwitchesOff()
        {
            Open(1);
            Tap("양액기 1번");
            // The RS485 relay tap sends "R12_OFFOFF", and the tile shows off.
            Assert.Equal("R12_OFFOFF", (string)Sent("485").Last()["cmd"]);
            Assert.Contains("\"꺼짐\"", Tile("양액기 1번"));
        }

        [Fact]
        public void SchedulesRunNow()
        {
            Open(1);
            Tap("관수 스케줄");
            Tap("냉방 스케줄");
            Tap("양액 스케줄");
            // Each schedule tile runs its schedule once, in tap order, by its key.
            Assert.Equal(new[] { "301", "302", "303" }, Sent("SCHEDULE").Select(c => (string)c["schedule_key"]).ToArray());
        }

        [Fact]
        public void AutomaticRuleIsSwitchedOffAfterTheConfirm()
        {
            Open(1);
            // A rule tile asks to stop the smart action, then clears isUse and relabels the tile.
            Assert.Contains("고온 환기에 스마트 동작을  미사용 하시겠습니까?", Tap("고온 환기"));
            Run("press 확인");
            Assert.False((bool)Row("rules", "eventKey", "1001")["isUse"]);
            Assert.Contains("\"스마트 동작 미사용\"", Tile("고온 환기"));
        }

        [Fact]
        public void OfflineBoardTimedOutUnitAndExpiredUnitAreRefused()
        {
            Open();
            // The offline board and the timed-out unit each show their own refusal.
            Assert.Contains("접속되지 않은 보드는 제어 할 수 없습니다.", Tap("창문 모터"));
            Run("press 0");
            Assert.Contains("접속되지 않은 기기는 제어 할 수 없습니다.", Tap("교반기"));
            Run("press 0");
            // Opening again goes through the launcher, then the second group, where the expired
            // unit is refused.
            Open(1);
            Assert.Contains("사용 기한이 종료 되었습니다.", Tap("급수 펌프"));
            // None of the three refused taps may send a command.
            Assert.Empty(Data.Commands);
        }
        #endregion

        #region long press
        [Fact]
        public void TileMenuEditOpensTheEditorOfTheUnitsKind()
        {
            Open(1);
            Hold("고온 환기");
            // The editor depends on the tile's kind: AutoAdd for a rule, ScheduleData2 for a
            // schedule, Add for a device.
            Opened(Run("menu 수정"), "AutoAdd", "mode_classify=EVENT", "mac_address=AA:BB:CC:00:00:04", "schedule_key=1001", "mode=UPDATE");
            Run("back");
            Hold("양액 스케줄");
            Opened(Run("menu 수정"), "ScheduleData2", "mac_address=AA:BB:CC:00:00:01", "schedule_key=303", "mode=UPDATE");
            Run("back");
            Hold("양액기 1번");
            Opened(Run("menu 수정"), "Add", "mode=UPDATE", "mac_address=AA:BB:CC:00:00:01", "unit_type=RM_5C2", "unit_id=21", "func=0", "reg_addr=1");
        }

        [Fact]
        public void TileMenuEditOpensTheIrChannelWithItsSignal()
        {
            Open();
            Hold("TV 전원");
            var screen = Run("menu 수정");
            // Editing an IR channel passes its signal code and preloads the signal spinner and
            // name field.
            Opened(screen, "Add", "mode=UPDATE", "unit_type=IR_1CH", "unit_id=12", "ir_code=1002");
            Assert.Contains("txtTitle [TextView] \"제어장치 수정\"", screen);
            Assert.Contains("cboIRSignal [Spinner] \"TV 전원\"", screen);
            Assert.Contains("edtUnitName [EditText] \"TV 전원\"", screen);
        }

        [Fact]
        public void TileMenuDeviceSettingsAndDeleteMode()
        {
            Open(1);
            Hold("양액기 1번");
            // Device settings for an RM_5C2 unit passes its start address and unit id.
            Opened(Run("menu 장치 설정"), "SettingRM_5C2", "mac_address=AA:BB:CC:00:00:01", "unit_type=RM_5C2", "start_address=1", "unit_id=21");
            Run("back");
            // A schedule's long-press menu offers only edit and delete.
            Assert.Contains("-- menu: 0: 수정  1: 삭제", Hold("양액 스케줄"));
            Run("menu 삭제");
            // Delete mode swaps the right header icon to x_red.
            Assert.Equal(Resource.Drawable.x_red, ((Android.Widget.ImageView)Phone.Find("imageViewMenuRight")).ImageResource);
        }

        [Fact]
        public void TileMenuDeviceSettingsOpensTheAddressScreenForTheLevelSensor()
        {
            // With a level sensor added, device settings opens SettingAddress instead.
            AddLevelSensor();
            Open(1);
            Hold("수위 센서");
            Opened(Run("menu 장치 설정"), "SettingAddress", "mac_address=AA:BB:CC:00:00:01", "unit_type=XKC_Y25_RS485", "unit_id=41");
        }
        #endregion

        #region header
        [Fact]
        public void RightMenuOpensAddUnitAndAddCamera()
        {
            Open();
            Run("tap imageViewMenuRight");
            // Adding a unit or a camera passes the current group id.
            Assert.Contains("화면 열림: AddGroupUnit (group_id=G0001)", Run("menu UNIT 추가"));
            Run("back");
            Run("tap imageViewMenuRight");
            Assert.Contains("화면 열림: AddGroupCCTV (group_id=G0001)", Run("menu CCTV 추가"));
        }

        [Fact]
        public void EditModeDragsATileAndSavesTheOrder()
        {
            Open();
            Run("tap imageViewMenuRight");
            Run("menu UNIT 편집");
            Hold("온도 센서");
            // The tile dragged from index 2 to 0 takes the first slot. Tapping the right button
            // ends edit mode and saves.
            Run("drag recyclerViewGroupUnit 2 0");
            Run("tap imageViewMenuRight");
            // Positions are renumbered from 0, so the fan moves to 1. The icon returns to the
            // refresh arrow.
            Assert.Equal(0, (int)Unit("온도 센서")["position"]);
            Assert.Equal(1, (int)Unit("환풍기")["position"]);
            Assert.Equal(0, TileOf("온도 센서"));
            Assert.Equal(Resource.Drawable.arrow_clockwise, ((Android.Widget.ImageView)Phone.Find("imageViewMenuRight")).ImageResource);
        }

        [Fact]
        public void DeleteModeRemovesTheMarkedUnitsAfterThePhoneDigits()
        {
            Open();
            Run("tap imageViewMenuRight");
            Run("menu UNIT 삭제");
            // In delete mode a tap marks the tile with the delete icon rather than switching it.
            Assert.Contains("imgActionDelete", Tap("보온등"));
            Run("tap imageViewMenuRight");
            Run("dtype 1234");
            // Wrong digits are refused, and that message is closed before trying again.
            Assert.Contains("전화번호가 틀립니다.", Run("press 확인"));
            Run("press 0");
            Run("tap imageViewMenuRight");
            Run("dtype 5678");
            Assert.Contains("UNIT 정보를 성공적으로 제거 하였습니다.", Run("press 확인"));
            // A deleted unit only loses its group_id, and other units keep theirs.
            Assert.Equal("", (string)Unit("보온등")["group_id"]);
            Assert.Equal("G0001", (string)Unit("환풍기")["group_id"]);
            Assert.DoesNotContain("\"보온등\"", Run("screen"));
        }

        [Fact]
        public void LeftMenuOpensItsScreens()
        {
            Open();
            Run("tap imageViewMenuLeft");
            // Developer mode is started first, then each left-menu item is opened in turn.
            Run("menu 개발자 모드 시작");
            foreach (var (item, screen) in new[] { ("제어기 목록", "List"), ("제어기 네트워크 설정", "NetworkSetting"), ("외부 장치", "List"), ("UNIT 목록", "List2"),
                ("CCTV 목록", "List"), ("IR 학습", "Learning"), ("대시보드 목록", "List"), ("공지사항", "List"), ("제어 이력", "ListHistory (store_id=S0001)"),
                ("알람 이력", "ListAlarmHistory (store_id=S0001)"), ("데이터 이력", "ListHistoryData (store_id=S0001)"), ("릴레이 스케줄", "Schedule"),
                ("RS485 스케줄", "Schedule"), ("IR 스케줄", "Schedule"), ("자동화 목록", "AutoList"), ("자동화 목록2", "AutoList2"), ("알람 목록", "AlarmList"),
                ("사용자 관리", "UserManagement"), ("설정", "Setting"), ("업데이트 내역", "UpdateChangeMemo"), ("앱 이력", "ListAppHistory"), ("RS485 명령 테스트", "CommandTest") })
            {
                Run("tap imageViewMenuLeft");
                Assert.Contains("화면 열림: " + screen, Run("menu " + item));
                // Up to five dialog presses or backs return to the dashboard before the next item
                // is opened.
                for (int i = 0; i < 5 && !(Phone.Top is MainActivity); i++) Run(Phone.TopDialog != null ? "press 0" : "back");
            }
        }

        [Fact]
        public void SetupUserReachesTheAdminMenuFromTheStartOthersDoNot()
        {
            Open();
            // The start-up user begins in setup mode with the admin menu visible.
            Assert.Contains("관리자 메뉴", Run("tap imageViewMenuLeft"));
            Run("menu 관리자 모드 종료");
            Assert.False(BeanFactory.User.UserAuth.Manager);
            Run("tap imageViewMenuLeft");
            string summary = Run("menu 관리자 메뉴");
            // The admin summary shows the server prefix, user and group.
            Assert.Contains(FuncHttpUtilManager.url_prex, summary);
            Assert.Contains("User ID : " + UserID, summary);
            Assert.Contains("Group ID : G0001", summary);
            Run("press 0");
            Run("tap imageViewMenuLeft");
            Run("menu Setup 모드 종료");
            // Leaving setup mode hides the admin menu.
            Assert.DoesNotContain("관리자 메뉴", Run("tap imageViewMenuLeft"));
            Run("back");

            // Starting as another user does not bring the admin menu back.
            Run("start LoadingActivity notify_user_id=worker02");
            Assert.DoesNotContain("관리자 메뉴", Run("tap imageViewMenuLeft"));
        }

        [Fact]
        public void NotificationOfAUserTheServerDoesNotKnowOpensLogin()
        {
            Open();
            // The push names a user the server does not know, so opening it must lead to Login.
            Run("push title=문 열림 body=창고 user_id=farmer99 kind_id=4 group_id=G0001 alarm=N");
            Assert.Contains("화면 열림: Login", Run("open 4"));
            Assert.IsType<PelteLin.SubActivity.User.Login>(Phone.Top);
        }

        [Fact]
        public void LogoutClearsTheSavedUserAndOpensLogin()
        {
            Open();
            Run("tap imageViewMenuLeft");
            Assert.Contains("farmer01 아이디가 로그아웃 됩니다.", Run("menu 로그아웃"));
            string screen = Run("press 확인");
            Assert.Contains("화면 열림: Login", screen);
            // Logout empties the saved user id before Login opens.
            Assert.Equal("", FuncSystem.getPreferencesString(Phone.Top, Const.eSaveKey.USER_ID.ToString()));
        }

        [Fact]
        public void BackLeavesAModeThenExitsOnTheSecondPress()
        {
            Open();
            Run("tap imageViewMenuRight");
            Run("menu UNIT 편집");
            // The first back only leaves edit mode, which the icon confirms.
            Run("back");
            Assert.Equal(Resource.Drawable.arrow_clockwise, ((Android.Widget.ImageView)Phone.Find("imageViewMenuRight")).ImageResource);
            // The second back warns, and the third exits the app.
            Assert.Contains("뒤로가기를 한번 더 누르시면 종료됩니다.", Run("back"));
            Run("back");
            Assert.True(Phone.Exited);
        }
        #endregion

        #region QR registration
        [Fact]
        public void ScannedCodeRegistersTheControllerAndShowsItsGroup()
        {
            Open();
            Run("tap imageViewMenuLeft");
            Assert.Contains("btnZxingSupport", Run("menu QR코드 제품 등록"));
            // A scanned code asks for a dashboard name. A name already in use is refused.
            Assert.Contains("사용하실 대시보드 이름을 입력하세요.", Run("scan https://peltelin.example/reg?mac=QR20260009"));
            Run("dtype 1동 하우스");
            Assert.Contains("이미 사용 중인 대시보드 이름입니다.", Run("press 확인"));
            Run("press 0");
            Run("dtype 3동 하우스");
            string screen = Run("press 확인");
            Assert.Contains("제품 등록이 완료 되었습니다.", screen);
            // After a short wait the new dashboard is selected as the third of three, and its
            // controller is on the server.
            Assert.Contains("cboGroup [Spinner] \"3동 하우스\" (3/3)", Run("wait 1"));
            Assert.NotNull(Row("gateways", "mac_address", "AA:BB:CC:00:00:09"));
        }

        [Fact]
        public void TypedCodeOfWrongLengthIsRefusedAndARegisteredControllerAsksFirst()
        {
            Open();
            Run("tap imageViewMenuLeft");
            Run("menu QR코드 제품 등록");
            Run("tap btnZxingSupport");
            // A 21-character code is refused as the wrong length.
            Run("dtype 012345678901234567890");
            Assert.Contains("등록 할 수 없는 제품 코드 입니다.", Run("press 확인"));
            Run("press 0");

            Run("tap imageViewMenuLeft");
            Run("menu QR코드 제품 등록");
            Run("tap btnZxingSupport");
            Run("dtype QR20260001");
            Run("press 확인");
            Run("dtype 4동 하우스");
            // A controller that is already registered asks first, and cancelling stops the
            // registration.
            Assert.Contains("이미 등록된 제어기입니다.", Run("press 확인"));
            Assert.Contains("제품 등록이 취소되었습니다.", Run("press 취소"));
        }
        #endregion

        #region camera
        [Fact]
        public void CameraPlaysAndPtzMovesWhileHeldThenMinimises()
        {
            Open();
            var video = (LibVLCSharp.Platforms.Android.VideoView)Phone.Find("videoView_railway_onvif");
            // Playback starts in the background, so the test waits up to ten seconds for a first
            // frame.
            for (int i = 0; i < 20 && video.Frames == 0; i++) Run("wait 0.5");
            Assert.True(video.Frames > 0);
            Run("touch recyclerViewGroupCCTV down 0 buttonCameraLeft");
            // A person holds the button a moment: the move has reached the camera before the release.
            for (int i = 0; i < 20 && Sent("PTZ").Length == 0; i++) Run("wait 0.2");
            // Releasing the button sends stop, which gives the pair left then stop.
            Run("touch recyclerViewGroupCCTV up 0 buttonCameraLeft");
            Assert.Equal(new[] { "left", "stop" }, Sent("PTZ").Select(c => (string)c["command"]).ToArray());
            // Minimise removes the camera list from the screen.
            Run("touch recyclerViewGroupCCTV up 0 buttonCameraMinimize");
            Assert.DoesNotContain("recyclerViewGroupCCTV", Run("screen"));
        }

        [Fact]
        public void CameraWithoutAnAddressShowsNoStreamAndNoError()
        {
            var camera = Row("cctvs", "cctvName", "하우스 입구");
            // Both stream addresses are emptied before start-up.
            camera["cctvAddressMain"] = "";
            camera["cctvAddressSub"] = "";
            string screen = Open();
            Assert.DoesNotContain("오류:", screen);
            Assert.Contains("txtCCTVTitle [TextView] \"하우스 입구\"", screen);
            // The camera keeps its title but shows no progress bar, since no stream was started.
            Assert.DoesNotContain("progressBar", screen.Split('\n').Single(l => l.Contains("txtCCTVTitle")));
        }
        #endregion
    }
}
