/*
 * Handles the item-selected events of the spinners used when adding or editing a unit, where each
 * choice rebuilds the options or the visible input rows that depend on it. The gateway choice
 * reloads the relay and 485 unit lists for its MAC address and refills the location spinner. The
 * location choice filters the unit-type codes by location group and gateway firmware, then refills
 * the unit-type spinner. The relay-action choice reads the current unit type to decide which time
 * rows show, with what unit labels and default values. The IR product, maker and remote spinners
 * each write their pick into the shared mNodeIR before rebuilding the next spinner. A null
 * mNodeUnit means adding and a set one means editing: editing preselects the unit's stored values,
 * while adding uses saved preferences or fixed defaults, and each method catches and logs its own
 * exceptions.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Graphics;
using System.Collections.Generic;
using PelteLin.Common;
using PelteLin.Models;
using System;
using PelteLin.REST;
using System.Linq;
using AndroidX.AppCompat.App;
using Android.Content;
using static Android.Widget.AdapterView;
using System.Threading.Tasks;

namespace PelteLin.SubActivity.Unit
{
    public partial class Add : Activity
    {
        /// <summary>
        /// Updates the time-entry rows for the relay action just chosen. The unit type decides
        /// which enum the action's codeValue is parsed against: motor and relay types use
        /// eUnitRelayAction, and the V_485 types use eUnitV485Action. Unit types missing from the
        /// outer switch change nothing except the hint.
        /// </summary>
        private void CboRelayAction_ItemSelected(object sender, ItemSelectedEventArgs e)
        {
            try
            {
                // The pick is kept in mNodeRelayAction so later code reads the same action. The
                // cast assumes the adapter holds NodeCode items.
                mNodeRelayAction = (NodeCode)((Spinner)sender).SelectedItem;

                // The hint is reset on every selection, before any parse that could throw, so it
                // is updated even when the rest of the handler fails.
                edtRelayActionTime.Hint = "0-250";

                // mNodeUnitType must already be set, and its codeValue must be an eUnitType member
                // name. Otherwise this throws, the catch logs it, and neither the row changes
                // below nor the developer override at the end run.
                Const.eUnitType type = (Const.eUnitType)Enum.Parse(typeof(Const.eUnitType), mNodeUnitType.codeValue);
                switch (type)
                {
                    case Const.eUnitType.MOTOR_CONTROL:
                    case Const.eUnitType.MOTOR_MTC485_DC:
                    case Const.eUnitType.MOTOR_MTC485_AC:
                    case Const.eUnitType.MT_5AC:
                    case Const.eUnitType.MT_5DC:
                    case Const.eUnitType.MT_FDC:
                    case Const.eUnitType.MT_8DC:
                        // For motor types only NORMAL and the three ACTION_STOP values change the
                        // layout. Any other parsed value leaves both rows as they were.
                        Const.eUnitRelayAction eUnitMotorActionType = (Const.eUnitRelayAction)Enum.Parse(typeof(Const.eUnitRelayAction), mNodeRelayAction.codeValue);
                        string stopTimeUnit = string.Empty;
                        // This switch only picks the label. For example, ACTION_STOP_SEC gives "
                        // 초", and NORMAL leaves it empty, which causes no problem because NORMAL
                        // hides the row.
                        switch (eUnitMotorActionType)
                        {
                            case Const.eUnitRelayAction.ACTION_STOP_100MS:
                                stopTimeUnit = " 0.1초";
                                break;
                            case Const.eUnitRelayAction.ACTION_STOP_SEC:
                                stopTimeUnit = " 초";
                                break;
                            case Const.eUnitRelayAction.ACTION_STOP_MIN:
                                stopTimeUnit = " 분";
                                break;
                        }

                        switch (eUnitMotorActionType)
                        {
                            case Const.eUnitRelayAction.NORMAL:
                                edtRelayActionTime.Text = "";
                                layRelayActionMethod.Visibility = ViewStates.Gone;
                                layRelayActionMethod2.Visibility = ViewStates.Gone;
                                break;
                            case Const.eUnitRelayAction.ACTION_STOP_100MS:
                            case Const.eUnitRelayAction.ACTION_STOP_SEC:
                            case Const.eUnitRelayAction.ACTION_STOP_MIN:

                                // The default 10 is written only into an empty field, so a time
                                // the user already typed survives switching between stop actions.
                                // The second field is cleared because stop actions take one time
                                // only.
                                if (edtRelayActionTime.Text == string.Empty)
                                {
                                    edtRelayActionTime.Text = "10";
                                }
                                edtRelayActionTime2.Text = "";
                                layRelayActionMethod.Visibility = ViewStates.Visible;
                                txtRelayActionMethodUnit.Text = stopTimeUnit;
                                layRelayActionMethod2.Visibility = ViewStates.Gone;
                                break;
                        }
                        break;
                    case Const.eUnitType.RELAY:
                    case Const.eUnitType.RELAY_CONTROL:
                    case Const.eUnitType.RM_30L:
                    case Const.eUnitType.MC_220:
                    case Const.eUnitType.RM_5C2:
                    case Const.eUnitType.PC_CONTROL:
                    case Const.eUnitType.LSLV_G100:
                        Const.eUnitRelayAction eUnitRelayActionType = (Const.eUnitRelayAction)Enum.Parse(typeof(Const.eUnitRelayAction), mNodeRelayAction.codeValue);
                        string onTimeUnit = string.Empty;
                        string offTimeUnit = string.Empty;
                        // onTimeUnit labels the first (on) field and offTimeUnit labels the second (off)
                        // field. The order in each action name follows this: for
                        // ACTION_KEEP_SEC_MIN, the on time is in seconds and the off time is in
                        // minutes.
                        switch (eUnitRelayActionType)
                        {
                            // Button actions set only the first label, and offTimeUnit stays empty
                            // because their second row is hidden further down. Example:
                            // BUTTON_OFF_10SEC gives " 10초".
                            case Const.eUnitRelayAction.BUTTON_ON:
                            case Const.eUnitRelayAction.BUTTON_OFF:
                                onTimeUnit = " 0.1초";
                                break;
                            case Const.eUnitRelayAction.BUTTON_ON_SEC:
                            case Const.eUnitRelayAction.BUTTON_OFF_SEC:
                                onTimeUnit = " 초";
                                break;
                            case Const.eUnitRelayAction.BUTTON_ON_MIN:
                            case Const.eUnitRelayAction.BUTTON_OFF_MIN:
                                onTimeUnit = " 분";
                                break;
                            case Const.eUnitRelayAction.BUTTON_ON_10SEC:
                            case Const.eUnitRelayAction.BUTTON_OFF_10SEC:
                                onTimeUnit = " 10초";
                                break;
                            case Const.eUnitRelayAction.ACTION_KEEP_100MS:
                                onTimeUnit = " 0.1초";
                                offTimeUnit = " 0.1초";
                                break;
                            case Const.eUnitRelayAction.ACTION_KEEP_100MS_SEC:
                                onTimeUnit = " 0.1초";
                                offTimeUnit = " 초";
                                break;
                            case Const.eUnitRelayAction.ACTION_KEEP_100MS_MIN:
                                onTimeUnit = " 0.1초";
                                offTimeUnit = " 분";
                                break;
                            case Const.eUnitRelayAction.ACTION_KEEP_100MS_10SEC:
                                onTimeUnit = " 0.1초";
                                offTimeUnit = " 10초";
                                break;
                            case Const.eUnitRelayAction.ACTION_KEEP:
                                onTimeUnit = " 초";
                                offTimeUnit = " 초";
                                break;
                            case Const.eUnitRelayAction.ACTION_KEEP_SEC_100MS:
                                onTimeUnit = " 초";
                                offTimeUnit = " 0.1초";
                                break;
                            case Const.eUnitRelayAction.ACTION_KEEP_SEC_MIN:
                                onTimeUnit = " 초";
                                offTimeUnit = " 분";
                                break;
                            case Const.eUnitRelayAction.ACTION_KEEP_SEC_10SEC:
                                onTimeUnit = " 초";
                                offTimeUnit = " 10초";
                                break;
                            case Const.eUnitRelayAction.ACTION_KEEP_MIN:
                                onTimeUnit = " 분";
                                offTimeUnit = " 분";
                                break;
                            case Const.eUnitRelayAction.ACTION_KEEP_MIN_SEC:
                                onTimeUnit = " 분";
                                offTimeUnit = " 초";
                                break;
                            case Const.eUnitRelayAction.ACTION_KEEP_MIN_100MS:
                                onTimeUnit = " 분";
                                offTimeUnit = " 0.1초";
                                break;
                            case Const.eUnitRelayAction.ACTION_KEEP_MIN_10SEC:
                                onTimeUnit = " 분";
                                offTimeUnit = " 10초";
                                break;
                            case Const.eUnitRelayAction.ACTION_KEEP_10SEC:
                                onTimeUnit = " 10초";
                                offTimeUnit = " 10초";
                                break;
                            case Const.eUnitRelayAction.ACTION_KEEP_10SEC_100MS:
                                onTimeUnit = " 10초";
                                offTimeUnit = " 0.1초";
                                break;
                            case Const.eUnitRelayAction.ACTION_KEEP_10SEC_SEC:
                                onTimeUnit = " 10초";
                                offTimeUnit = " 초";
                                break;
                            case Const.eUnitRelayAction.ACTION_KEEP_10SEC_MIN:
                                onTimeUnit = " 10초";
                                offTimeUnit = " 분";
                                break;
                        }

                        switch (eUnitRelayActionType)
                        {
                            // NORMAL and the stop actions leave everything untouched for relay
                            // types, so the rows and labels from the previous selection stay as
                            // they were.
                            case Const.eUnitRelayAction.NORMAL:
                            case Const.eUnitRelayAction.ACTION_STOP_100MS:
                            case Const.eUnitRelayAction.ACTION_STOP_SEC:
                            case Const.eUnitRelayAction.ACTION_STOP_MIN:
                                break;
                            // TOGGLE takes no time: the first field is cleared and both rows are
                            // hidden. The second field's text is not cleared here.
                            case Const.eUnitRelayAction.TOGGLE:
                                edtRelayActionTime.Text = "";
                                layRelayActionMethod.Visibility = ViewStates.Gone;
                                layRelayActionMethod2.Visibility = ViewStates.Gone;
                                break;

                            case Const.eUnitRelayAction.ACTION_KEEP:
                            case Const.eUnitRelayAction.ACTION_KEEP_100MS:
                            case Const.eUnitRelayAction.ACTION_KEEP_MIN:
                            case Const.eUnitRelayAction.ACTION_KEEP_10SEC:
                            case Const.eUnitRelayAction.ACTION_KEEP_100MS_SEC:
                            case Const.eUnitRelayAction.ACTION_KEEP_100MS_MIN:
                            case Const.eUnitRelayAction.ACTION_KEEP_100MS_10SEC:
                            case Const.eUnitRelayAction.ACTION_KEEP_SEC_100MS:
                            case Const.eUnitRelayAction.ACTION_KEEP_SEC_MIN:
                            case Const.eUnitRelayAction.ACTION_KEEP_SEC_10SEC:
                            case Const.eUnitRelayAction.ACTION_KEEP_MIN_100MS:
                            case Const.eUnitRelayAction.ACTION_KEEP_MIN_SEC:
                            case Const.eUnitRelayAction.ACTION_KEEP_MIN_10SEC:
                            case Const.eUnitRelayAction.ACTION_KEEP_10SEC_100MS:
                            case Const.eUnitRelayAction.ACTION_KEEP_10SEC_SEC:
                            case Const.eUnitRelayAction.ACTION_KEEP_10SEC_MIN:
                                // Keep actions use both rows, as an on interval and an off
                                // interval, each given its own label. Example: ACTION_KEEP_MIN_SEC
                                // labels the first row " 분" and the second " 초".
                                txtRelayActionMethod.Text = "On Interval";
                                txtRelayActionMethod2.Text = "Off Interval";
                                txtRelayActionMethodUnit.Text = onTimeUnit;
                                txtRelayActionMethod2Unit.Text = offTimeUnit;

                                // Both defaults of 5 apply only to empty fields, so values the
                                // user typed earlier are kept when switching between keep actions.
                                if (edtRelayActionTime.Text == string.Empty)
                                {
                                    edtRelayActionTime.Text = "5";
                                }
                                if (edtRelayActionTime2.Text == string.Empty)
                                {
                                    edtRelayActionTime2.Text = "5";
                                }
                                layRelayActionMethod.Visibility = ViewStates.Visible;
                                layRelayActionMethod2.Visibility = ViewStates.Visible;

                                // This runs only when adding. The state-description spinner moves
                                // to the first adapter item whose codeValue3 equals the name
                                // RM30L_CON, and if no item matches, the selection stays. Editing
                                // skips this so the unit's stored state description is not
                                // replaced.
                                if (mNodeUnit == null)
                                {
                                    for (int ix = 0; ix < cboUnitStateDesc.Adapter.Count; ix++)
                                    {
                                        NodeCode node = (NodeCode)cboUnitStateDesc.Adapter.GetItem(ix);
                                        if (node.codeValue3 == Const.eUnitStateDescDefault.RM30L_CON.ToString())
                                        {
                                            cboUnitStateDesc.SetSelection(ix);
                                            break;
                                        }
                                    }
                                }
                                break;

                            case Const.eUnitRelayAction.BUTTON_ON:
                            case Const.eUnitRelayAction.BUTTON_ON_SEC:
                            case Const.eUnitRelayAction.BUTTON_ON_MIN:
                            case Const.eUnitRelayAction.BUTTON_ON_10SEC:
                            case Const.eUnitRelayAction.BUTTON_OFF:
                            case Const.eUnitRelayAction.BUTTON_OFF_SEC:
                            case Const.eUnitRelayAction.BUTTON_OFF_MIN:
                            case Const.eUnitRelayAction.BUTTON_OFF_10SEC:

                                // Button actions take one duration: it defaults to 5 when empty,
                                // and the second field is cleared and its row hidden.
                                if (edtRelayActionTime.Text == string.Empty)
                                {
                                    edtRelayActionTime.Text = "5";
                                }
                                edtRelayActionTime2.Text = "";
                                layRelayActionMethod.Visibility = ViewStates.Visible;
                                txtRelayActionMethodUnit.Text = onTimeUnit;
                                layRelayActionMethod2.Visibility = ViewStates.Gone;
                                break;
                        }
                        break;
                    case Const.eUnitType.V_485:
                    case Const.eUnitType.V_485_SAVE:
                    case Const.eUnitType.V_485_LEN2:
                    case Const.eUnitType.V_485_2:
                    case Const.eUnitType.V_485_SAVE_2:
                        // For V_485 types the same selected action code is parsed as
                        // eUnitV485Action, so it must be a member name of that enum. Only BUTTON
                        // shows the state-description row, and the time rows are left as they
                        // were.
                        Const.eUnitV485Action eUnitV485ActionType = (Const.eUnitV485Action)Enum.Parse(typeof(Const.eUnitV485Action), mNodeRelayAction.codeValue);
                        if (eUnitV485ActionType == Const.eUnitV485Action.BUTTON)
                        {
                            layUnitStateDesc.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            layUnitStateDesc.Visibility = ViewStates.Gone;
                        }
                        break;
                }

                // This runs after every branch, so for non-developer users both time rows end up
                // hidden whatever the branch showed. Texts written into the fields above are kept.
                if (BeanFactory.User.Developer == false)
                {
                    layRelayActionMethod.Visibility = ViewStates.Gone;
                    layRelayActionMethod2.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
            
        }
        /// <summary>
        /// The IR choices form the chain product → maker → remote → signal. This handler writes the
        /// maker's key and codeValue into mNodeIR, then rebuilds the remote spinner from it. That
        /// order matters, because rebuilding first would use the previous maker.
        /// </summary>
        private void CboIRMaker_ItemSelected(object sender, ItemSelectedEventArgs e)
        {
            try
            {
                mNodeIRMaker = (NodeCode)((Spinner)sender).SelectedItem;
                mNodeIR.ir_maker = mNodeIRMaker.Key;
                mNodeIR.ir_maker_value = mNodeIRMaker.codeValue;
                FuncControl.SpinneIRRemocon(ref cboIRRemocon, this, mNodeIR);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// The product is the top of the IR chain. Its key and value go into mNodeIR first, so the
        /// maker spinner is rebuilt for the new product.
        /// </summary>
        private void CboIRProduct_ItemSelected(object sender, ItemSelectedEventArgs e)
        {
            try
            {
                mNodeIRProduct = (NodeCode)((Spinner)sender).SelectedItem;
                mNodeIR.ir_product = mNodeIRProduct.Key;
                mNodeIR.ir_product_value = mNodeIRProduct.codeValue;
                FuncControl.SpinneIRMaker(ref cboIRMaker, this, mNodeIR);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// This is the last link of the chain: the remote's key and value are stored in mNodeIR,
        /// then the signal spinner is rebuilt from it.
        /// </summary>
        private void CboIRRemocon_ItemSelected(object sender, ItemSelectedEventArgs e)
        {
            try
            {
                mNodeIRRemocon = (NodeCode)((Spinner)sender).SelectedItem;
                mNodeIR.ir_remocon = mNodeIRRemocon.Key;
                mNodeIR.ir_remocon_value = mNodeIRRemocon.codeValue;
                FuncControl.SpinnerIRSignal(ref cboIRSignal, this, mNodeIR);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// Because this is async void, callers cannot await it. mListIRInfo is replaced only when
        /// the request finishes, so code that reads it right after the call sees the old list. A
        /// null product, maker or remote field, or a failed request, is caught and logged, and
        /// mListIRInfo is left unchanged.
        /// </summary>
        private async void RefreshIR()
        {
            try
            {
                mListIRInfo = await DMLIR.GetListIRInfoAsync(mNodeIRProduct.Key, mNodeIRMaker.Key, mNodeIRRemocon.Key);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        
        /// <summary>
        /// Reloads the lists tied to the chosen gateway's MAC address and refills the location
        /// spinner. preSelect is the location that the location handler saved during an earlier
        /// add.
        /// </summary>
        private void CboGateway_ItemSelected(object sender, ItemSelectedEventArgs e)
        {
            try
            {
                mNodeGateway = (NodeGateway)((Spinner)sender).SelectedItem;
                string preSelect = FuncSystem.getPreferencesString(this, Const.eSaveKey.unit_location.ToString());

                // The relay list differs by mode. Editing calls without the fourth argument, so
                // relays that the add-mode filter would leave out remain available to an existing
                // unit.
                if (mNodeUnit != null)
                {
                    mListRelay = DMLRelay.GetList("", "", mNodeGateway.mac_address);
                }
                else
                {
                    // 릴레이 노드만
                    mListRelay = DMLRelay.GetList("", "", mNodeGateway.mac_address, "N");
                }

                
                // 485 units are filtered only by the gateway's MAC address; the other three
                // arguments are empty.
                mListUnit485 = DMLUnit485.GetList("", "", "", mNodeGateway.mac_address);

                // These six firmware types pass true as the third argument of SpinnerUnitLocation,
                // and all others pass false. Because NONE is included, a gateway with no firmware
                // type is handled like the listed ones.
                if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.MB_10A || 
                    mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_485 || 
                    mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_485_AI ||
                    mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW ||
                    mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC || 
                    mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE)
                {
                    // Editing always preselects the unit's stored location. Adding uses the saved
                    // preference for the six firmware types above and IN for every other type.
                    // Example: adding on an SA_30C gateway ignores the saved location and starts
                    // at IN.
                    if (mNodeUnit != null)
                    {
                        FuncControl.SpinnerUnitLocation(ref cboUnitLocation, this, true, mNodeUnit.eUnitLocation.ToString());
                    }
                    else
                    {
                        FuncControl.SpinnerUnitLocation(ref cboUnitLocation, this, true, preSelect);
                    }
                }
                else
                {
                    if (mNodeUnit != null)
                    {
                        FuncControl.SpinnerUnitLocation(ref cboUnitLocation, this, false, mNodeUnit.eUnitLocation.ToString());
                    }
                    else
                    {
                        FuncControl.SpinnerUnitLocation(ref cboUnitLocation, this, false, Const.eUnitLocation.IN.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// Rebuilds the unit-type spinner for the chosen location. mNodeGateway must already be set
        /// by the gateway handler, because its deviceModel and firmware type drive the filtering.
        /// </summary>
        private void CboUnitLocation_ItemSelected(object sender, ItemSelectedEventArgs e)
        {
            try
            {
                mNodeUnitLocation = (NodeCode)((Spinner)sender).SelectedItem;
                // The saved unit type is read here, before this handler writes any preference
                // below.
                string preSelect = FuncSystem.getPreferencesString(this, Const.eSaveKey.unit_type.ToString());

                List<NodeCode> nodes = FuncDictionary.InfoCodeList(Const.eCodeType.UNIT_TYPE, false);
                // Only codes whose groupType equals the location's codeValue are kept. If none
                // match, listUnitType stays empty and the spinner is filled with an empty list.
                List<NodeCode> nodesFiltered = nodes.Where(n => { return n.groupType == mNodeUnitLocation.codeValue; }).ToList();
                List<NodeCode> listUnitType = new List<NodeCode>();

                
                // These rows are reset on every location change, so the layout of a previous
                // choice does not carry over into the branches below.
                layDataMin.Visibility = ViewStates.Gone;
                layDataMax.Visibility = ViewStates.Gone;
                layUseFadeIn.Visibility = ViewStates.Visible;

                // This tests the location's Key against the name IN, while the filter above
                // matched its codeValue.
                if (mNodeUnitLocation.Key == Const.eUnitLocation.IN.ToString())
                {
                    layAddress.Visibility = ViewStates.Gone;

                    // GW 주소가 존재하면 확장기
                    if (mNodeGateway.deviceModel != "")
                    {
                        // The deviceModel test comes before any firmware test, so a gateway with a
                        // non-empty deviceModel gets only EXT whatever its firmware. A null
                        // deviceModel also passes the != "" test.
                        for (int i = 0; i < nodesFiltered.Count; i++)
                        {
                            NodeCode nodeUnitType = nodesFiltered[i];
                            if (nodeUnitType.codeValue == Const.eUnitType.EXT.ToString())
                            {
                                listUnitType.Add(nodeUnitType);
                            }
                        }
                    }
                    else if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.SA_IR1)
                    {
                        // Each firmware branch keeps an allow-list matched by codeValue against
                        // enum member names. Items keep the order of nodesFiltered, not the order
                        // written in the condition. Example: for GW_485 with a filtered list
                        // [SENSOR, EXT, RELAY], the result is [SENSOR, RELAY].
                        for (int i = 0; i < nodesFiltered.Count; i++)
                        {
                            NodeCode nodeUnitType = nodesFiltered[i];
                            if (nodeUnitType.codeValue == Const.eUnitType.IR.ToString() ||
                                nodeUnitType.codeValue == Const.eUnitType.ENVIRONMENT_SENSOR.ToString())
                            {
                                listUnitType.Add(nodeUnitType);
                            }
                        }
                    }
                    else if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.SA_30C)
                    {
                        // SA_30C and the MB_10A branch below allow the same three types: RELAY,
                        // SENSOR and ENVIRONMENT_SENSOR.
                        for (int i = 0; i < nodesFiltered.Count; i++)
                        {
                            NodeCode nodeUnitType = nodesFiltered[i];
                            if (nodeUnitType.codeValue == Const.eUnitType.RELAY.ToString() ||
                                nodeUnitType.codeValue == Const.eUnitType.SENSOR.ToString() ||
                                nodeUnitType.codeValue == Const.eUnitType.ENVIRONMENT_SENSOR.ToString())
                            {
                                listUnitType.Add(nodeUnitType);
                            }
                        }
                    }
                    else if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.MB_10A)
                    {
                        for (int i = 0; i < nodesFiltered.Count; i++)
                        {
                            NodeCode nodeUnitType = nodesFiltered[i];
                            if (nodeUnitType.codeValue == Const.eUnitType.RELAY.ToString() ||
                                nodeUnitType.codeValue == Const.eUnitType.SENSOR.ToString() ||
                                nodeUnitType.codeValue == Const.eUnitType.ENVIRONMENT_SENSOR.ToString())
                            {
                                listUnitType.Add(nodeUnitType);
                            }
                        }
                    }
                    else if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_485 || 
                        mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_485_AI)
                    {
                        // GW_485 and GW_485_AI share one list, which includes IR and RELAY.
                        for (int i = 0; i < nodesFiltered.Count; i++)
                        {
                            NodeCode nodeUnitType = nodesFiltered[i];
                            if (nodeUnitType.codeValue == Const.eUnitType.IR.ToString() ||
                                nodeUnitType.codeValue == Const.eUnitType.SENSOR.ToString() ||
                                nodeUnitType.codeValue == Const.eUnitType.RELAY.ToString() ||
                                nodeUnitType.codeValue == Const.eUnitType.ENVIRONMENT_SENSOR.ToString())
                            {
                                listUnitType.Add(nodeUnitType);
                            }
                        }
                    }
                    else if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW)
                    {
                        // LORA_GW allows IR, SENSOR and ENVIRONMENT_SENSOR but not RELAY, unlike
                        // the GW_485 branch.
                        for (int i = 0; i < nodesFiltered.Count; i++)
                        {
                            NodeCode nodeUnitType = nodesFiltered[i];
                            if (nodeUnitType.codeValue == Const.eUnitType.IR.ToString() ||

                                nodeUnitType.codeValue == Const.eUnitType.SENSOR.ToString() ||
                                nodeUnitType.codeValue == Const.eUnitType.ENVIRONMENT_SENSOR.ToString())
                            {
                                listUnitType.Add(nodeUnitType);
                            }
                        }
                    }
                    else if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.RMPW_1LAYER)
                    {
                        for (int i = 0; i < nodesFiltered.Count; i++)
                        {
                            NodeCode nodeUnitType = nodesFiltered[i];
                            if (nodeUnitType.codeValue == Const.eUnitType.IR.ToString() ||

                                nodeUnitType.codeValue == Const.eUnitType.RELAY.ToString() ||
                                nodeUnitType.codeValue == Const.eUnitType.SENSOR.ToString() ||
                                nodeUnitType.codeValue == Const.eUnitType.ENVIRONMENT_SENSOR.ToString())
                            {
                                listUnitType.Add(nodeUnitType);
                            }
                        }
                    }
                    else if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE)
                    {
                        // NONE gets the same four types as RMPW_1LAYER.
                        for (int i = 0; i < nodesFiltered.Count; i++)
                        {
                            NodeCode nodeUnitType = nodesFiltered[i];
                            if (nodeUnitType.codeValue == Const.eUnitType.IR.ToString() ||
                                nodeUnitType.codeValue == Const.eUnitType.RELAY.ToString() ||
                                nodeUnitType.codeValue == Const.eUnitType.SENSOR.ToString() ||
                                nodeUnitType.codeValue == Const.eUnitType.ENVIRONMENT_SENSOR.ToString())
                            {
                                listUnitType.Add(nodeUnitType);
                            }
                        }
                    }

                    else
                    {
                        // Any other firmware type keeps every code of the location group without
                        // filtering.
                        for (int i = 0; i < nodesFiltered.Count; i++)
                        {
                            NodeCode nodeUnitType = nodesFiltered[i];
                            listUnitType.Add(nodeUnitType);
                        }
                    }
                }
                else
                {
                    layUseFadeIn.Visibility = ViewStates.Visible;
                    // For non-IN locations the address row is shown, and types are narrowed by an
                    // exclusion list instead of a per-firmware allow-list.
                    layAddress.Visibility = ViewStates.Visible;

                    for (int i = 0; i < nodesFiltered.Count; i++)
                    {
                        NodeCode nodeUnitType = nodesFiltered[i];

                        // While editing every code passes, so the stored unit type can still be
                        // found in the list. While adding, only codes with ViewFlag true are
                        // offered.
                        if (mNodeUnit != null || nodeUnitType.ViewFlag == true) // 설정값에 따라 '기타 유닛선택'
                        {
                            // LORA_GW, GW_PC and NONE keep every code that passed. Other gateways
                            // drop the V_485 family, IR_1CH and the FND types.
                            if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW ||
                                mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC ||
                                mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE)
                            {
                                listUnitType.Add(nodeUnitType);
                            }
                            else
                            {
                                // nodeUnitType.Key is parsed here, while the checks above compare
                                // codeValue. Both must hold enum member names for the exclusions
                                // to work.
                                Const.eUnitType eUnitType = ExternalMethod.ParseEnum<Const.eUnitType>(nodeUnitType.Key);
                                switch (eUnitType)
                                {
                                    case Const.eUnitType.V_485:
                                    case Const.eUnitType.V_485_2:
                                    case Const.eUnitType.V_485_SAVE:
                                    case Const.eUnitType.V_485_SAVE_2:
                                    case Const.eUnitType.V_485_LEN2:

                                    case Const.eUnitType.IR_1CH:

                                    case Const.eUnitType.FND_4DIGIT:
                                    case Const.eUnitType.FND_6DIGIT:
                                        // These cases end without adding the code, which is how
                                        // they are left out of the list.
                                        break;

                                    default:
                                        listUnitType.Add(nodeUnitType);
                                        break;
                                }
                            }
                        }
                    }

                }

                // Editing preselects the unit's stored unit_type by code value. Adding first saves
                // the chosen location under unit_location, which the gateway handler reads back on
                // a later add, then preselects the saved unit type.
                if (mNodeUnit != null)
                {
                    FuncControl.SpinnerCodeValue(listUnitType, ref cboUnitType, this, mNodeUnit.unit_type);
                }
                else
                {
                    FuncSystem.setPreferences(this, Const.eSaveKey.unit_location.ToString(), mNodeUnitLocation.Key);
                    FuncControl.SpinnerCode(listUnitType, ref cboUnitType, this, true, preSelect);
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }
    }
}
