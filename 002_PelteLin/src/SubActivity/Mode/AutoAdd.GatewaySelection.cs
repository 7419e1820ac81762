/*
 * Handles a gateway picked in the spinner: it stores the gateway, shows a per-gateway registration
 * limit based on its firmware type, and starts an asynchronous refresh. The refresh checks the
 * server, reloads the gateway's units, rebuilds the condition, action and division spinners, and
 * then restores their selections from mNodeEventSetting. getEventSettingGateway is async void and
 * is not awaited, so the limit text is set while the refresh is still running. Both methods log
 * exceptions instead of rethrowing them.
 */
using System;
using Android.App;
using Android.Widget;
using PelteLin.Common;
using PelteLin.Models;
using PelteLin.REST;
using PelteLin.Simple;
using static PelteLin.Common.FuncControl;

namespace PelteLin.SubActivity.Mode
{
    public partial class AutoAdd : Activity, IOnLongClickListener, IOnClickListener
    {
        void CboGateway_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                // The cast assumes every spinner item is a NodeGateway; a wrong item type is
                // caught and logged below.
                mNodeGateway = (NodeGateway)((Spinner)sender).SelectedItem;
                // The call returns at its first await, so the rest of this handler runs before the
                // unit lists are reloaded.
                getEventSettingGateway();

                // LORA_GW shows a limit of 200, GW_PC or NONE shows 500, and any other firmware
                // type falls through to 32.
                if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW)
                {
                    txtActionLimit.Text = "게이트웨이당 최대 200개까지만 등록 가능";
                }
                else if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE)
                {
                    txtActionLimit.Text = "게이트웨이당 최대 500개까지만 등록 가능";
                }
                else
                {
                    txtActionLimit.Text = "게이트웨이당 최대 32개까지만 등록 가능";
                }
            }
            catch (Exception ex) { FuncLog.LogWrite(ex); }
        }

        private async void getEventSettingGateway()
        {
            try
            {
                // Nothing is loaded while TxtTitle is null.
                if (TxtTitle == null) return;
                bool isServerTime = await FuncNetwork.isGetDateTimeAsync();
                // If the server time check fails, this alerts the user, ends the progress dialog
                // and stops before any spinner is changed.
                if (isServerTime == false) { FuncLog.Alert(this, "IoT서버와 통신이 원활하지 않습니다. 잠시 후 다시 시도해 주세요."); FuncLog.AlertProgressEnd("잠시만 기다려 주십시요."); return; }
                //최신데이터 확인


                mListNodeGroupUnit = await DMLGroup.GetViewListUnitAsync("", mNodeGateway.mac_address, "", "", 3, 0);
                // Both unit spinners are bound right after these two calls, so the condition and
                // action lists must be ready when they return.
                getUnitConditionList();
                getUnitActionList(false);

                Spinner<NodeAutoModeUnit>.ListValue(mListNodeUnitCondition, ref cboUnitCondition, this, 0, Const.eAlignH.Left);
                Spinner<NodeAutoModeUnit>.ListValue(mListNodeUnitAction, ref cboUnitAction, this, 0, Const.eAlignH.Left);

                NodeAutoModeUnit nodeDivision = new NodeAutoModeUnit();
                // The order of these entries fixes the spinner positions used below: Sensor is 0,
                // Action is 1 and Always is 2.
                nodeDivision.StateListAdd(Const.eUnitDivision.Sensor.ToString(), 0.ToString(), "센서", true);
                nodeDivision.StateListAdd(Const.eUnitDivision.Action.ToString(), 1.ToString(), "동작", false);
                nodeDivision.StateListAdd(Const.eUnitDivision.Always.ToString(), 2.ToString(), "무조건", false);
                SpinnerCode(nodeDivision.lstState, ref cboUnitConditionDivision, this, false, "", "");

                // Without an event setting, every spinner keeps its freshly bound default
                // selection.
                if (mNodeEventSetting == null) return;
                // A default condition type is shown as Always. If a condition is set but its
                // division is neither Sensor nor Action, the selection is left unchanged.
                if (mNodeEventSetting.eConditionType != default(Const.eScheduleConditionType))
                {
                    if (mNodeEventSetting.eConditionUnitDivision == Const.eUnitDivision.Sensor)
                        cboUnitConditionDivision.SetSelection(0);
                    else if (mNodeEventSetting.eConditionUnitDivision == Const.eUnitDivision.Action)
                        cboUnitConditionDivision.SetSelection(1);
                }
                else
                {
                    cboUnitConditionDivision.SetSelection(2);
                }

                // A cycle of 0 or less selects the first entry, but the box still shows the
                // number. A specific-time rule (10000) keeps what getEventSetting set.
                if (mNodeEventSetting.cycleMinute > 0 && mNodeEventSetting.cycleMinute != 10000) { cboCycleMinute.SetSelection(1); }
                else { cboCycleMinute.SetSelection(0); }
                // The edit box is left alone for the specific-time value 10000.
                if (mNodeEventSetting.cycleMinute != 10000) edtCycleMinute.Text = mNodeEventSetting.cycleMinute.ToString();

                if (mNodeEventSetting.eActionType != Const.eScheduleActionType.None)
                {
                    for (int n = 0; n < cboUnitAction.Adapter.Count; n++)
                    {
                        NodeAutoModeUnit actionItem = (NodeAutoModeUnit)cboUnitAction.Adapter.GetItem(n);
                        // Except for WANGJO_RELAY8 and LSLV_G100 units, the address is cut to its
                        // high byte. For example, 515 becomes 515 - 515 % 256 = 512, and any value
                        // below 256 becomes 1. The result does not depend on n.
                        int matchRegAddr2Byte = mNodeEventSetting.actionRegAddr2Byte;
                        if (mNodeEventSetting.nodeUnitAction.eUnitType != Const.eUnitType.WANGJO_RELAY8 && mNodeEventSetting.nodeUnitAction.eUnitType != Const.eUnitType.LSLV_G100)
                        {
                            if (mNodeEventSetting.actionRegAddr2Byte >= 256)
                                matchRegAddr2Byte = (mNodeEventSetting.actionRegAddr2Byte - (mNodeEventSetting.actionRegAddr2Byte % 256));
                            else matchRegAddr2Byte = 1;
                        }

                        // A Unit485 action must match the action type, the unit number and the
                        // normalized address, and the first match wins.
                        if (mNodeEventSetting.eActionType == Const.eScheduleActionType.Unit485)
                        {
                            //모드에 등록된 유닛485 일때 넘버를 구함. 
                            if (actionItem.eActionType == mNodeEventSetting.eActionType &&
                                actionItem.unitNum == mNodeEventSetting.actionNum &&
                                actionItem.actionRegAddr2Byte == matchRegAddr2Byte)
                            {
                                cboUnitAction.SetSelection(n);
                                break;
                            }
                        }
                        else if (mNodeEventSetting.eActionType == Const.eScheduleActionType.IR_485)
                        {
                            // An IR action matches only by its unit (actionValue) and IR code
                            // (actionNum). No break here, so when several entries match, the last
                            // one stays selected.
                            if (actionItem.unitNum == mNodeEventSetting.actionValue &&
                                actionItem.actionNum == mNodeEventSetting.actionNum)
                            {
                                cboUnitAction.SetSelection(n);
                            }
                        }
                        else
                        {
                            //모드에 등록된 유닛넘버 
                            if (actionItem.eActionType == mNodeEventSetting.eActionType &&
                                actionItem.unitNum == mNodeEventSetting.actionNum)
                            {
                                // Other action types match on type and unit number only, and the
                                // first match is kept.
                                cboUnitAction.SetSelection(n);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // No action type selects the first entry.
                    cboUnitAction.SetSelection(0);
                }
                // The keep time is shown whenever an event setting exists, whichever action branch
                // ran.
                edtKeepSecond.Text = mNodeEventSetting.orderKeepSecond.ToString();
            }
            catch (Exception ex) { FuncLog.LogWrite(ex); }
        }
    }
}
