/*
 * Screen for adding, changing, copying, removing or viewing either an automatic-action rule or a
 * phone-notification rule, chosen by the intent's "mode" and "mode_classify" extras. OnCreate
 * inflates the layout and posts Init to the main looper. Init reads the extras, checks the server
 * clock, binds every view and handler, sets visibility and enabled state by classification, mode
 * and user rights, fills the spinners, and then loads any stored setting through getEventSetting.
 * The handlers keep helper text in step with the inputs. The recipient toggles rebuild a sentence
 * naming who is notified, and the cycle spinner and start-time picker rebuild the
 * comparison-interval sentence, both storing the selected cycle item in mNodeCycleMinute.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.Linq;

using PelteLin.Common;
using PelteLin.Models;
using PelteLin.REST;
using PelteLin.Simple;

using Activity = Android.App.Activity;
using CompoundButton = Android.Widget.CompoundButton;

namespace PelteLin.SubActivity.Mode
{
    //-------------------------------------------------------------------------------------------
    [Activity(Label = "AutoAdd", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public partial class AutoAdd : Activity, IOnLongClickListener, IOnClickListener
    {
        private NodeGateway mNodeGateway = null;
        private NodeModeSetting mNodeEventSetting;
        private NodeAutoModeUnit mNodeUnitCondition = null; // 조건설정 구성품
        private NodeAutoModeUnit mNodeUnitAction = null;    // 실행설정 구성품
        /// <summary>
        /// Last item read from cboCycleMinute. Both the cycle spinner handler and the start-time
        /// handler overwrite it before reading its Key, so it matches the spinner as of the latest
        /// of those events.
        /// </summary>
        private NodeCode mNodeCycleMinute = null;

        /// <summary>
        /// Built in OnCreate with a Korean "please wait" message before the layout is set.
        /// </summary>
        private ProgressDialog mProgress;
        private ImageView MenuLeft;
        private ImageView MenuRight;
        private TextView TxtTitle;

        private TextView txtActionName;
        private EditText edtActionName;
        private Spinner cboGateway;
        private TextView txtControlTarget;

        /// <summary>
        /// Bound to rgActionLimit. Init checks radAlways as the default, and checks it again when
        /// getEventSetting returns false.
        /// </summary>
        private RadioGroup radioGroup;
        private RadioButton radAlways;
        private RadioButton radTimeInterval;
        private RadioButton radSpecificTime;

        /// <summary>
        /// Bound with a CheckedChange handler. Init disables it, together with the radio buttons,
        /// in DELETE and INFO modes.
        /// </summary>
        private ToggleButton toggleDayOfWeek;
        private TimePicker tpStartTime;
        private TextView txtFromTo;
        private TimePicker tpEndTime;
        private LinearLayout layWhenTime;
        private LinearLayout layDayOfWeek;
        /// <summary>
        /// Resource ids toggleWeek_0 through toggleWeek_6 are bound to these seven fields in
        /// Sun-to-Sat order, and Init checks all seven as the default.
        /// </summary>
        private ToggleButton toggleSun;
        private ToggleButton toggleMon;
        private ToggleButton toggleTue;
        private ToggleButton toggleWed;
        private ToggleButton toggleThu;
        private ToggleButton toggleFri;
        private ToggleButton toggleSat;

        /// <summary>
        /// Cycle controls. CboCycleMinute_ItemSelected hides txtCycleMinute and shows
        /// edtCycleMinute only when the "minutes" item is selected.
        /// </summary>
        private TextView txtCycleMinute;
        private TextView txtCycleComment;
        private EditText edtCycleMinute;
        private Spinner cboCycleMinute;
        private LinearLayout layCycleMinute;

        private LinearLayout layConditionDetail;

        private LinearLayout layAction;
        private LinearLayout layUnitAction;
        private LinearLayout layAlarm;
        /// <summary>
        /// The checked states of these four toggles are read by AlarmTargerComment, and each
        /// toggle's handler calls it.
        /// </summary>
        private ToggleButton toggleDeveloper;
        private ToggleButton toggleDelegage;
        private ToggleButton toggleManager;
        private ToggleButton toggleUser;

        private LinearLayout laySiren;
        private LinearLayout layManager;
        private LinearLayout laySetup;

        private LinearLayout layAlarmGroup;
        private LinearLayout layAlarmGroupCCTV;

        private LinearLayout layAlarmTarget;
        private LinearLayout layAlarmTarget2;
        private TextView txtAlarmTarget2Comment;

        /// <summary>
        /// Condition spinners and inputs. Each one gets a handler in Init and is disabled in DELETE
        /// and INFO modes.
        /// </summary>
        private Spinner cboUnitConditionDivision;
        private Spinner cboUnitCondition;
        private Spinner cboUnitConditionHow;
        private EditText edtUnitConditionHow;
        private TextView txtUnitConditionHowUnit;

        private Spinner cboInequalitySign;
        private TextView txtInequalitySign;

        private EditText edtKeepSecond;
        private TextView txtKeepSecond;

        /// <summary>
        /// Action spinners and hold-time inputs. In ALARM classification Init hides their three
        /// detail layouts.
        /// </summary>
        private Spinner cboUnitAction;
        private Spinner cboUnitActionHow;
        private LinearLayout layUnitActionDetail;
        private LinearLayout layUnitActionDetail2;
        private LinearLayout layUnitActionDetail3;
        private TextView txtUnitActionHow;
        private TextView txtUnitActionHow2;
        private TextView txtUnitActionHowComment;
        private EditText edtUnitActionHowKeep;
        private EditText edtUnitActionHowKeep2;

        private Spinner cboAlarmGroup;
        private Spinner cboAlarmGroupCCTV;

        /// <summary>
        /// swSetupUse and swManagerUse are enabled and shown only when the user holds the matching
        /// right. swAlarmUse and swSirenUse are disabled in DELETE and INFO modes.
        /// </summary>
        private Switch swAlarmUse;
        private Switch swSirenUse;
        private Switch swManagerUse;
        private Switch swSetupUse;

        private TextView txtActionLimit;

        /// <summary>
        /// Nothing sets it to true, so it stays false.
        /// </summary>
        private bool mMotorManual = false;

        //-------------------------------------------------------------------------------------------
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                mProgress = new ProgressDialog(this);
                mProgress.SetMessage("잠시만 기다려 주세요.");
                SetContentView(Resource.Layout.Mode_AutoAdd);

                // Posting Init to the main looper with a 200 ms delay lets OnCreate return first,
                // and Init's view calls still run on the thread that owns the views.
                Handler handler = new Handler(Looper.MainLooper);
                Action action = () =>
                {
                    Init();
                };
                handler.PostDelayed(action, 200);
            }
            catch (System.Exception e)
            {
                // Only failures in this setup land here. Init runs later and catches its own
                // exceptions.
                FuncLog.LogWrite(e);
            }
        }

        //---------------------------------------------------------------------------------------
        private async void Init()
        {
            // Init is async void, so nothing awaits it. This try also covers code after the await,
            // which keeps failures from escaping to the looper.
            try
            {
                // If the extras are missing, the exception is printed to the console, the four
                // fields keep whatever values they held, and Init goes on.
                try
                {
                    mMacAddress = Intent.Extras.GetString("mac_address");
                    mEventKey = Intent.Extras.GetString("schedule_key");
                    mMode = Intent.Extras.GetString("mode");
                    mModeClassify = Intent.Extras.GetString("mode_classify");
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine(ex.StackTrace);
                }

                // Every classification other than EVENT, null included, takes the
                // phone-notification name.
                if (mModeClassify == Const.eModeClassify.EVENT.ToString())
                {
                    mModeClassifyName = "자동 동작";
                }
                else
                {
                    mModeClassifyName = "스마트폰 알림";
                }

                // 서버 RTC_Clock
                bool bSvrTime = await FuncNetwork.isGetDateTimeAsync();
                // When the server clock check fails, Init returns before any view is bound. No
                // handler is wired and no spinner is filled, so only the alert is useful.
                if (bSvrTime == false)
                {
                    FuncLog.Alert(this, "IoT서버와 통신이 원활하지 않습니다. 잠시 후 다시 시도해 주세요.");
                    return;
                }

                // The left icon closes the screen and the right icon saves. Both click handlers
                // are wired here.
                MenuLeft = FindViewById<ImageView>(Resource.Id.menu_left);
                MenuRight = FindViewById<ImageView>(Resource.Id.menu_right);
                MenuLeft.SetBackgroundResource(Resource.Drawable.ic_close_24dp);
                MenuRight.SetBackgroundResource(Resource.Drawable.ic_save_24dp);
                MenuLeft.Click += this.BtnMenuLeft_Click;
                MenuRight.Click += this.BtnMenuRight_Click;

                TxtTitle = FindViewById<TextView>(Resource.Id.title);

                txtActionName = FindViewById<TextView>(Resource.Id.txt_action_name);
                txtActionName.Click += TxtActionName_Click;
                edtActionName = FindViewById<EditText>(Resource.Id.edt_action_name);
                cboGateway = FindViewById<Spinner>(Resource.Id.cbo_gateway);
                cboGateway.ItemSelected += CboGateway_ItemSelected;
                txtControlTarget = FindViewById<TextView>(Resource.Id.txt_control_target);

                tpStartTime = FindViewById<TimePicker>(Resource.Id.timePicker_start_time);
                tpStartTime.TimeChanged += TpStartTime_TimeChanged;
                // Both pickers use a 24-hour view, so Hour runs 0–23 when the cycle comment
                // formats it.
                tpStartTime.SetIs24HourView(Java.Lang.Boolean.True);
                txtFromTo = FindViewById<TextView>(Resource.Id.txt_fromto);
                tpEndTime = FindViewById<TimePicker>(Resource.Id.timePicker_end_time);
                tpEndTime.SetIs24HourView(Java.Lang.Boolean.True);

                // Both pickers start at the current hour with minute 0. At 14:37, for example,
                // start and end both show 14:00.
                tpStartTime.Hour = System.DateTime.Now.Hour;
                tpStartTime.Minute = 0;
                tpEndTime.Hour = System.DateTime.Now.Hour;
                tpEndTime.Minute = 0;


                // 실행시 한번만
                radioGroup = FindViewById<RadioGroup>(Resource.Id.rgActionLimit);
                radAlways = FindViewById<RadioButton>(Resource.Id.radAlways);
                radTimeInterval = FindViewById<RadioButton>(Resource.Id.radTimeInterval);
                radSpecificTime = FindViewById<RadioButton>(Resource.Id.radSpecificTime);
                // The handler is attached before radAlways is checked further down, so that
                // default selection raises it.
                radioGroup.CheckedChange += RadioGroup_CheckedChange;

                toggleDayOfWeek = FindViewById<ToggleButton>(Resource.Id.toggleDayOfWeek);
                // Bound before the day toggles. Init later disables it in DELETE and INFO modes.
                toggleDayOfWeek.CheckedChange += ToggleDayOfWeek_CheckedChange;
                toggleSun = FindViewById<ToggleButton>(Resource.Id.toggleWeek_0);
                toggleMon = FindViewById<ToggleButton>(Resource.Id.toggleWeek_1);
                toggleTue = FindViewById<ToggleButton>(Resource.Id.toggleWeek_2);
                toggleWed = FindViewById<ToggleButton>(Resource.Id.toggleWeek_3);
                toggleThu = FindViewById<ToggleButton>(Resource.Id.toggleWeek_4);
                toggleFri = FindViewById<ToggleButton>(Resource.Id.toggleWeek_5);
                toggleSat = FindViewById<ToggleButton>(Resource.Id.toggleWeek_6);
                layDayOfWeek = FindViewById<LinearLayout>(Resource.Id.lay_dayofweek);
                layWhenTime = FindViewById<LinearLayout>(Resource.Id.lay_whentime);

                edtCycleMinute = FindViewById<EditText>(Resource.Id.edt_cycle_minute);
                txtCycleMinute = FindViewById<TextView>(Resource.Id.txt_cycle_minute);
                txtCycleComment = FindViewById<TextView>(Resource.Id.txt_cycle_comment);
                // Typing in the minutes box raises this handler. Setting the text in code, as
                // CboCycleMinute_ItemSelected does, raises it too.
                edtCycleMinute.TextChanged += EdtCycleMinute_TextChanged;
                cboCycleMinute = FindViewById<Spinner>(Resource.Id.cbo_cycle_minute);
                cboCycleMinute.ItemSelected += CboCycleMinute_ItemSelected;
                layCycleMinute = FindViewById<LinearLayout>(Resource.Id.lay_cycle_minute);

                layConditionDetail = FindViewById<LinearLayout>(Resource.Id.layConditionDetail);

                // 실행박스
                layAction = FindViewById<LinearLayout>(Resource.Id.lay_action);
                layUnitAction = FindViewById<LinearLayout>(Resource.Id.lay_unit_action);
                layUnitActionDetail = FindViewById<LinearLayout>(Resource.Id.lay_unit_action_detail);
                layUnitActionDetail2 = FindViewById<LinearLayout>(Resource.Id.lay_unit_action_detail_2);
                layUnitActionDetail3 = FindViewById<LinearLayout>(Resource.Id.lay_unit_action_detail_3);
                layAlarm = FindViewById<LinearLayout>(Resource.Id.lay_alarm);
                layAlarmTarget = FindViewById<LinearLayout>(Resource.Id.lay_alarm_target);
                layAlarmTarget2 = FindViewById<LinearLayout>(Resource.Id.lay_alarm_target2);
                txtAlarmTarget2Comment = FindViewById<TextView>(Resource.Id.txt_alarm_target_comment);
                toggleDeveloper = FindViewById<ToggleButton>(Resource.Id.toggleIOT);
                toggleDelegage = FindViewById<ToggleButton>(Resource.Id.toggleDelegage);
                toggleManager = FindViewById<ToggleButton>(Resource.Id.toggleManager);
                toggleUser = FindViewById<ToggleButton>(Resource.Id.toggleUser);
                // All four recipient toggles call the same rebuild.
                toggleDeveloper.CheckedChange += ToggleDeveloper_CheckedChange;
                toggleDelegage.CheckedChange += ToggleDelegage_CheckedChange;
                toggleManager.CheckedChange += ToggleManager_CheckedChange;
                toggleUser.CheckedChange += ToggleUser_CheckedChange;
                layAlarmGroup = FindViewById<LinearLayout>(Resource.Id.lay_alarm_group);
                layAlarmGroupCCTV = FindViewById<LinearLayout>(Resource.Id.lay_alarm_group_cctv);
                layManager = FindViewById<LinearLayout>(Resource.Id.lay_manager);
                laySetup = FindViewById<LinearLayout>(Resource.Id.lay_setup);
                cboUnitConditionDivision = FindViewById<Spinner>(Resource.Id.cbo_unit_divison_condition);
                // The division chosen here decides whether the cycle comment counts from the start
                // time or from the first time the condition is met.
                cboUnitConditionDivision.ItemSelected += CboUnitConditionDivision_ItemSelected;
                cboUnitCondition = FindViewById<Spinner>(Resource.Id.cbo_unit_condition);
                cboUnitCondition.ItemSelected += CboUnitCondition_ItemSelected;
                cboUnitConditionHow = FindViewById<Spinner>(Resource.Id.cbo_unit_condition_how);
                cboUnitConditionHow.ItemSelected += CboUnitConditionHow_ItemSelected;
                edtUnitConditionHow = FindViewById<EditText>(Resource.Id.edt_unit_condition_how);
                edtUnitConditionHow.TextChanged += EdtUnitConditionHow_TextChanged;
                txtUnitConditionHowUnit = FindViewById<TextView>(Resource.Id.txt_unit_condition_how_unit);
                cboInequalitySign = FindViewById<Spinner>(Resource.Id.cbo_inequality_sign);
                cboInequalitySign.ItemSelected += CboInequalitySign_ItemSelected;
                txtInequalitySign = FindViewById<TextView>(Resource.Id.txt_inequality_sign);

                edtKeepSecond = FindViewById<EditText>(Resource.Id.edt_keep_second);
                edtKeepSecond.TextChanged += EdtKeepSecond_TextChanged;
                txtKeepSecond = FindViewById<TextView>(Resource.Id.txt_keep_second);

                // 제어기기 (무엇(사물)을 언제(시간) 어떻게 할지를 표기)
                cboUnitAction = FindViewById<Spinner>(Resource.Id.cbo_unit_action);
                cboUnitAction.ItemSelected += CboUnitAction_ItemSelected;
                cboUnitActionHow = FindViewById<Spinner>(Resource.Id.cbo_unit_action_how);
                txtUnitActionHow = FindViewById<TextView>(Resource.Id.txt_unit_action_how);
                txtUnitActionHow2 = FindViewById<TextView>(Resource.Id.txt_unit_action_how_2);
                txtUnitActionHowComment = FindViewById<TextView>(Resource.Id.txt_unit_action_how_comment);
                cboUnitActionHow.ItemSelected += CboUnitActionHow_ItemSelected;

                edtUnitActionHowKeep = FindViewById<EditText>(Resource.Id.edt_unit_action_how_keep);
                edtUnitActionHowKeep.TextChanged += EdtUnitActionHowKeep_TextChanged;
                edtUnitActionHowKeep2 = FindViewById<EditText>(Resource.Id.edt_unit_action_how_keep_2);
                edtUnitActionHowKeep2.TextChanged += EdtUnitActionHowKeep2_TextChanged;

                // 경험예(IoT) 또는 스마트폰 알림
                cboAlarmGroup = FindViewById<Spinner>(Resource.Id.cbo_alarm_group);
                cboAlarmGroup.ItemSelected += CboAlarmGroup_ItemSelected;
                cboAlarmGroupCCTV = FindViewById<Spinner>(Resource.Id.cbo_alarm_group_cctv);

                // 경고발령
                swAlarmUse = FindViewById<Switch>(Resource.Id.sw_alarm_use);
                swAlarmUse.CheckedChange += SwAlarmUse_CheckedChange;

                swManagerUse = FindViewById<Switch>(Resource.Id.sw_manager);
                swManagerUse.CheckedChange += SwManagerUse_CheckedChange;
                swSetupUse = FindViewById<Switch>(Resource.Id.sw_setup);
                swSetupUse.CheckedChange += SwSetupUse_CheckedChange;

                // 사이렌 기기 제어
                laySiren = FindViewById<LinearLayout>(Resource.Id.lay_siren);
                swSirenUse = FindViewById<Switch>(Resource.Id.sw_siren_use);

                txtActionLimit = FindViewById<TextView>(Resource.Id.txt_action_limit);

                // 스마트 폰 알림에서 넘어온거
                if (mModeClassify == Const.eModeClassify.ALARM.ToString())
                {
                    // In ALARM classification, Init hides the action, unit-action and alarm
                    // sections and shows the recipient targets and both group spinners.
                    layAction.Visibility = ViewStates.Gone;
                    layUnitAction.Visibility = ViewStates.Gone;
                    layAlarm.Visibility = ViewStates.Gone;
                    layAlarmTarget.Visibility = ViewStates.Visible;

                    // 개발자일때만
                    if (BeanFactory.User.Developer == true)
                    {
                        // The developer toggle is visible only to developer users, and hidden for
                        // everyone else.
                        toggleDeveloper.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        toggleDeveloper.Visibility = ViewStates.Gone;
                    }

                    layUnitActionDetail.Visibility = ViewStates.Gone;
                    layUnitActionDetail2.Visibility = ViewStates.Gone;
                    layUnitActionDetail3.Visibility = ViewStates.Gone;
                    layAlarmGroup.Visibility = ViewStates.Visible;
                    layAlarmGroupCCTV.Visibility = ViewStates.Visible;
                }

                // The empty MAC test is checked first. A call with mode UPDATE but an empty MAC
                // therefore gets the "add" title and leaves the gateway spinner enabled.
                if ((mMode == Const.eMode.ADD.ToString()) || (mMacAddress == string.Empty))
                {
                    TxtTitle.Text = string.Format("{0} 설정 - 추가", mModeClassifyName);
                }
                else if (mMode == Const.eMode.UPDATE.ToString())
                {
                    TxtTitle.Text = string.Format("{0} 설정 - 변경", mModeClassifyName);
                    // An existing rule stays bound to its gateway, so the spinner is locked while
                    // the rest stays editable.
                    cboGateway.Enabled = false;
                }
                else if (mMode == Const.eMode.COPY.ToString())
                {
                    // COPY shows the same title as ADD and leaves every control enabled.
                    TxtTitle.Text = string.Format("{0} 설정 - 추가", mModeClassifyName);
                }
                else if ((mMode == Const.eMode.DELETE.ToString()) || (mMode == Const.eMode.INFO.ToString()))
                {
                    // DELETE and INFO differ only in title. Both disable every input below, so the
                    // form becomes read-only.
                    if (mMode == Const.eMode.DELETE.ToString()) TxtTitle.Text = string.Format("{0} 설정 - 제거", mModeClassifyName);
                    else TxtTitle.Text = string.Format("{0} 정보", mModeClassifyName);
                    cboGateway.Enabled = false;

                    tpStartTime.Enabled = false;
                    tpEndTime.Enabled = false;

                    radAlways.Enabled = false;
                    radTimeInterval.Enabled = false;
                    radSpecificTime.Enabled = false;

                    toggleDayOfWeek.Enabled = false;
                    radioGroup.Enabled = false;

                    edtCycleMinute.Enabled = false;

                    swAlarmUse.Enabled = false;
                    swSirenUse.Enabled = false;

                    cboUnitConditionDivision.Enabled = false;
                    cboUnitCondition.Enabled = false;
                    cboUnitConditionHow.Enabled = false;
                    edtUnitConditionHow.Enabled = false;
                    cboInequalitySign.Enabled = false;
                    edtKeepSecond.Enabled = false;
                    cboUnitAction.Enabled = false;
                    cboUnitActionHow.Enabled = false;
                    edtUnitActionHowKeep.Enabled = false;
                    edtUnitActionHowKeep2.Enabled = false;
                }

                // Setup right: enables and shows the setup switch, otherwise disables and hides
                // it.
                if (BeanFactory.User.Setup == true)
                {
                    swSetupUse.Enabled = true;
                    laySetup.Visibility = ViewStates.Visible;
                }
                else
                {
                    swSetupUse.Enabled = false;
                    laySetup.Visibility = ViewStates.Gone;
                }

                // Manager right: same pattern for the manager switch.
                if (BeanFactory.User.UserAuth.Manager == true)
                {
                    swManagerUse.Enabled = true;
                    layManager.Visibility = ViewStates.Visible;
                }
                else
                {
                    swManagerUse.Enabled = false;
                    layManager.Visibility = ViewStates.Gone;
                }

                // Both time-related sections start hidden, whatever the mode.
                layDayOfWeek.Visibility = ViewStates.Gone;
                layWhenTime.Visibility = ViewStates.Gone;

                // All seven days start checked. getEventSetting runs afterwards and can change
                // them.
                toggleSun.Checked = true;
                toggleMon.Checked = true;
                toggleTue.Checked = true;
                toggleWed.Checked = true;
                toggleThu.Checked = true;
                toggleFri.Checked = true;
                toggleSat.Checked = true;

                radAlways.Checked = true;

                // Index 0 is preselected. The three items read "state", "at most" and "at least".
                FuncControl.SpinnerNodeCodeText(ref cboInequalitySign, this, 0, new string[] { "상태", "이하", "이상" });
                // The items are "always" and "minutes". CboCycleMinute_ItemSelected treats key "0"
                // as always and key "1" as minutes.
                FuncControl.SpinnerNodeCodeText(ref cboCycleMinute, this, 0, new string[] { "상시", "분" });

                // Data Node
                List<NodeGateway> listGateway = DMLGateway.GetList("", "");
                // Only gateways with firmware type NONE, GW_485_AI, LORA_GW or GW_PC can carry
                // these rules. Any other type is dropped.
                listGateway = listGateway.FindAll(n => (n.eFirmwareVersionType == Const.eFirmwareType.NONE) || (n.eFirmwareVersionType == Const.eFirmwareType.GW_485_AI) || (n.eFirmwareVersionType == Const.eFirmwareType.LORA_GW) || (n.eFirmwareVersionType == Const.eFirmwareType.GW_PC)).ToList();
                if (listGateway.Count > 0)
                {
                    // The spinner is filled with the gateways that remain, and mMacAddress is
                    // passed in with them.
                    FuncControl.SpinnerGatewayList(ref cboGateway, this, listGateway, false, mMacAddress);
                }
                else
                {
                    // Showing the dialog does not block. Init keeps running through the rest of
                    // its setup, and the screen closes only when the user confirms.
                    AlertDialog.Builder builder = new AlertDialog.Builder(this);
                    builder.SetMessage("등록 할 수 있는 보드가 존재하지 않습니다.");
                    builder.SetPositiveButton("확인", (senderAlert, args) =>
                    {
                        Finish();
                    });
                    builder.Create();
                    builder.Show();
                }

                // The alarm group spinner is filled only when both the group list and the current
                // group are non-null. Otherwise it stays empty.
                if ((BeanFactory.Current.listGroup != null) && (BeanFactory.Current.nodeGroup != null))
                {
                    FuncControl.Spinner<NodeGroup>.ListValue(BeanFactory.Current.listGroup, ref cboAlarmGroup, this, Const.eAlignH.Left);
                }

                // 수정일때 이벤트 설정서버에서 설정 얻기.
                if (getEventSetting() == false)
                {
                    // If no stored setting is applied, radAlways is checked again so the radio
                    // group keeps a selection.
                    radAlways.Checked = true;
                }
            }
            catch (System.Exception e)
            {
                // Any exception from binding onward is logged, and the screen is left as far as
                // setup got.
                FuncLog.LogWrite(e);
            }
        }

        //---------------------------------------------------------------------------------------
        private void ToggleDeveloper_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // All four recipient handlers just rebuild the same sentence, so the text always
            // reflects every toggle at once.
            AlarmTargerComment();
        }

        //---------------------------------------------------------------------------------------
        private void ToggleUser_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            AlarmTargerComment();
        }

        //---------------------------------------------------------------------------------------
        private void ToggleManager_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            AlarmTargerComment();
        }

        //---------------------------------------------------------------------------------------
        private void ToggleDelegage_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            AlarmTargerComment();
        }

        //---------------------------------------------------------------------------------------
        private void AlarmTargerComment()
        {
            try
            {
                bool bDeveloper = toggleDeveloper.Checked;
                bool bDelegate = toggleDelegage.Checked;
                bool bManager = toggleManager.Checked;
                bool bUser = toggleUser.Checked;

                // With administrator, operator and user all off, the sentence says that only the
                // last registering user is notified.
                if ((bDelegate == false) && (bManager == false) && (bUser == false))
                {
                    txtAlarmTarget2Comment.Text = string.Format("최종 등록한 사용자만 알림을 받습니다.");
                }
                else
                {
                    // Names are added in a fixed order, administrator then operator then user, no
                    // matter which toggle was clicked last. For example, operator and user on with
                    // administrator off gives "운영자, 사용자가 알림을 받습니다.".
                    string strTarget = string.Empty;
                    if (bDelegate == true)
                    {
                        strTarget = "관리자";
                    }
                    if (bManager == true)
                    {
                        if (strTarget != string.Empty) strTarget += ", 운영자";
                        else strTarget = "운영자";
                    }
                    if (bUser == true)
                    {
                        if (strTarget != string.Empty) strTarget += ", 사용자";
                        else strTarget = "사용자";
                    }
                    // The joined names are placed before the Korean phrase "receive
                    // notifications".
                    txtAlarmTarget2Comment.Text = string.Format("{0}가 알림을 받습니다. ", strTarget);
                }
            }
            catch (System.Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        //---------------------------------------------------------------------------------------
        private void TpStartTime_TimeChanged(object sender, TimePicker.TimeChangedEventArgs e)
        {
            // The comment is refreshed only while "minutes" (key "1") is selected and the division
            // is Always. The other divisions count from the first match, where the start time
            // plays no part in the comparison.
            try
            {
                // Reads the spinner each time instead of trusting the field. If the spinner or the
                // division spinner has no selection, the cast or the Key read throws, and the
                // catch below logs it.
                mNodeCycleMinute = (NodeCode)cboCycleMinute.SelectedItem;
                if (mNodeCycleMinute.Key == "1" && ((NodeCode)cboUnitConditionDivision.SelectedItem).Key == Const.eUnitDivision.Always.ToString())
                {
                    // {0:00} pads to two digits. Start 9:05 with "30" in the box gives "09:05 부터
                    // 30분 마다 비교합니다.", meaning every 30 minutes from 09:05.
                    txtCycleComment.Text = string.Format("{0:00}:{1:00} 부터 {2}분 마다 비교합니다.", tpStartTime.Hour, tpStartTime.Minute, edtCycleMinute.Text);
                }
            }
            catch (System.Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        //---------------------------------------------------------------------------------------
        private void CboCycleMinute_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                // The item comes from the spinner that raised the event, not from the field, so it
                // is always the new selection.
                mNodeCycleMinute = (NodeCode)((sender as Spinner).SelectedItem);
                // Both views are hidden first. Only the minutes case shows the entry box again,
                // and txtCycleMinute stays hidden in every case.
                edtCycleMinute.Visibility = ViewStates.Gone;
                txtCycleMinute.Visibility = ViewStates.Gone;
                // A key other than "0" or "1" leaves the comment unchanged and both views hidden.
                switch (mNodeCycleMinute.Key)
                {
                    case "0":/* "상시" */
                        txtCycleComment.Text = "조건이 변경 될때마다 비교합니다.";
                        break;
                    case "1": /* "분" */
                        // An empty or zero interval becomes 30 minutes, so the comment never reads
                        // "every 0 minutes". The assignment also raises the minutes TextChanged
                        // handler.
                        if ((edtCycleMinute.Text == "0") || (edtCycleMinute.Text == ""))
                        {
                            edtCycleMinute.Text = "30";
                        }
                        // The division decides the anchor. Always counts from the start-time
                        // picker, and any other division counts from the first time the condition
                        // is met.
                        NodeCode nodeCode = (NodeCode)cboUnitConditionDivision.SelectedItem;
                        if (nodeCode.Key == Const.eUnitDivision.Always.ToString())/* "모든"/ */
                        {
                            txtCycleComment.Text = string.Format("{0:00}:{1:00} 부터 {2}분 마다 비교합니다.", tpStartTime.Hour, tpStartTime.Minute, edtCycleMinute.Text);
                        }
                        else
                        {
                            // Example with "15" in the box: "최초 조건 충족 시간 부터 15분 마다 비교합니다.",
                            // meaning every 15 minutes from the first time the condition is met.
                            txtCycleComment.Text = string.Format("최초 조건 충족 시간 부터 {0}분 마다 비교합니다.", edtCycleMinute.Text);
                        }
                        // The minutes box is shown only in this case, after its text has been
                        // defaulted.
                        edtCycleMinute.Visibility = ViewStates.Visible;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        //---------------------------------------------------------------------------------------
        private void SwSetupUse_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // The checked state is read into a local.
            try
            {
                bool bUse = e.IsChecked;
            }
            catch (System.Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }
    }
}
