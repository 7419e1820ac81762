/*
 * Event handlers for the automatic-rule screen keep its form inputs consistent: numeric fields are
 * checked against ranges and, when out of range, cleared with a toast, and two of them write their
 * value into mNodeUnitAction. Choosing an alarm group loads that group's CCTV list into a second
 * spinner and reselects the CCTV of an existing mNodeEventSetting. The cycle-minute and
 * keep-second handlers share the same firmware test on mNodeGateway and work together: a cycle
 * change resets the keep-second hint and, on older or absent gateways, clears its text, which the
 * keep-second handler then ignores because it is empty. Switches show or hide the alarm, siren and
 * schedule layouts, and turning alarms on may ask the user to exempt the app from battery
 * optimization. Every handler logs exceptions through FuncLog.LogWrite instead of letting them
 * escape.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using PelteLin.Common;
using PelteLin.Models;
using PelteLin.REST;
using PelteLin.Simple;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PelteLin.SubActivity.Mode
{
    public partial class AutoAdd : Activity, IOnLongClickListener, IOnClickListener
    {
        /// <summary>
        /// Keeps mNodeUnitAction.io_toggle_time in step with the field. While the field is visible,
        /// empty text stores 0, text from 1 to 250 is stored as its integer, and anything else
        /// shows a toast and clears the field; typing 300, for example, empties the box. While the
        /// field is hidden, its text is stored as an integer with no range check.
        /// </summary>
        private void EdtUnitActionHowKeep_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (edtUnitActionHowKeep.Visibility == Android.Views.ViewStates.Visible)
                {
                    if (edtUnitActionHowKeep.Text == string.Empty)
                    {
                        mNodeUnitAction.io_toggle_time = 0;
                    }
                    else if (edtUnitActionHowKeep.Text.ToInt() < 1 || edtUnitActionHowKeep.Text.ToInt() > 250)
                    {
                        PelteLin.Common.FuncLog.ToastShort(this, "1 - 250 사이의 값만 입력 가능합니다.");
                        edtUnitActionHowKeep.Text = "";
                        // Clearing the text raises this handler again before this line runs, and
                        // that nested call stores 0. The 1 assigned here is the value that
                        // remains.
                        mNodeUnitAction.io_toggle_time = 1;
                    }
                    else
                    {
                        mNodeUnitAction.io_toggle_time = edtUnitActionHowKeep.Text.ToInt();
                    }
                }
                else
                {
                    mNodeUnitAction.io_toggle_time = edtUnitActionHowKeep.Text.ToInt();
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// Applies the same rules as the io_toggle_time handler to edtUnitActionHowKeep2 and
        /// mNodeUnitAction.unit_collection_value. Empty visible text stores 0, values from 1 to 250
        /// are stored, and other values clear the field; while the field is hidden, its text is
        /// stored unchecked.
        /// </summary>
        private void EdtUnitActionHowKeep2_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (edtUnitActionHowKeep2.Visibility == Android.Views.ViewStates.Visible)
                {
                    if (edtUnitActionHowKeep2.Text == string.Empty)
                    {
                        mNodeUnitAction.unit_collection_value = 0;
                    }
                    else if (edtUnitActionHowKeep2.Text.ToInt() < 1 || edtUnitActionHowKeep2.Text.ToInt() > 250)
                    {
                        PelteLin.Common.FuncLog.ToastShort(this, "1 - 250 사이의 값만 입력 가능합니다.");
                        edtUnitActionHowKeep2.Text = "";
                        // As in the io_toggle_time handler, clearing the text re-enters this
                        // handler and stores 0 before this line runs, so 1 is the value kept.
                        mNodeUnitAction.unit_collection_value = 1;
                    }
                    else
                    {
                        mNodeUnitAction.unit_collection_value = edtUnitActionHowKeep2.Text.ToInt();
                    }
                }
                else
                {
                    mNodeUnitAction.unit_collection_value = edtUnitActionHowKeep2.Text.ToInt();
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// The handler is async void, so the awaited fetch of the selected group's CCTV list can
        /// finish after other handlers have run; the try block still catches failures from the
        /// await. A null or empty list hides the CCTV row instead of filling the spinner.
        /// </summary>
        private async void CboAlarmGroup_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                NodeGroup nodeGroup = (NodeGroup)((Spinner)sender).SelectedItem;

                List<NodeCCTV> listCCTV = await DMLGroup.GetListCCTVAsync(nodeGroup.groupID);

                if (listCCTV != null && listCCTV.Count > 0)
                {
                    layAlarmGroupCCTV.Visibility = Android.Views.ViewStates.Visible;

                    //기존에 이벤트를 입력했는지 판단
                    FuncControl.Spinner<NodeCCTV>.ListValue(listCCTV, ref cboAlarmGroupCCTV, this);

                    // When an existing setting is loaded, the loop selects each entry whose
                    // cctvCRTime equals mNodeEventSetting.cctvID. It does not stop at the first
                    // match, so the last matching index wins. With no match, the spinner keeps
                    // whatever selection ListValue left.
                    if(mNodeEventSetting != null)
                    {
                        for (int i = 0; i < listCCTV.Count; i++)
                        {
                            if (listCCTV[i].cctvCRTime == mNodeEventSetting.cctvID)
                            {
                                cboAlarmGroupCCTV.SetSelection(i);
                            }
                        }
                    }
                }
                else
                {
                    layAlarmGroupCCTV.Visibility = Android.Views.ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// Fills edtActionName with a generated description of the action unit. setEventSetting
        /// runs before the string builders, which read mNodeEventSetting. Only the action string
        /// reaches the field, and it stays empty when mNodeEventSetting or mNodeUnitAction is null.
        /// </summary>
        private void TxtActionName_Click(object sender, EventArgs e)
        {
            try
            {
                setEventSetting();

                string strConditionEvent = FuncStateString.EventUnitCondition(mNodeEventSetting, mNodeUnitCondition.nodeUnit);
                string strActionEvent = string.Empty;

                if (mNodeEventSetting != null && mNodeUnitAction != null)
                {
                    strActionEvent = FuncStateString.EventUnitAction(mNodeEventSetting, mNodeUnitAction.nodeUnit);
                }

                edtActionName.Text = string.Format("{0}", strActionEvent);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        private void SwManagerUse_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                if (e.IsChecked)
                {

                }
                else
                {

                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// Enforces only an upper bound on the keep-seconds field; no lower bound is checked.
        /// Gateways of type LORA_GW from 8.3, GW_485_AI from 7.49, GW_PC or NONE allow up to 32400,
        /// so 40000, for example, shows a toast and clears the field.
        /// </summary>
        private void EdtKeepSecond_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Empty text returns at once. This also makes the nested call a no-op when this
                // handler or the cycle handler clears the field.
                if (e.Text.ToString() == "")
                {
                    return;
                }

                //* 만약에 <= 3.6.2
                //* Busy 시간 (SEC. But NOT USE).
                //  - 만약에, 비교주기가 0 이면,
                //      - 적용대상, ENV 의 경우,
                //      - 30분 Available.
                //  - 만약에, 비교주기가 0 보다 크면,
                //      - 적용대상, ENV/USN/CNT,
                //      - 59초 Available.

                if (mNodeGateway != null &&
                (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW && mNodeGateway.firm_verF >= 8.3 ||
                mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_485_AI && mNodeGateway.firm_verF >= 7.49 ||
                mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC ||
                mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE))
                {
                    if (edtKeepSecond.Text.ToInt() > 32400)
                    {
                        PelteLin.Common.FuncLog.ToastShort(this, "0 - 32400 사이의 값만 입력 가능합니다.");
                        edtKeepSecond.Text = "";
                    }
                }
                else
                {
                    // On other firmware, or with no board, the ceiling depends on the comparison
                    // cycle: 59 seconds when the cycle is above 0, 32400 when it is 0.
                    if(edtCycleMinute.Text.ToInt() > 0)
                    {
                        // For example, with a cycle of 5 and a keep time of 60, the value exceeds
                        // 59 and the field is cleared.
                        if (edtKeepSecond.Text.ToInt() > 59)
                        {
                            PelteLin.Common.FuncLog.ToastShort(this, "0 - 59 사이의 값만 입력 가능합니다.");
                            edtKeepSecond.Text = "";
                        }
                    }
                    else
                    {
                        if (edtKeepSecond.Text.ToInt() > 32400)
                        {
                            PelteLin.Common.FuncLog.ToastShort(this, "0 - 32400 사이의 값만 입력 가능합니다.");
                            edtKeepSecond.Text = "";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        private void EdtUnitConditionHow_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string strTag = (string)edtUnitConditionHow.Tag;

                if (strTag != string.Empty)
                {
                    string[] arrTag = strTag.Split(',');
                    double dblMainFrom = arrTag[0].ToDouble();
                    double dblMainTo = arrTag[1].ToDouble();

                    if (edtUnitConditionHow.Text.ToDouble() < dblMainFrom)
                    {
                        PelteLin.Common.FuncLog.ToastShort(this, string.Format("{0} ~ {1} 사이의 값만 입력 가능합니다.", dblMainFrom, dblMainTo));
                        edtUnitConditionHow.Text = dblMainFrom.ToString();
                    }

                    if (edtUnitConditionHow.Text.ToDouble() > dblMainTo)
                    {
                        PelteLin.Common.FuncLog.ToastShort(this, string.Format("{0} ~ {1} 사이의 값만 입력 가능합니다.", dblMainFrom, dblMainTo));
                        edtUnitConditionHow.Text = dblMainTo.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// Accepts 0 to 360 minutes or exactly 10000; 400, for example, is rejected and cleared.
        /// The early return also skips the hint and comment updates below. Clearing re-enters this
        /// handler, which then returns on the empty text.
        /// </summary>
        private void EdtCycleMinute_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (e.Text.ToString() == "")
                {
                    return;
                }

                // 0 - 360, 
                // 10000 가능
                if (edtCycleMinute.Text.ToInt() != 10000 && edtCycleMinute.Text.ToInt() > 360)
                {
                    PelteLin.Common.FuncLog.ToastShort(this, "0 - 360 사이의 값만 입력 가능합니다.");
                    edtCycleMinute.Text = "";
                    return;
                }

                //* 만약에 <= 3.6.2
                //* Busy 시간 (SEC. But NOT USE).
                //  - 만약에, 비교주기가 0 이면,
                //      - 적용대상, ENV 의 경우,
                //      - 30분 Available.
                //  - 만약에, 비교주기가 0 보다 크면,
                //      - 적용대상, ENV/USN/CNT,
                //      - 59초 Available.

                if (mNodeGateway != null)
                {
                    // Newer LORA_GW or GW_485_AI firmware, GW_PC and NONE always get the 32400
                    // hint. In this case the current keep-second text is kept, because its ceiling
                    // does not depend on the cycle.
                    if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW && mNodeGateway.firm_verF >= 8.3 ||
                    mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_485_AI && mNodeGateway.firm_verF >= 7.49 ||
                    mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC ||
                    mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE)
                    {
                        edtKeepSecond.Hint = "0-\n32400";
                    }
                    else
                    {
                        if (edtCycleMinute.Text.ToInt() > 0)
                        {
                            edtKeepSecond.Hint = "0-59";
                        }
                        else
                        {
                            edtKeepSecond.Hint = "0-\n32400";
                        }

                        // The keep-second text is cleared because its ceiling may have changed:
                        // 120 was valid with a cycle of 0 but exceeds 59 once the cycle is
                        // positive. The clear re-enters EdtKeepSecond_TextChanged, which returns
                        // on the empty text.
                        edtKeepSecond.Text = "";
                    }
                }
                else
                {
                    //메인 조작기에서 체크
                    if (edtCycleMinute.Text.ToInt() > 0)
                    {
                        edtKeepSecond.Hint = "0-59";
                    }
                    else
                    {
                        edtKeepSecond.Hint = "0-\n32400";
                    }

                    // Applies the same hint choice and reset as the older-firmware branch when no
                    // gateway is known.
                    edtKeepSecond.Text = "";
                }

                // mNodeCycleMinute is refreshed from cboCycleMinute on each accepted cycle edit,
                // and the comment text is rewritten only when its Key is "1".
                mNodeCycleMinute = (NodeCode)cboCycleMinute.SelectedItem;

                if (mNodeCycleMinute.Key == "1")
                {
                    // The 00 formats pad the hour and minute, so a start time of 9:05 with 30 in
                    // the field gives 09:05 followed by 30.
                    txtCycleComment.Text = string.Format("{0:00}:{1:00} 부터 {2}분 마다 비교합니다.", tpStartTime.Hour, tpStartTime.Minute, edtCycleMinute.Text);
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// Turning alarms on changes the form only in ADD, UPDATE or COPY mode, compared against
        /// the enum names as strings. Turning alarms off, in any mode, unchecks and disables the
        /// siren switch and hides the four alarm layouts.
        /// </summary>
        private async void SwAlarmUse_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                if (e.IsChecked)
                {
                    if (mMode == Const.eMode.ADD.ToString() || mMode == Const.eMode.UPDATE.ToString() || mMode == Const.eMode.COPY.ToString())
                    {
                        swSirenUse.Enabled = true;
                        layAlarmGroup.Visibility = Android.Views.ViewStates.Visible;
                        layAlarmGroupCCTV.Visibility = Android.Views.ViewStates.Visible;
                        layAlarmTarget.Visibility = Android.Views.ViewStates.Visible;
                        layAlarmTarget2.Visibility = Android.Views.ViewStates.Visible;

                        // The developer toggle is shown only to a developer user.
                        if (BeanFactory.User.Developer)
                        {
                            toggleDeveloper.Visibility = Android.Views.ViewStates.Visible;
                        }
                        else
                        {
                            toggleDeveloper.Visibility = Android.Views.ViewStates.Gone;
                        }

                        //알림 보낼 떄 Doze 화면이 되면 발송이 되지 않음.
                        Intent intent = new Intent();
                        intent.SetAction(Android.Provider.Settings.ActionRequestIgnoreBatteryOptimizations);
                        intent.SetData(Android.Net.Uri.Parse("package:" + Xamarin.Essentials.AppInfo.PackageName));

                        PowerManager pm = (PowerManager)GetSystemService(Context.PowerService);

                        // The prompt appears only while the app is not yet exempt. Confirming
                        // opens the system exemption request built above, and cancelling stores N
                        // under the IgnoreBatteryOptimization preference key. The stored value is
                        // not read here, so the prompt returns each time the switch is turned on
                        // while the app is still not exempt.
                        if (!pm.IsIgnoringBatteryOptimizations(Xamarin.Essentials.AppInfo.PackageName))
                        {
                            string strMessage = "배터리 최적화가 되어 있으면 알람이 오지 않거나 늦게 발생됩니다. \n\n어플을 \"배터리 사용량 최적화\" 목록에서 \"제외\"해야 합니다. \n\n[확인] 버튼을 누른 후 시스템 알림 대화 상자가 뜨면 [허용] 을 선택해 주세요";
                            bool result = await FuncLog.AlertSelectAsync(this, "알림", strMessage, "확인", "취소");

                            if (result)
                            {
                                StartActivity(intent);
                            }
                            else
                            {
                                FuncSystem.setPreferences(this, Const.eSaveKey.IgnoreBatteryOptimization.ToString(), "N");
                            }
                        }
                    }
                }
                else
                {
                    swSirenUse.Checked = false;
                    swSirenUse.Enabled = false;
                    layAlarmGroup.Visibility = Android.Views.ViewStates.Gone;
                    layAlarmGroupCCTV.Visibility = Android.Views.ViewStates.Gone;
                    layAlarmTarget.Visibility = Android.Views.ViewStates.Gone;
                    layAlarmTarget2.Visibility = Android.Views.ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// The day-of-week and time rows are shown and hidden together, following the toggle.
        /// </summary>
        private void ToggleDayOfWeek_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                if (e.IsChecked)
                {
                    layDayOfWeek.Visibility = Android.Views.ViewStates.Visible;
                    layWhenTime.Visibility = Android.Views.ViewStates.Visible;
                }
                else
                {
                    layDayOfWeek.Visibility = Android.Views.ViewStates.Gone;
                    layWhenTime.Visibility = Android.Views.ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }
    }
}
