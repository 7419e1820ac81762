using System.Collections.Generic;
using System.Linq;
using Android.Widget;
using Newtonsoft.Json.Linq;
using PelteLin.Common;
using PelteLin.Models;
using PelteLin.REST;
using Xunit;

namespace PelteLin.Tests
{
    /// <summary>The automation rule editor (AutoAdd) and its action list (AutoAdd2), started as the dashboard starts them.</summary>
    public class AutoAddTests : AppFixture
    {
        /// <summary>
        /// The first board: ADD mode opens on it, and rules saved in ADD mode without changing the
        /// gateway carry this mac_address.
        /// </summary>
        private const string Mac = "AA:BB:CC:00:00:01";
        /// <summary>The GW_PC board holding the relays, and the seed's rules 1001 and 1004 that switch them.</summary>
        private const string RuleMac = "AA:BB:CC:00:00:04";

        /// <summary>
        /// AppFixture's constructor runs first, so the server and phone already exist when the
        /// globals are reset here.
        /// </summary>
        public AutoAddTests()
        {
            // A new process: the app's globals start empty.
            BeanFactory.Current = new BeanFactory.CurrentInfo();
            // BeanFactory state is static and the whole run is one process, so without these
            // resets a signed-in user, codes or groups would carry over from the previous test.
            BeanFactory.User = new BeanFactory.UserInfo();
            BeanFactory.Info = new BeanFactory.CodeInfo();
            BeanFactory.PhoneInfo = new BeanFactory.PhoneData();
        }

        /// <summary>What the launcher and the dashboard leave behind (user, rights, codes, groups), then the editor.
        /// The phone is exempt from battery optimisation unless a test says otherwise.</summary>
        private string Open(string extras, bool manager = false, bool batteryExempt = true)
        {
            // Decides whether switching alerts on raises the battery-optimisation dialog;
            // AlertsOpenWithTheSwitchAndLoadTheGroupsCameras passes false to see it.
            Phone.Settings["battery_optimization_ignored"] = batteryExempt ? "true" : "false";
            SignIn();
            // A manager loads the user's store rights from the server; anyone else gets an empty
            // NodeUserAuth, which the refusal of manager-only rule 1004 depends on.
            BeanFactory.User.UserAuth = manager ? DMLUser.GetListAuthStoreFromUserIDPhone(UserID) : new NodeUserAuth();
            BeanFactory.Info.listCode = DMLInfo.CodeDictionary("", false);
            // Result blocks the test thread until the group list has arrived, so the editor opens
            // with groups already set.
            BeanFactory.Current.listGroup = DMLGroup.GetListAsync(UserID).Result;
            // An empty mode list means no saved rules count toward a board's limit; the limit test
            // fills it with 200 entries to reach it.
            BeanFactory.Current.listMode = new List<NodeModeSetting>();
            // mode_classify=EVENT is always passed; extras add the mode and, for UPDATE, COPY and
            // INFO, the rule's mac_address and schedule_key.
            return Run("start AutoAdd mode_classify=EVENT " + extras);
        }

        private string Text(string id) => ((TextView)Phone.Find(id)).Text;
        private bool Checked(string id) => ((CompoundButton)Phone.Find(id)).Checked;
        private string Picked(string id) => ((Spinner)Phone.Find(id)).SelectedItem?.ToString();
        /// <summary>
        /// Only InvalidOperationException from Find counts as "not shown"; any other exception
        /// still fails the test.
        /// </summary>
        private bool Shown(string id) { try { Phone.Find(id); return true; } catch (System.InvalidOperationException) { return false; } }
        /// <summary>
        /// Rules are looked up by eventKey compared as a string, so a key is passed as "1001", not
        /// 1001.
        /// </summary>
        private JObject Rule(string key) => Row("rules", "eventKey", key);
        /// <summary>Picks the spinner's item shown as TEXT, as a person picks it by what it reads.</summary>
        private string Pick(string id, string text) => Run("pick " + id + " " + ((Spinner)Phone.Find(id)).ItemTexts().ToList().IndexOf(text));

        /// <summary>A CO2 threshold of 1500 ppm or more switches both relays of the RS-485 feeder on.</summary>
        private void FillCo2Rule()
        {
            // The condition is picked before its value and sign, and the action before its method,
            // because picking an action refills the method spinner with a default (see
            // ActionMethodSetsItsDurationWithDefaultAndLimit).
            Pick("cbo_unit_condition", "CO2 센서(CO2)");
            Run("type edt_unit_condition_how 1500");
            Pick("cbo_inequality_sign", "이상");
            Pick("cbo_unit_action", "양액기 1번");
            Pick("cbo_unit_action_how", "1번 켜짐 / 2번 켜짐");
        }

        [Fact]
        public void AddOpensOnTheFirstBoardWithItsLimitAndDevices()
        {
            var screen = Open("mode=ADD");
            // The title distinguishes the modes: ADD and COPY read "- 추가", UPDATE "- 변경", INFO its
            // own title.
            Assert.Contains("title [TextView] \"자동 동작 설정 - 추가\"", screen);
            Assert.Equal("메인 컨트롤러 (AA:BB:CC:00:00:01)", Picked("cbo_gateway"));
            // The limit text depends on the chosen board: 200 here, 500 once the GW_PC board is
            // picked below.
            Assert.Equal("게이트웨이당 최대 200개까지만 등록 가능", Text("txt_action_limit"));
            Assert.Contains("CO2 센서(CO2)", ((Spinner)Phone.Find("cbo_unit_condition")).ItemTexts());
            // The action list holds only the chosen board's devices: the fan appears only after
            // switching to the GW_PC board.
            Assert.DoesNotContain("환풍기", ((Spinner)Phone.Find("cbo_unit_action")).ItemTexts());

            // The GW_PC board: its limit, and its own devices.
            Pick("cbo_gateway", "LoRa 구형 컨트롤러 (AA:BB:CC:00:00:04)");
            Assert.Equal("게이트웨이당 최대 500개까지만 등록 가능", Text("txt_action_limit"));
            Assert.Contains("환풍기", ((Spinner)Phone.Find("cbo_unit_action")).ItemTexts());
        }

        [Fact]
        public void WithoutTheServerClockTheEditorStopsWithItsMessage()
        {
            SignIn();
            FuncHttpUtilManager.url_prex = "http://127.0.0.1:9/RemoteShop/RemoteShop2_v1";
            var screen = Run("start AutoAdd mode=ADD mode_classify=EVENT");
            Assert.Contains("IoT서버와 통신이 원활하지 않습니다. 잠시 후 다시 시도해 주세요.", screen);
            // An empty title shows the editor stopped before it filled in its screen.
            Assert.Equal("", Text("title"));
        }

        [Fact]
        public void ConditionTakesAThresholdWithItsSignOrAState()
        {
            Open("mode=ADD");
            Pick("cbo_unit_condition", "CO2 센서(CO2)");
            Assert.Equal("ppm", Text("txt_unit_condition_how_unit"));
            Assert.Contains("토스트: 0 ~ 5000 사이의 값만 입력 가능합니다.", Run("type edt_unit_condition_how 6000"));
            // A threshold over the range is clamped to the top, 6000 becoming 5000, unlike the
            // action duration below, which is cleared.
            Assert.Equal("5000", Text("edt_unit_condition_how"));
            Pick("cbo_inequality_sign", "이하");
            Assert.Equal("이하", Picked("cbo_inequality_sign"));

            Pick("cbo_gateway", "LoRa 구형 컨트롤러 (AA:BB:CC:00:00:04)");
            Pick("cbo_unit_condition", "온도 센서(센서)");
            // On the GW_PC board the temperature sensor is read as a state: the unit label
            // changes, the number box is hidden and a two-item state spinner takes its place.
            Assert.Equal("상태로", Text("txt_unit_condition_how_unit"));
            Assert.False(Shown("edt_unit_condition_how"));
            Assert.Equal(2, ((Spinner)Phone.Find("cbo_unit_condition_how")).Count);

            // "Always": only the no-condition entry.
            Pick("cbo_unit_divison_condition", "무조건");
            // The always-true division leaves only the no-condition entry selected.
            Assert.Equal("조건 없음", Picked("cbo_unit_condition"));
        }

        [Fact]
        public void ActionMethodSetsItsDurationWithDefaultAndLimit()
        {
            Open("mode=ADD");
            Pick("cbo_unit_action", "양액기 1번");
            // Picking the RS-485 feeder sets its method to both channels off, which needs no
            // duration, so the duration box stays hidden.
            Assert.Equal("1번 꺼짐 / 2번 꺼짐", Picked("cbo_unit_action_how"));
            Assert.False(Shown("edt_unit_action_how_keep"));

            Pick("cbo_unit_action_how", "켜짐 후 꺼짐 (초)");
            // The on-then-off method fills in a default of 5 seconds.
            Assert.Equal("5", Text("edt_unit_action_how_keep"));
            Assert.Equal("초", Text("txt_unit_action_how"));
            // Both 300 and 0 fall outside 1 to 250; each shows the toast and clears the box rather
            // than clamping it.
            Assert.Contains("토스트: 1 - 250 사이의 값만 입력 가능합니다.", Run("type edt_unit_action_how_keep 300"));
            Assert.Equal("", Text("edt_unit_action_how_keep"));
            Assert.Contains("토스트: 1 - 250 사이의 값만 입력 가능합니다.", Run("type edt_unit_action_how_keep 0"));
            Assert.Equal("", Text("edt_unit_action_how_keep"));
        }

        [Fact]
        public void ScheduleKindsWeekdaysCycleAndHoldSeconds()
        {
            Open("mode=ADD");
            // The start time picker appears only after the day-of-week toggle is checked.
            Assert.False(Shown("timePicker_start_time"));
            Run("check toggleDayOfWeek");
            Run("time timePicker_start_time 07:05");
            Run("check radTimeInterval");
            Assert.Equal("정해진 시간 구간에", Text("txt_control_target"));
            Assert.Equal("~", Text("txt_fromto"));
            // The interval kind shows the end picker and the "~" separator; specific time and
            // always hide parts of this again.
            Assert.True(Shown("timePicker_end_time"));

            Run("check radSpecificTime");
            Assert.Equal("정해진 시간에만", Text("txt_control_target"));
            Assert.False(Shown("cbo_cycle_minute"));
            Run("check radAlways");
            Assert.False(Shown("timePicker_end_time"));

            Run("check toggleWeek_0");
            // After the check command Sunday's toggle reads unchecked;
            // ARuleSavedBeforeTenReopensAtItsTimes relies on the same step to save a rule without
            // day 0.
            Assert.False(Checked("toggleWeek_0"));

            // Every N minutes: empty becomes 30; over 360 is refused.
            Pick("cbo_cycle_minute", "분");
            // Choosing minutes fills an empty box with 30.
            Assert.Equal("30", Text("edt_cycle_minute"));
            Assert.Contains("토스트: 0 - 360 사이의 값만 입력 가능합니다.", Run("type edt_cycle_minute 400"));
            Assert.Equal("", Text("edt_cycle_minute"));
            // 400 is refused and the box is cleared, but the cycle comment still reads 30 minutes,
            // so it keeps the last accepted value.
            Assert.Equal("최초 조건 충족 시간 부터 30분 마다 비교합니다.", Text("txt_cycle_comment"));

            // This board's firmware (LORA_GW 8.75) holds up to 32400 seconds.
            Assert.Contains("토스트: 0 - 32400 사이의 값만 입력 가능합니다.", Run("type edt_keep_second 40000"));
            // 120 lies within 0 to 32400 and is kept as typed.
            Run("type edt_keep_second 120");
            Assert.Equal("120", Text("edt_keep_second"));
        }

        [Fact]
        public void WithoutAnEligibleBoardTheHoldSecondsStillHaveTheirLimit()
        {
            foreach (var gateway in Data.Table("gateways"))
            {
                // Both firmware fields are set on every gateway, so no board qualifies and Open
                // returns the no-board message.
                gateway["firm_ver_type"] = "MB_10A";
                gateway["eFirmwareVersionType"] = "MB_10A";
            }
            Assert.Contains("등록 할 수 있는 보드가 존재하지 않습니다.", Open("mode=ADD"));
            Run("back");
            // After "back" dismisses that message, the hold-seconds box still checks its 32400
            // limit.
            Assert.Contains("토스트: 0 - 32400 사이의 값만 입력 가능합니다.", Run("type edt_keep_second 40000"));
            Assert.Equal("", Text("edt_keep_second"));
        }

        [Fact]
        public void AlertsOpenWithTheSwitchAndLoadTheGroupsCameras()
        {
            Open("mode=ADD", manager: true, batteryExempt: false);
            // The manager switch is shown only because this user opened as manager; the group
            // picker stays hidden until alerts are on.
            Assert.True(Shown("sw_manager"));
            Assert.False(Shown("sw_setup"));
            Assert.False(Shown("cbo_alarm_group"));

            var screen = Run("check sw_alarm_use");
            // The phone is not exempt here, so switching alerts on warns about battery
            // optimisation; "press 취소" dismisses the warning and the switch change stands.
            Assert.Contains("배터리 최적화가 되어 있으면 알람이 오지 않거나 늦게 발생됩니다.", screen);
            Run("press 취소");
            Assert.True(((Switch)Phone.Find("sw_siren_use")).Enabled);
            // With alerts on, the first group and its camera are preselected; the second group has
            // no camera picker.
            Assert.Equal("1동 하우스", Picked("cbo_alarm_group"));
            Assert.Equal("하우스 입구", Picked("cbo_alarm_group_cctv"));
            Pick("cbo_alarm_group", "2동 하우스");
            Assert.False(Shown("cbo_alarm_group_cctv"));

            Assert.Equal("최종 등록한 사용자만 알림을 받습니다.", Text("txt_alarm_target_comment"));
            Run("check toggleManager");
            Run("check toggleUser");
            // Checking both targets rewrites the comment; the trailing space is part of the text
            // the screen shows.
            Assert.Equal("운영자, 사용자가 알림을 받습니다. ", Text("txt_alarm_target_comment"));

            Run("check sw_alarm_use");
            Assert.False(Shown("cbo_alarm_group"));
            // Switching alerts off hides the group picker again and disables the siren switch.
            Assert.False(((Switch)Phone.Find("sw_siren_use")).Enabled);
        }

        [Fact]
        public void TappingTheNameLabelSuggestsTheAction()
        {
            Open("mode=ADD");
            FillCo2Rule();
            // Tapping the name label builds the name from the chosen action and its on method.
            Run("tap txt_action_name");
            Assert.Equal("양액기 1번 켜기", Text("edt_action_name"));
        }

        [Fact]
        public void SaveAddsTheRuleOnTheServerAndCloses()
        {
            Open("mode=ADD");
            FillCo2Rule();
            var confirm = Run("tap menu_right");
            // The confirm dialog sums up the rule as condition, threshold, sign and action name.
            Assert.Contains("CO2 센서 1500 이상 양액기 1번 켜기", confirm);
            var done = Run("press 확인");
            Assert.Contains("토스트: 자동 동작 설정이 정상적으로 전달 되었습니다.", done);
            Assert.Contains("화면 닫힘: AutoAdd", done);

            // Add appends, so the rule just saved is the table's last row.
            var rule = Data.Table("rules").Last();
            Assert.Equal(Mac, (string)rule["macAddress"]);
            Assert.Equal("양액기 1번 켜기", (string)rule["actionName"]);
            Assert.Equal(1500, (int)rule["orderRegValue"]);
            // These are the stored values for FillCo2Rule's choices: sign "이상" is saved as 2 and
            // the both-on method as actionNum 21.
            Assert.Equal(2, (int)rule["inequaltySign"]);
            Assert.Equal(21, (int)rule["actionNum"]);
        }

        [Fact]
        public void UpdateFromTheDashboardRestoresTheRuleAndSavesTheChange()
        {
            // The dashboard's second group holds the rule's tile; its long-press menu opens the editor.
            Phone.Settings["battery_optimization_ignored"] = "true";
            // Starts from the launcher so the editor is reached as a user reaches it: closing the
            // start alert, picking the second group (index 1), then holding the tile.
            Phone.Start(Phone.Launcher);
            Run("tap alertBtnClose");
            Run("pick cboGroup 1");
            var tiles = (Host.IRows)Phone.Find("recyclerViewGroupUnit");
            // First throws if no tile in the list shows "고온 환기", failing the test there.
            Run("hold recyclerViewGroupUnit " + Enumerable.Range(0, tiles.RowCount).First(i => Host.Phone.RowTexts(tiles.RowView(i)).Contains("\"고온 환기\"")));
            var screen = Run("menu 수정");
            Assert.Contains("title [TextView] \"자동 동작 설정 - 변경\"", screen);
            // In UPDATE mode the gateway cannot be changed, whereas COPY leaves it enabled.
            Assert.False(((Spinner)Phone.Find("cbo_gateway")).Enabled);
            Assert.Equal("고온 환기", Text("edt_action_name"));
            Assert.Equal("온도 센서(센서)", Picked("cbo_unit_condition"));
            Assert.Equal("환풍기", Picked("cbo_unit_action"));
            Assert.Equal("10", Text("edt_cycle_minute"));
            Assert.True(Checked("sw_alarm_use"));

            Run("type edt_action_name 고온 환기 2");
            Run("tap menu_right");
            Assert.Contains("토스트: 자동 동작 설정이 정상적으로 전달 되었습니다.", Run("press 확인"));
            Assert.Equal("고온 환기 2", (string)Rule("1001")["actionName"]);
            // An update rewrites rule 1001 in place: the name changes and the seed's four rules
            // stay four.
            Assert.Equal(4, Data.Table("rules").Count);
        }

        [Fact]
        public void CopySavesTheRuleAsANewOne()
        {
            var screen = Open("mode=COPY mac_address=" + RuleMac + " schedule_key=1001", manager: true);
            Assert.Contains("title [TextView] \"자동 동작 설정 - 추가\"", screen);
            Assert.True(((Spinner)Phone.Find("cbo_gateway")).Enabled);
            Run("tap menu_right");
            Run("press 확인");
            var copy = Data.Table("rules").Last();
            Assert.Equal("고온 환기", (string)copy["actionName"]);
            // A copy keeps the name but gets a new eventKey, adding a fifth rule.
            Assert.NotEqual("1001", (string)copy["eventKey"]);
            Assert.Equal(5, Data.Table("rules").Count);
        }

        [Fact]
        public void InfoShowsTheRuleLockedAndTheTickOnlyCloses()
        {
            var screen = Open("mode=INFO mac_address=" + RuleMac + " schedule_key=1001");
            Assert.Contains("title [TextView] \"자동 동작 정보\"", screen);
            // INFO locks the spinners, and its tick only closes: the name on the server is
            // unchanged.
            Assert.False(((Spinner)Phone.Find("cbo_unit_condition")).Enabled);
            Assert.False(((Spinner)Phone.Find("cbo_unit_action")).Enabled);
            var done = Run("tap menu_right");
            Assert.Contains("화면 닫힘: AutoAdd", done);
            Assert.Equal("고온 환기", (string)Rule("1001")["actionName"]);
        }

        [Fact]
        public void CloseButtonClosesTheEditor()
        {
            Open("mode=ADD");
            Assert.Contains("화면 닫힘: AutoAdd", Run("tap menu_left"));
            // Closing with the left button saves nothing, so the count stays four.
            Assert.Equal(4, Data.Table("rules").Count);
        }

        [Fact]
        public void SaveIsRefusedWithoutTheRightBeyondTheBoardsLimitAndWhenTheServerFails()
        {
            // A manager-only rule, opened by someone who is not a manager.
            Open("mode=UPDATE mac_address=" + RuleMac + " schedule_key=1004");
            var refused = Run("tap menu_right");
            Assert.Contains("데이터를 관리 할 수 있는 권한이 없습니다..", refused);
            Run("press 확인");
            // After the refusal is confirmed the editor closes, leaving no screen on top.
            Assert.Null(Phone.Top);

            // 200 rules already on the LORA_GW board.
            Open("mode=ADD");
            // Two hundred entries carrying the first board's mac count as that board's saved
            // rules, so saving is refused with a toast and no dialog opens.
            BeanFactory.Current.listMode = Enumerable.Range(0, 200).Select(i => new NodeModeSetting { macAddress = Mac }).ToList();
            FillCo2Rule();
            Assert.Contains("토스트: 자동 동작 등록은 Gateway당 최대 200개까지만 가능합니다.", Run("tap menu_right"));
            Assert.Empty(Phone.Dialogs);

            // The server does not take it: the message, and the editor stays open.
            BeanFactory.Current.listMode.Clear();
            // The prefix is changed between the tap and the press, so only the save call fails;
            // the editor stays open.
            Run("tap menu_right");
            FuncHttpUtilManager.url_prex = "http://127.0.0.1:9/RemoteShop/RemoteShop2_v1";
            Assert.Contains("자동 동작 설정을 등록하는데 실패하였습니다.", Run("press 확인"));
            Assert.NotNull(Phone.Top);
        }

        [Fact]
        public void ARuleSavedBeforeTenReopensAtItsTimes()
        {
            Open("mode=ADD");
            FillCo2Rule();
            Run("check toggleDayOfWeek");
            Run("time timePicker_start_time 07:05");
            Run("check radTimeInterval");
            Run("time timePicker_end_time 09:30");
            Run("check toggleWeek_0");
            Run("tap menu_right");
            Run("press 확인");
            var rule = Data.Table("rules").Last();
            // The start time is saved as hour × 100 + minute without a leading zero: 07:05 gives 7
            // × 100 + 5 = 705, and reopening must read the three digits back as 07:05.
            Assert.Equal("705", (string)rule["startTime"]);

            Open("mode=UPDATE mac_address=" + Mac + " schedule_key=" + (string)rule["eventKey"]);
            Assert.True(Checked("radTimeInterval"));
            Assert.False(Checked("toggleWeek_0"));
            Assert.Equal("07:05", Phone.Find("timePicker_start_time").Describe());
            Assert.Equal("09:30", Phone.Find("timePicker_end_time").Describe());
        }

        [Fact]
        public void ARuleReopensWithItsSignAndTheRs485MethodOnTheSecondChannel()
        {
            Open("mode=ADD");
            Pick("cbo_unit_condition", "CO2 센서(CO2)");
            Run("type edt_unit_condition_how 1500");
            Pick("cbo_inequality_sign", "이하");
            Pick("cbo_unit_action", "양액기 2번");
            Pick("cbo_unit_action_how", "켜짐 후 꺼짐 (초)");
            Run("type edt_unit_action_how_keep 20");
            Run("tap menu_right");
            Run("press 확인");

            Open("mode=UPDATE mac_address=" + Mac + " schedule_key=" + (string)Data.Table("rules").Last()["eventKey"]);
            Assert.Equal("이하", Picked("cbo_inequality_sign"));
            Assert.Equal("양액기 2번", Picked("cbo_unit_action"));
            Assert.Equal("켜짐 후 꺼짐 (초)", Picked("cbo_unit_action_how"));
            Assert.Equal("20", Text("edt_unit_action_how_keep"));
        }

        [Fact]
        public void ARuleWhoseDaysLostTheLeadingZeroReopensWithItsDays()
        {
            // Sunday off: "0111110" read back as a number.
            Rule("1001")["dayOfWeekBin"] = "111110";
            // "111110" is six characters; read as "0111110" it gives day 0 (Sunday) off, days 1 to
            // 5 on and day 6 off, which the asserts below check.
            Open("mode=UPDATE mac_address=" + RuleMac + " schedule_key=1001", manager: true);
            Assert.True(Checked("toggleDayOfWeek"));
            Assert.False(Checked("toggleWeek_0"));
            Assert.True(Checked("toggleWeek_1"));
            Assert.False(Checked("toggleWeek_6"));
            Assert.True(Checked("sw_manager"));
        }

        [Fact]
        public void AnIrRuleReopensOnItsOwnRemoteKey()
        {
            // A second IR key whose unit number is the first key's IR code, listed before it.
            var key = (JObject)Row("units", "unit_id", "12").DeepClone();
            // The clone is another IR key of the same remote whose ir_code equals 1001.
            key["unit_id"] = "1002"; key["iUnit_id"] = 1002; key["ir_code"] = 1001;
            key["unit_name"] = "TV 채널"; key["ir_action_name"] = "채널";
            Data.Table("units").Add(key);

            Open("mode=ADD");
            Pick("cbo_unit_condition", "CO2 센서(CO2)");
            Run("type edt_unit_condition_how 1500");
            Pick("cbo_unit_action", "TV 전원 - 전원(IR)");
            Run("type edt_action_name TV 끄기");
            Run("tap menu_right");
            Run("press 확인");
            var rule = Data.Table("rules").Last();
            // The saved rule's actionNum is 1002, and reopening must still select the key that was
            // picked rather than the added "TV 채널" key.
            Assert.Equal(1002, (int)rule["actionNum"]);

            Open("mode=UPDATE mac_address=" + Mac + " schedule_key=" + (string)rule["eventKey"]);
            Assert.Equal("TV 전원 - 전원(IR)", Picked("cbo_unit_action"));
        }

        [Fact]
        public void ASpecificTimeRuleSwitchedToAlwaysIsSavedAsAlways()
        {
            Open("mode=UPDATE mac_address=" + Mac + " schedule_key=1003", manager: true);
            Assert.True(Checked("radSpecificTime"));
            Run("check radAlways");
            Run("tap menu_right");
            Run("press 확인");
            // Switching a specific-time rule to always saves cycleMinute as 0, and the reopened
            // editor selects always.
            Assert.Equal(0, (int)Rule("1003")["cycleMinute"]);

            Open("mode=UPDATE mac_address=" + Mac + " schedule_key=1003", manager: true);
            Assert.True(Checked("radAlways"));
        }

        [Fact]
        public void AutoAdd2ListsEachDeviceWithItsStatesAndTheSavedActionPreselected()
        {
            SignIn();
            BeanFactory.Info.listCode = DMLInfo.CodeDictionary("", false);
            // AutoAdd2 needs only the signed-in user and the code list, not the groups or modes
            // that Open sets.
            var screen = Run("start AutoAdd2 mode=UPDATE mac_address=" + RuleMac + " schedule_key=1004");
            Assert.Contains("환풍기\" | cbo_unit_state [Spinner] \"켜짐\" (3/3)", screen);
            // The rule's fan shows its saved state "켜짐", while the heat lamp, not set by the rule,
            // shows an empty state.
            Assert.Contains("보온등\" | cbo_unit_state [Spinner] \"\" (1/3)", screen);
        }

        [Fact]
        public void AutoAdd2PreselectsASingleSavedIrAction()
        {
            SignIn();
            BeanFactory.Info.listCode = DMLInfo.CodeDictionary("", false);
            // A rule on board 03 whose only action is the IR key 1001 with value 1001.
            Data.Table("rules").Add(JObject.Parse("{\"macAddress\": \"AA:BB:CC:00:00:03\", \"eventKey\": \"1005\", \"actionName\": \"에어컨 켜기\", " +
                "\"startTime\": \"0\", \"endTime\": \"0\", \"dayOfWeekBin\": \"1111111\", \"eConditionType\": \"None\", \"eActionType\": \"IR\", " +
                "\"actionNum\": 1001, \"actionValue\": 1001, \"actionKey\": \"1001\", \"alarmTarget\": \"\", \"groupID\": \"G0001\"}"));
            var screen = Run("start AutoAdd2 mode=UPDATE mac_address=AA:BB:CC:00:00:03 schedule_key=1005");
            // The single IR action is listed under its device with "동작" preselected.
            Assert.Contains("에어컨 켜기 - 전원(IR)\" | cbo_unit_state [Spinner] \"동작\" (4/4)", screen);
        }
    }
}
