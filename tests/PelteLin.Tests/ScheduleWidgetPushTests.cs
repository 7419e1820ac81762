/*
 * Drives three parts of the app through the fixture's text console: the RS-485 schedule list, the
 * widget configuration screen, and the handling of incoming push messages. Each test sends
 * commands with Run (tap, menu, press, drag, pick, hold, push, open). It then reads back the
 * screen text, the top activity and its intent extras, the saved preferences, or the rows and
 * requests the server recorded. The constructor resets the BeanFactory globals and the battery
 * setting before each test. Schedule tests open their screen through OpenSchedule, and widget
 * tests through Configure. Push tests start from a push command.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using PelteLin.Common;
using PelteLin.REST;
using PelteLin.SubActivity.Unit485;
using PelteLin.Widget;
using Xunit;

namespace PelteLin.Tests
{
    /// <summary>RS-485 schedules (Schedule), the widget configuration (ActionConfigure2) and alarm notifications (push).</summary>
    public class ScheduleWidgetPushTests : AppFixture
    {
        public ScheduleWidgetPushTests()
        {
            // A new process: the app's globals start empty.
            BeanFactory.Current = new BeanFactory.CurrentInfo();
            BeanFactory.User = new BeanFactory.UserInfo();
            BeanFactory.NotificationInfo = new BeanFactory.NotificationData();
            BeanFactory.PhoneInfo = new BeanFactory.PhoneData();
            // Set before any screen opens. The value is stored as the string "true".
            Phone.Settings["battery_optimization_ignored"] = "true";
        }

        /// <summary>
        /// Returns one string per row of the named list, holding that row's texts as the phone
        /// renders them. The found view must implement Host.IRows, or the cast throws.
        /// </summary>
        string[] Rows(string list)
        {
            var rows = (Host.IRows)Phone.Find(list);
            return Enumerable.Range(0, rows.RowCount).Select(i => Host.Phone.RowTexts(rows.RowView(i))).ToArray();
        }

        /// <summary>
        /// Reads a string extra from the intent that started the top activity. Tests use it to
        /// check the mode and keys passed to the editor.
        /// </summary>
        string Extra(string key) => Phone.Top.Intent.Extras.GetString(key);

        #region Schedule
        /// <summary>Opens the schedules signed in as the manager (the seed's user) or as the phone's other user.</summary>
        void OpenSchedule(string userID = UserID)
        {
            SignIn();
            // The user ID and that user's rights are replaced after SignIn, so the list loads as
            // the chosen user.
            BeanFactory.User.UserID = userID;
            BeanFactory.User.UserAuth = DMLUser.GetListAuthStoreFromUserIDPhone(userID);
            Phone.Start(typeof(Schedule));
        }

        /// <summary>
        /// Taps the row's action icon, then picks the menu item with this label. Returns what the
        /// screen shows next, such as a confirm dialog.
        /// </summary>
        string Menu(int row, string item) { Run("tap recyclerview " + row + " imgActionMenu"); return Run("menu " + item); }

        [Fact]
        public void ManagerToggleShowsOrHidesManagerSchedules()
        {
            OpenSchedule();
            var rows = Rows("recyclerview");
            // With the manager toggle off, both seeded schedules show. The first row is the 07:00
            // schedule for Monday to Friday.
            Assert.Equal(2, rows.Length);
            Assert.Contains("\"아침 양액 공급\" | txtActionTime [TextView] \"07 : 00\" | txtDayOfWeek [TextView] \"월,화,수,목,금\"", rows[0]);
            // The first check leaves only the evening schedule, and the second check brings both
            // rows back.
            Run("check swManager");
            Assert.Contains("저녁 양액 공급", Rows("recyclerview").Single());
            Run("check swManager");
            Assert.Equal(2, Rows("recyclerview").Length);
        }

        [Fact]
        public void PullToRefreshShowsTheServersSchedules()
        {
            OpenSchedule();
            // The row is added while holding Data.Lock, the lock the server's data is guarded
            // with.
            lock (Data.Lock)
                Data.Add("schedules485", JObject.Parse("{'ScheduleKey':'305','macAddress':'AA:BB:CC:00:00:01','store_id':'S0001','Comment':'점심 양액 공급','DayOfWeek':'1000001','ActionTime':'1200','useManager':false,'position':2}"));
            // Only the refresh brings in the new row, and it lands third, in line with its
            // position of 2.
            Run("refresh swipeRefreshLayout");
            Assert.Contains("점심 양액 공급", Rows("recyclerview")[2]);
        }

        [Fact]
        public void PlusOpensTheEditorToAdd()
        {
            OpenSchedule();
            Run("tap menuRight");
            Assert.IsType<ScheduleData2>(Phone.Top);
            // The plus button opens the editor in ADD mode with no schedule key.
            Assert.Equal("ADD", Extra("mode"));
        }

        [Fact]
        public void RunNowAfterTheConfirmIsSentToTheGateway()
        {
            OpenSchedule();
            // The run item only asks for confirmation. Nothing reaches the gateway until 확인 is
            // pressed.
            Assert.Contains("저녁 양액 공급의 스케줄을 실행 하시겠습니까?", Menu(1, "실행"));
            Assert.Empty(Data.Commands);
            Run("press 확인");
            var sent = Data.Commands.Single();
            Assert.Equal("SCHEDULE", (string)sent["kind"]);
            // The command carries the key of the second row, 304.
            Assert.Equal("304", (string)sent["schedule_key"]);
        }

        [Fact]
        public void EditAndCopyOpenTheEditorWithTheSchedule()
        {
            OpenSchedule();
            Menu(1, "수정");
            Assert.IsType<ScheduleData2>(Phone.Top);
            // Edit passes UPDATE with the schedule key and the gateway's MAC. After going back,
            // copy passes COPY with the same key.
            Assert.Equal(("UPDATE", "304", "AA:BB:CC:00:00:01"), (Extra("mode"), Extra("schedule_key"), Extra("mac_address")));
            Run("back");
            Menu(1, "복사");
            Assert.Equal(("COPY", "304"), (Extra("mode"), Extra("schedule_key")));
        }

        [Fact]
        public void DeleteAfterThePhonesLastFourDigits()
        {
            OpenSchedule();
            // The delete prompt names the schedule and its time. The user must then type the last
            // four digits of the phone number, which are 5678 here.
            Assert.Contains("저녁 양액 공급 매일 18:00", Menu(1, "삭제"));
            Run("dtype 5678");
            Run("press 확인");
            Assert.Null(Row("schedules485", "ScheduleKey", "304"));
            Assert.Contains("아침 양액 공급", Rows("recyclerview").Single());
        }

        [Fact]
        public void DeleteWithWrongDigitsIsRefused()
        {
            OpenSchedule();
            Menu(1, "삭제");
            Run("dtype 1234");
            // A wrong number shows an error and leaves both the server row and the list as they
            // were.
            Assert.Contains("전화번호가 틀립니다.", Run("press 확인"));
            Assert.NotNull(Row("schedules485", "ScheduleKey", "304"));
            Assert.Equal(2, Rows("recyclerview").Length);
        }

        [Fact]
        public void ManagerScheduleOpensReadOnlyForOthers()
        {
            // The other user sees one schedule at first. With the toggle checked, the manager's
            // schedule 303 appears. Its action icon then opens no menu, only the editor in INFO
            // mode.
            OpenSchedule("worker02");
            Assert.Single(Rows("recyclerview"));
            Run("check swManager");
            Run("tap recyclerview 0 imgActionMenu");
            Assert.Empty(Phone.Menus);
            Assert.IsType<ScheduleData2>(Phone.Top);
            Assert.Equal(("INFO", "303"), (Extra("mode"), Extra("schedule_key")));
        }

        [Fact]
        public void ReorderIsSavedOnce()
        {
            OpenSchedule();
            // Moving row 0 to 1 swaps schedules 303 and 304 on screen. The new positions are
            // written only when menuRight is tapped.
            Run("drag recyclerview 0 1");
            Run("tap menuRight");
            Assert.Equal(0, (int)Row("schedules485", "ScheduleKey", "304")["position"]);
            Assert.Equal(1, (int)Row("schedules485", "ScheduleKey", "303")["position"]);
            Run("back");
            Run("refresh swipeRefreshLayout");
            // There is exactly one save request across the save, the return and the refresh, so
            // neither leaving nor refreshing sends the order again.
            Assert.Single(Data.Requests, r => r.Path == "Schedule/Unit485UpdateFlagListAsync");
            Assert.Contains("저녁 양액 공급", Rows("recyclerview")[0]);
        }

        [Fact]
        public void ReturningAfterAFailedReorderSaveKeepsTheScreen()
        {
            OpenSchedule();
            Run("drag recyclerview 0 1");
            Server.Stop();
            // With the server stopped, the save shows a failure dialog. After it is confirmed,
            // going back must show no further error and must stay on Schedule.
            Assert.Contains("485기기 스케줄 설정을 등록하는데 실패하였습니다.", Run("tap menuRight"));
            Run("press 확인");
            string shown = Run("back");
            Assert.DoesNotContain("오류", shown);
            Assert.IsType<Schedule>(Phone.Top);
        }
        #endregion

        #region Widget
        /// <summary>
        /// Starts the launcher first, then the configure screen for widget 7. The preference checks
        /// below read keys ending in that ID.
        /// </summary>
        string Configure() { Phone.Start(Phone.Launcher); return Run("start ActionConfigure2 appWidgetId=7"); }

        /// <summary>
        /// Reads one of the top activity's saved preferences. A key that was never saved is read as
        /// an empty string, as CloseReturnsCanceled expects.
        /// </summary>
        string Pref(string key) => FuncSystem.getPreferencesString(Phone.Top, key);

        [Fact]
        public void WidgetListsTheDevicesOfThePickedUsersGateway()
        {
            // Counts the store's units in the server table, narrowed to one gateway when a MAC is
            // given. The list length must equal this count.
            int StoreUnits(string mac = "") => Data.Table("units").Count(u => (string)u["store_id"] == StoreID && (mac == "" || (string)u["mac_address"] == mac));
            // The user spinner opens on the first of two users, and the list holds all of the
            // store's units.
            Assert.Contains("cboUserID [Spinner] \"김농부 (farmer01)\" (1/2)", Configure());
            Assert.Equal(StoreUnits(), Rows("recyclerView").Length);
            // Picking the second user also switches BeanFactory.User to that user.
            Run("pick cboUserID 1");
            Assert.Equal("worker02", BeanFactory.User.UserID);
            // Picking a gateway narrows the list to that gateway's units, so the pump on another
            // gateway drops out.
            Assert.Contains("cboGateway [Spinner] \"메인 컨트롤러 (AA:BB:CC:00:00:01)\" (2/", Run("pick cboGateway 1"));
            var rows = Rows("recyclerView");
            Assert.Equal(StoreUnits("AA:BB:CC:00:00:01"), rows.Length);
            Assert.DoesNotContain(rows, r => r.Contains("급수 펌프"));
        }

        [Fact]
        public void WidgetDevicesSortSixWays()
        {
            // Giving this device the newest create_time makes it last in ascending registration
            // order and first in descending order.
            Row("units", "unit_name", "보온등")["create_time"] = "20260301090000";
            Configure();
            // Opens the sort menu, picks an item and returns the label btnSort now shows, so each
            // sort also checks its label.
            string Sort(string item) { Run("tap laySort"); Run("menu " + item); return ((Android.Widget.TextView)Phone.Find("btnSort")).Text; }
            Assert.Equal("주소 ↓", Sort("주소 ↓"));
            // By number: 1003, 1002, 1001, 303 ... (as text "92" would come first).
            Assert.Equal(new[] { "#1003", "#1002", "#1001", "#303" }, Rows("recyclerView").Take(4).Select(r => r.Substring(r.LastIndexOf('#')).TrimEnd('"')));
            Assert.Equal("주소 ↑", Sort("주소 ↑"));
            // Ascending by address puts the first relay at the top.
            Assert.Contains("RELAY #1\"", Rows("recyclerView")[0]);
            Assert.Equal("장치명 ↑", Sort("장치명 ↑"));
            var byName = Rows("recyclerView");
            Assert.Equal("장치명 ↓", Sort("장치명 ↓"));
            // Name descending must be the exact reverse of name ascending.
            Assert.Equal(byName.Reverse(), Rows("recyclerView"));
            Assert.Equal("등록순 ↑", Sort("등록순 ↑"));
            Assert.Contains("보온등", Rows("recyclerView").Last());
            Assert.Equal("등록순 ↓", Sort("등록순 ↓"));
            Assert.Contains("보온등", Rows("recyclerView")[0]);
        }

        [Fact]
        public void TappingADeviceShowsTheLongPressHint()
        {
            Configure();
            // A plain tap only shows a hint toast and leaves the configure screen open.
            Assert.Contains("토스트: 추가할 위젯을 길게 누르세요.", Run("tap recyclerView 0"));
            Assert.IsType<ActionConfigure2>(Phone.Top);
        }

        [Fact]
        public void LongPressSavesTheDeviceAndReturnsOk()
        {
            Configure();
            string shown = Run("hold recyclerView 0");
            // A long press ends the screen with Ok for widget 7.
            Assert.Contains("위젯 설정 결과: Ok (appWidgetId=7)", shown);
            Assert.IsNotType<ActionConfigure2>(Phone.Top);
            // Unit type, key and MAC are saved under keys that end in the widget ID. The user who
            // configured the widget is saved under one shared key.
            Assert.Equal(("RELAY", "1", "AA:BB:CC:00:00:04", UserID), (Pref("widget_unit_type_7"), Pref("widget_key_7"), Pref("widget_mac_address_7"), Pref("widget_configure_user_id")));
        }

        [Fact]
        public void LongPressAsksTheAppsProviderToRedrawTheWidget()
        {
            Configure();
            // The same long press also asks the provider to redraw widget 7.
            Assert.Contains("위젯 갱신: 7", Run("hold recyclerView 0"));
        }

        [Fact]
        public void CloseReturnsCanceled()
        {
            Configure();
            // Closing returns Canceled and saves no key for widget 7.
            Assert.Contains("위젯 설정 결과: Canceled", Run("tap imgMenuLeft"));
            Assert.Equal("", Pref("widget_key_7"));
        }
        #endregion

        #region Push
        /// <summary>
        /// An alarm=Y push for kind 3 with an image attached. The tests later open the notification
        /// by that kind ID.
        /// </summary>
        const string Fire = "push title=화재 경보 body=2동 온도 높음 user_id=farmer01 store_id=S0001 kind_id=3 group_id=G0002 image_url=G0002_20261214_0700.pgm alarm=Y";

        [Fact]
        public void AlarmMessageSoundsTheSirenOthersDoNot()
        {
            // Only the alarm=Y message plays a sound, and its image shows as a photo.
            Assert.Contains("알림 [3]: 화재 경보 - 2동 온도 높음 (사진) (소리 android.resource://", Run(Fire));
            string plain = Run("push title=문 열림 body=창고 user_id=farmer01 kind_id=4 group_id=G0001 alarm=N");
            // The alarm=N message vibrates once instead.
            Assert.Contains("알림 [4]: 문 열림 - 창고 (진동 1회)", plain);
            // Only the notification line for kind 4 is searched for a sound.
            Assert.DoesNotContain("소리", plain.Split('\n').Single(l => l.StartsWith("알림 [4]")));
        }

        [Fact]
        public void UserWithAlarmsOffGetsNoNotification()
        {
            // This user has alarms off, so even an alarm=Y push posts no notification.
            Run("push title=문 열림 body=창고 user_id=worker02 kind_id=4 group_id=G0001 alarm=Y");
            Assert.Empty(Phone.Notifications);
        }

        [Fact]
        public void OpeningTheNotificationShowsItsGroupEachTime()
        {
            Phone.Start(Phone.Launcher);
            Run(Fire);
            // Opening the notification selects its group. It does so again after the user has
            // picked another group in between.
            Assert.Contains("cboGroup [Spinner] \"2동 하우스\" (2/2)", Run("open 3"));
            Run("pick cboGroup 0");
            Assert.Contains("cboGroup [Spinner] \"2동 하우스\" (2/2)", Run("open 3"));
        }

        [Fact]
        public void OpeningAnotherUsersNotificationSwitchesUser()
        {
            Phone.Start(Phone.Launcher);
            // The same fire push, but addressed to the other user.
            Run(Fire.Replace("farmer01", "worker02"));
            string shown = Run("open 3");
            // Opening it goes through LoadingActivity, which switches the signed-in user before
            // the group screen opens with that group's 10 devices.
            Assert.Contains("화면 열림: LoadingActivity (notify_user_id=worker02", shown);
            Assert.Equal("worker02", BeanFactory.User.UserID);
            Assert.Contains("cboGroup [Spinner] \"2동 하우스\" (2/2)", shown);
            Assert.Contains("recyclerViewGroupUnit [RecyclerView] 10 rows", shown);
        }
        #endregion
    }
}
