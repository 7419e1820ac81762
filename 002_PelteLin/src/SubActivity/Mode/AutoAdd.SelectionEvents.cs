/*
 * Event handlers for the AutoAdd activity's form, reacting to the action-unit spinner, the
 * time-mode radio group and the condition-division spinner by showing or hiding detail views and
 * refilling dependent spinners. When the shared field mNodeEventSetting is non-null, the two
 * spinner handlers also pick out the items that match that stored setting, so an existing entry is
 * shown as it was saved. When it is null, only defaults are applied. Each handler wraps its work
 * in a try block and hands any exception to FuncLog.LogWrite instead of letting it escape.
 */
using Android.OS;
using Android.Util;
using Android.Widget;
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using System;
using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;
using System.Timers;
using PelteLin.Models;
using Xamarin.Essentials;
using PelteLin.Simple;
using PelteLin.Common;
using System.Linq;
using Android.Content;
using static System.Net.Mime.MediaTypeNames;
using Android.App;
using AndroidX.AppCompat.App;

namespace PelteLin.SubActivity.Mode
{
    //AutoAdd
    public partial class AutoAdd : Activity, IOnLongClickListener, IOnClickListener
    {
        #region View Event
        /// <summary>
        /// Fires whenever the action-unit spinner changes. It refills cboUnitActionHow with the
        /// choices for the chosen unit, then, when editing a stored setting, moves that spinner to
        /// the stored choice.
        /// </summary>
        private void CboUnitAction_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                // The spinner's items are NodeAutoModeUnit objects, so the selection can be cast
                // and kept in mNodeUnitAction for the type switch below.
                mNodeUnitAction = (NodeAutoModeUnit)(((Spinner)sender).SelectedItem);
                // Every selection first resets the detail views to a base state: keep-value field
                // hidden, comment cleared, first detail layout shown, second and third hidden.
                // Without this, views that one unit type turned on would stay visible after
                // switching to another type.
                edtUnitActionHowKeep.Visibility = ViewStates.Gone;
                txtUnitActionHowComment.Text = "";
                layUnitActionDetail.Visibility = ViewStates.Visible;
                layUnitActionDetail2.Visibility = ViewStates.Gone;
                layUnitActionDetail3.Visibility = ViewStates.Gone;
                switch (mNodeUnitAction.eUnitType)
                {
                    // A unit of type NONE has no detail to choose. The first detail layout is
                    // hidden and the how-spinner gets a single fixed text entry.
                    case Const.eUnitType.NONE:
                        layUnitActionDetail.Visibility = ViewStates.Gone;
                        FuncControl.SpinnerNodeCodeText(ref cboUnitActionHow, this, 0, new string[] { "조건 없음" });
                        break;
                    case Const.eUnitType.RELAY:
                        // Relay and the bus-based unit types take their choices from the unit's
                        // own lstState list, so the options come from the unit data and not from
                        // fixed text.
                        FuncControl.SpinnerCode(mNodeUnitAction.lstState, ref cboUnitActionHow, this);
                        break;
                    case Const.eUnitType.IR:
                        FuncControl.SpinnerNodeCodeText(ref cboUnitActionHow, this, 0, new string[] { "동작" });
                        break;
                    case Const.eUnitType.IR_1CH:
                        FuncControl.SpinnerNodeCodeText(ref cboUnitActionHow, this, 0, new string[] { "동작" });
                        break;
                    // Motor-type units also show the second detail layout and put a fixed note
                    // into txtUnitActionHowComment.
                    case Const.eUnitType.MOTOR_CONTROL:
                    case Const.eUnitType.MOTOR_MTC485_DC:
                    case Const.eUnitType.MOTOR_MTC485_AC:
                    case Const.eUnitType.MT_5AC:
                    case Const.eUnitType.MT_5DC:
                    case Const.eUnitType.MT_FDC:
                    case Const.eUnitType.MT_8DC:
                        layUnitActionDetail2.Visibility = ViewStates.Visible;
                        FuncControl.SpinnerCode(mNodeUnitAction.lstState, ref cboUnitActionHow, this);
                        txtUnitActionHowComment.Text = "수동 조작 상태인 경우 동작하지 않음.";
                        break;
                    case Const.eUnitType.WANGJO_RELAY8:
                        FuncControl.SpinnerCode(mNodeUnitAction.lstState, ref cboUnitActionHow, this);
                        break;
                    case Const.eUnitType.UNIT485_1:
                    case Const.eUnitType.UNIT485_2:
                    case Const.eUnitType.UNIT485_3:
                    case Const.eUnitType.RM_5C2:
                    case Const.eUnitType.LSLV_G100:
                        FuncControl.SpinnerCode(mNodeUnitAction.lstState, ref cboUnitActionHow, this);
                        break;
                    case Const.eUnitType.V_485:
                    case Const.eUnitType.V_485_SAVE:
                    case Const.eUnitType.V_485_LEN2:
                    case Const.eUnitType.V_485_2:
                    case Const.eUnitType.V_485_SAVE_2:
                        FuncControl.SpinnerCode(mNodeUnitAction.lstState, ref cboUnitActionHow, this);
                        break;
                }
                // The spinner was just refilled, so matching against the stored setting has to run
                // after the switch, never before it.
                if (mNodeEventSetting != null)
                {
                    // The loop does not stop at a match. If several items match, the last one
                    // stays selected.
                    for (int i = 0; i < cboUnitActionHow.Adapter.Count; i++)
                    {
                        NodeCode nodeCode = (NodeCode)cboUnitActionHow.Adapter.GetItem(i);
                        switch (mNodeEventSetting.eActionType)
                        {
                            // For Unit485 actions the matching field depends on the unit type.
                            // UNIT485_1-3, LSLV_G100 and RM_5C2 match on Key and also restore both
                            // keep fields. Note the crossed order: actionRegValue2 goes into the
                            // first field and actionRegValue1 into the second. WANGJO_RELAY8
                            // compares the numeric code value with actionRegValue2Byte. Motor
                            // types match on Key and restore only the first keep field. Any other
                            // unit compares the code value with actionRegValue1.
                            case Const.eScheduleActionType.Unit485:
                                switch (mNodeUnitAction.eUnitType)
                                {
                                    case Const.eUnitType.UNIT485_1:
                                    case Const.eUnitType.UNIT485_2:
                                    case Const.eUnitType.UNIT485_3:
                                    case Const.eUnitType.LSLV_G100:
                                    case Const.eUnitType.RM_5C2:
                                        if (nodeCode.Key == mNodeEventSetting.actionKey)
                                        {
                                            cboUnitActionHow.SetSelection(i);
                                            edtUnitActionHowKeep.Text = mNodeEventSetting.actionRegValue2.ToString();
                                            edtUnitActionHowKeep2.Text = mNodeEventSetting.actionRegValue1.ToString();
                                        }
                                        break;
                                    case Const.eUnitType.WANGJO_RELAY8:
                                        if (ExternalMethod.ToInt(nodeCode.codeValue) == mNodeEventSetting.actionRegValue2Byte)
                                        {
                                            cboUnitActionHow.SetSelection(i);
                                        }
                                        break;
                                    case Const.eUnitType.MOTOR_CONTROL:
                                    case Const.eUnitType.MOTOR_MTC485_DC:
                                    case Const.eUnitType.MOTOR_MTC485_AC:
                                    case Const.eUnitType.MT_5AC:
                                    case Const.eUnitType.MT_5DC:
                                    case Const.eUnitType.MT_FDC:
                                    case Const.eUnitType.MT_8DC:
                                        if (nodeCode.Key == mNodeEventSetting.actionKey)
                                        {
                                            cboUnitActionHow.SetSelection(i);
                                            edtUnitActionHowKeep.Text = mNodeEventSetting.actionRegValue2.ToString();
                                        }
                                        break;
                                    default:
                                        if (ExternalMethod.ToInt(nodeCode.codeValue) == mNodeEventSetting.actionRegValue1)
                                        {
                                            cboUnitActionHow.SetSelection(i);
                                        }
                                        break;
                                }
                                break;
                            case Const.eScheduleActionType.Virtual485:
                                // Virtual485 settings are matched on actionRegValue2Byte against
                                // each item's numeric code value, and only when that byte is above
                                // zero. A zero byte leaves the selection unchanged. The inner scan
                                // stops at the first equal item.
                                if (mNodeEventSetting.actionRegValue2Byte > 0)
                                {
                                    for (int j = 0; j < cboUnitActionHow.Adapter.Count; j++)
                                    {
                                        NodeCode innerCode = (NodeCode)cboUnitActionHow.Adapter.GetItem(j);
                                        int codeValue = ExternalMethod.ToInt(innerCode.codeValue);
                                        if (codeValue == mNodeEventSetting.actionRegValue2Byte)
                                        {
                                            cboUnitActionHow.SetSelection(j);
                                            break;
                                        }
                                    }
                                }
                                break;
                            default:
                                // Action types other than Unit485 and Virtual485 compare the
                                // numeric code value with actionValue.
                                if (ExternalMethod.ToInt(nodeCode.codeValue) == mNodeEventSetting.actionValue)
                                {
                                    cboUnitActionHow.SetSelection(i);
                                }
                                break;
                        }
                    }

                    // This runs after the loop and for any unit type. A positive actionRegValue2
                    // overwrites the first keep field. A zero or negative value leaves whatever
                    // the loop wrote.
                    if (mNodeEventSetting.actionRegValue2 > 0)
                    {
                        edtUnitActionHowKeep.Text = mNodeEventSetting.actionRegValue2.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// Switches the time fields between three modes. It first hides the end picker and the
        /// from/to label and shows the cycle layout, then each checked mode turns on what it needs.
        /// If no button is checked, only that reset applies.
        /// </summary>
        private void RadioGroup_CheckedChange(object sender, RadioGroup.CheckedChangeEventArgs e)
        {
            try
            {
                tpEndTime.Visibility = ViewStates.Gone;
                txtFromTo.Visibility = ViewStates.Gone;
                layCycleMinute.Visibility = ViewStates.Visible;
                if (radAlways.Checked == true)
                {
                    // In the always mode the end time is set equal to the start time, so both
                    // pickers hold the same moment.
                    tpEndTime.Hour = tpStartTime.Hour;
                    tpEndTime.Minute = tpStartTime.Minute;
                    txtControlTarget.Text = "하루 중 언제나";
                    txtFromTo.Visibility = ViewStates.Visible;
                    txtFromTo.Text = "부터";
                }
                else if (radTimeInterval.Checked == true)
                {
                    // Only the hours are compared. For example, 08:10 start and 08:50 end becomes
                    // 08:10 to 09:50, while 08:00 to 09:00 is left alone. A 23 o'clock start ends
                    // at 00.
                    if (tpStartTime.Hour == tpEndTime.Hour)
                    {
                        tpEndTime.Hour = (tpStartTime.Hour + 1) % 24;
                    }
                    tpEndTime.Visibility = ViewStates.Visible;
                    txtFromTo.Visibility = ViewStates.Visible;
                    txtControlTarget.Text = "정해진 시간 구간에";
                    layCycleMinute.Visibility = ViewStates.Visible;
                    txtFromTo.Text = "~";
                }
                else if (radSpecificTime.Checked == true)
                {
                    // The specific-time mode runs once at the set time, so the cycle spinner is
                    // set back to its first entry and its layout is hidden.
                    txtControlTarget.Text = "정해진 시간에만";
                    cboCycleMinute.SetSelection(0);
                    layCycleMinute.Visibility = ViewStates.Gone;
                    txtFromTo.Visibility = ViewStates.Gone;
                    txtFromTo.Text = "";
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }
        /// <summary>
        /// Fires when the condition-division spinner changes. It narrows mListNodeUnitCondition to
        /// the units belonging to that division, loads them into cboUnitCondition and, when
        /// editing, selects the stored condition unit.
        /// </summary>
        private void CboUnitConditionDivision_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                NodeCode division = (NodeCode)((Spinner)sender).SelectedItem;
                List<NodeAutoModeUnit> listNodeUnitCondition = new List<NodeAutoModeUnit>();
                // When the cycle option's Key is "1", the comment shows the minutes text typed in
                // edtCycleMinute, for example "10" gives a comparison every 10 minutes. The Always
                // branch below replaces this text with one that includes the start time.
                if(mNodeCycleMinute.Key == "1")
                {
                    txtCycleComment.Text = string.Format("최초 조건 충족 시간 부터 {0}분 마다 비교합니다.", edtCycleMinute.Text);
                }
                if (division.Key == Const.eUnitDivision.Sensor.ToString())
                {
                    // Sensor units are found through the code table: entries of type UNIT_TYPE
                    // whose codeValue2 is "SENSOR". A condition unit is kept if its unitType
                    // contains any of those code values.
                    List<NodeCode> listNodeCode = BeanFactory.Info.listCode.Where(i => i.codeType == Const.eCodeType.UNIT_TYPE.ToString() && i.codeValue2 == "SENSOR").ToList();
                    listNodeUnitCondition = mListNodeUnitCondition.Where((n) =>
                                             listNodeCode.Where(s =>
                                              n.unitType.Contains(s.codeValue)).Count() != 0).ToList();
                    cboUnitCondition.Visibility = ViewStates.Visible;
                }
                else if (division.Key == Const.eUnitDivision.Action.ToString())
                {
                    // Same filter as the sensor branch, but using the code entries of the ACTION
                    // unit-type group.
                    List<NodeCode> listNodeCode = BeanFactory.Info.listCode.Where(i => i.codeType == Const.eCodeType.UNIT_TYPE.ToString() && i.codeValue2 == Const.eUnitTypeGroup.ACTION.ToString()).ToList();
                    listNodeUnitCondition = mListNodeUnitCondition.Where((n) =>
                                             listNodeCode.Where(s =>
                                              n.unitType.Contains(s.codeValue)).Count() != 0).ToList();
                    cboUnitCondition.Visibility = ViewStates.Visible;
                }
                else if (division.Key == Const.eUnitDivision.Always.ToString())
                {
                    // The always division keeps only units of type NONE. Unlike the other two
                    // branches, it does not change the spinner's visibility.
                    listNodeUnitCondition = mListNodeUnitCondition.Where(n => n.eUnitType == Const.eUnitType.NONE).ToList();
                    if(mNodeCycleMinute.Key == "1")
                    {
                        // The {0:00} format pads to two digits, so a start of 7:05 with "15"
                        // minutes gives "07:05" followed by the 15-minute interval.
                        txtCycleComment.Text = string.Format("{0:00}:{1:00} 부터 {2}분 마다 비교합니다.", tpStartTime.Hour, tpStartTime.Minute, edtCycleMinute.Text);
                    }
                }

                // The spinner is refilled even when the list is empty, for example when the
                // division key matches none of the three branches.
                FuncControl.Spinner<NodeAutoModeUnit>.ListValue(listNodeUnitCondition, ref cboUnitCondition, this, 0);

                if (mNodeEventSetting != null)
                {
                    for (int i = 0; i < cboUnitCondition.Adapter.Count; i++)
                    {
                        NodeAutoModeUnit conditionItem = (NodeAutoModeUnit)cboUnitCondition.Adapter.GetItem(i);
                        // An item matching condition type, unit number and register address is the
                        // best match and ends the search.
                        if (conditionItem.eConditionType == mNodeEventSetting.eConditionType && conditionItem.unitNum == mNodeEventSetting.orderNum && conditionItem.actionRegAddr2Byte == mNodeEventSetting.orderRegAddr2Byte)
                        {
                            cboUnitCondition.SetSelection(i);
                            break;
                        }
                        else if (conditionItem.eConditionType == mNodeEventSetting.eConditionType && conditionItem.unitNum == mNodeEventSetting.orderNum)
                        {
                            cboUnitCondition.SetSelection(i);
                        }
                    }
                }
                else if (cboUnitCondition.Adapter.Count > 0)
                {
                    // With no stored setting, a non-empty list starts on its first unit.
                    cboUnitCondition.SetSelection(0);
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }
        #endregion
    }
}
