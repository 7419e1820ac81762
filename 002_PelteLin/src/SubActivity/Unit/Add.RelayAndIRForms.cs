/*
 * Sets up the Add activity's form for relay, inverter, PC-control, extension-relay and IR units.
 * Each Init method makes its layout rows visible, fills the spinners through FuncControl and then
 * takes one of two paths: default values when mNodeUnit is null, or values read from mNodeUnit
 * otherwise. The methods share the activity's fields (mNodeUnit, mNodeGateway, mNodeIR,
 * mListUnit485, mListRelay) and its controls, and some of them reuse the same rows and spinners,
 * such as cboRelayAction and the two time fields, for different meanings. Each method catches and
 * logs every exception, so a failure partway leaves the form partly filled instead of ending the
 * activity.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Android.App;
using Android.OS;
using Android.Widget;
using Newtonsoft.Json;

using Android.Content;
using Android.Content.PM;

using Android.Provider;
using Android.Net;
using Android.Database;
using Android.Graphics;
using Xamarin.Essentials;

using PelteLin.Common;

namespace PelteLin.SubActivity.Unit
{
    public partial class Add : Activity
    {
        /// <summary>
        /// Sets up the relay form. isRM485 matters only when mNodeUnit is null: it decides whether
        /// the address spinner is filled. With a stored unit, the address spinner is always filled.
        /// The isRM30L parameter is not read in the shown body.
        /// </summary>
        private void InitRelayRM485(bool isRM485 = true, bool isRM30L = false)
        {
            try
            {
                #region UI Visiblity
                layAddress.Visibility = Android.Views.ViewStates.Visible;
                layRelayType.Visibility = Android.Views.ViewStates.Visible;
                layRelayAction.Visibility = Android.Views.ViewStates.Visible;
                layRelayRefMac.Visibility = Android.Views.ViewStates.Visible;
                layUnitStateDesc.Visibility = Android.Views.ViewStates.Visible;
                layUseConfirm.Visibility = Android.Views.ViewStates.Visible;

                if (BeanFactory.User.Developer)
                    layRelayAction.Visibility = Android.Views.ViewStates.Visible;
                else
                    layRelayAction.Visibility = Android.Views.ViewStates.Gone;
                #endregion UI Visiblity

                // Loads the full RM_30L relay-action code list and then narrows it by unit type
                // and firmware version. Example: an RM_5C2 at version 0.9 fails "<= 0.07" and
                // passes "<= 1.02", so seven actions remain. An RM_5C2 above 1.02 matches neither
                // branch and keeps the whole list. Any other type of stored unit keeps only
                // TOGGLE.
                List<Models.NodeCode> listRelayAction = FuncDictionary.InfoCodeList(Const.eCodeType.RELAY_ACTION_RM_30L, false);
                if (mNodeUnit == null)
                    listRelayAction = listRelayAction.Where(n =>
                           n.codeValue == Const.eUnitRelayAction.TOGGLE.ToString() ||
                           n.codeValue == Const.eUnitRelayAction.BUTTON_ON.ToString() ||
                           n.codeValue == Const.eUnitRelayAction.BUTTON_OFF.ToString()
                        ).ToList();
                else if (mNodeUnit.eUnitType == Const.eUnitType.RM_5C2)
                {
                    // unitVersion_f is compared as a number, so version 0.07 and below gets only
                    // the three basic actions, and versions 0.07 to 1.02 also get the timed ON and
                    // OFF variants.
                    if (mNodeUnit.unitVersion_f <= 0.07)
                        listRelayAction = listRelayAction.Where(n =>
                               n.codeValue == Const.eUnitRelayAction.TOGGLE.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.BUTTON_ON.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.BUTTON_OFF.ToString()
                            ).ToList();
                    else if (mNodeUnit.unitVersion_f <= 1.02)
                        listRelayAction = listRelayAction.Where(n =>
                               n.codeValue == Const.eUnitRelayAction.TOGGLE.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.BUTTON_ON.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.BUTTON_ON_SEC.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.BUTTON_ON_MIN.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.BUTTON_OFF.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.BUTTON_OFF_SEC.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.BUTTON_OFF_MIN.ToString()
                            ).ToList();
                }
                else if (mNodeUnit.eUnitType == Const.eUnitType.RM_30L || mNodeUnit.eUnitType == Const.eUnitType.MC_220)
                {
                    // && binds tighter than ||, so each type is paired with its own threshold.
                    // Example: MC_220 at 1.02 is not below 1.0 but is below 1.04, so it gets the
                    // ten-action set. RM_30L at 1.05 falls in the same set, and at 1.06 it reaches
                    // the final, largest set.
                    if (mNodeUnit.eUnitType == Const.eUnitType.MC_220 && mNodeUnit.unitVersion_f < 1.0 ||
                        mNodeUnit.eUnitType == Const.eUnitType.RM_30L && mNodeUnit.unitVersion_f < 1.01)
                        listRelayAction = listRelayAction.Where(n =>
                               n.codeValue == Const.eUnitRelayAction.TOGGLE.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.BUTTON_ON.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.BUTTON_OFF.ToString()
                            ).ToList();
                    else if (mNodeUnit.eUnitType == Const.eUnitType.MC_220 && mNodeUnit.unitVersion_f < 1.04 ||
                        mNodeUnit.eUnitType == Const.eUnitType.RM_30L && mNodeUnit.unitVersion_f < 1.06)
                        listRelayAction = listRelayAction.Where(n =>
                               n.codeValue == Const.eUnitRelayAction.TOGGLE.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.BUTTON_ON.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.BUTTON_ON_SEC.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.BUTTON_ON_MIN.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.BUTTON_OFF.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.BUTTON_OFF_SEC.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.BUTTON_OFF_MIN.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.ACTION_KEEP.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.ACTION_KEEP_100MS.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.ACTION_KEEP_MIN.ToString()
                            ).ToList();
                    else if (mNodeUnit.eUnitType == Const.eUnitType.MC_220 && mNodeUnit.unitVersion_f >= 1.04 ||
                        mNodeUnit.eUnitType == Const.eUnitType.RM_30L && mNodeUnit.unitVersion_f >= 1.06)
                        listRelayAction = listRelayAction.Where(n =>
                               n.codeValue == Const.eUnitRelayAction.TOGGLE.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.BUTTON_ON.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.BUTTON_ON_SEC.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.BUTTON_ON_MIN.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.BUTTON_ON_10SEC.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.BUTTON_OFF.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.BUTTON_OFF_SEC.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.BUTTON_OFF_MIN.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.BUTTON_OFF_10SEC.ToString() ||

                               n.codeValue == Const.eUnitRelayAction.ACTION_KEEP_100MS.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.ACTION_KEEP_100MS_SEC.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.ACTION_KEEP_100MS_MIN.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.ACTION_KEEP_100MS_10SEC.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.ACTION_KEEP.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.ACTION_KEEP_SEC_100MS.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.ACTION_KEEP_SEC_MIN.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.ACTION_KEEP_SEC_10SEC.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.ACTION_KEEP_MIN.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.ACTION_KEEP_MIN_100MS.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.ACTION_KEEP_MIN_SEC.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.ACTION_KEEP_MIN_10SEC.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.ACTION_KEEP_10SEC.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.ACTION_KEEP_10SEC_100MS.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.ACTION_KEEP_10SEC_SEC.ToString() ||
                               n.codeValue == Const.eUnitRelayAction.ACTION_KEEP_10SEC_MIN.ToString()
                            ).ToList();
                }
                else
                    listRelayAction = listRelayAction.Where(n => n.codeValue == Const.eUnitRelayAction.TOGGLE.ToString()).ToList();

                // A null mNodeUnit leads to default values. Otherwise the controls are preselected
                // from the stored unit.
                if (mNodeUnit == null)
                {
                    // The address spinner gets the range 1 to 255 with preselected value 0. When
                    // isRM485 is false, cboAddress is left unfilled on this path.
                    if (isRM485)
                        FuncControl.Spinner485Addr(mListUnit485, ref cboAddress, this, 0, 1, 255, true);

                    // A new relay defaults to relay type NO. The action spinner is given an empty
                    // key, so no stored action is preselected.
                    FuncControl.SpinnerRelayType2(ref cboRelayType, this, Const.eRelayType.NO.ToString());
                    FuncControl.SpinnerCode(listRelayAction, ref cboRelayAction, this, true, "", "", Const.eAlignH.Left);

                    // Scans the state-description adapter for the first entry whose codeValue3
                    // equals RELAY and stops there. If there is no such entry, the spinner keeps
                    // its current selection.
                    for (int i = 0; i < cboUnitStateDesc.Adapter.Count; i++)
                    {
                        if (((Models.NodeCode)cboUnitStateDesc.Adapter.GetItem(i)).codeValue3 == Const.eUnitStateDescDefault.RELAY.ToString())
                        {
                            cboUnitStateDesc.SetSelection(i);
                            break;
                        }
                    }
                }
                else
                {
                    // unit_id is converted through ExternalMethod.ToInt and becomes the
                    // preselected 485 address.
                    FuncControl.Spinner485Addr(mListUnit485, ref cboAddress, this, ExternalMethod.ToInt(mNodeUnit.unit_id), 1, 255, true);
                    FuncControl.SpinnerRelayType2(ref cboRelayType, this, mNodeUnit.eRelayType.ToString());
                    // The stored purposeKey is the key used to preselect the relay action in the
                    // filtered list.
                    FuncControl.SpinnerCode(listRelayAction, ref cboRelayAction, this, true, mNodeUnit.purposeKey, "", Const.eAlignH.Left);
                    // io_toggle_time fills the first time field.
                    edtRelayActionTime.Text = mNodeUnit.io_toggle_time.ToString();

                    // The second time field is filled from unit_correction_value, not from a
                    // separate time column.
                    edtRelayActionTime2.Text = mNodeUnit.unit_correction_value.ToString();
                }
            }
            catch (Exception ex)
            {
                // Logging replaces any error report to the user, and every step after the one that
                // failed is skipped.
                FuncLog.LogWrite(ex, null);
            }
        }

        /// <summary>
        /// Sets up the inverter form with the same controls and the same new-versus-stored paths as
        /// the relay form. The differences are that the action list holds only TOGGLE and the
        /// action row is hidden.
        /// </summary>
        private void InitInverter()
        {
            try
            {
                #region UI Visiblity
                layAddress.Visibility = Android.Views.ViewStates.Visible;
                layRelayType.Visibility = Android.Views.ViewStates.Visible;
                layRelayAction.Visibility = Android.Views.ViewStates.Visible;
                layRelayRefMac.Visibility = Android.Views.ViewStates.Visible;
                layUnitStateDesc.Visibility = Android.Views.ViewStates.Visible;
                layUseConfirm.Visibility = Android.Views.ViewStates.Visible;
                // Overrides the Visible set two lines above, so the action spinner is filled but
                // never shown on this form.
                layRelayAction.Visibility = Android.Views.ViewStates.Gone;
                #endregion UI Visiblity

                // Reads the inverter action code list and keeps only the entry whose value matches
                // the relay-action TOGGLE name. The spinner therefore holds at most one item.
                List<Models.NodeCode> listInverterAction = FuncDictionary.InfoCodeList(Const.eCodeType.INVETER_ACTION, false);
                listInverterAction = listInverterAction.Where(n => n.codeValue == Const.eUnitRelayAction.TOGGLE.ToString()).ToList();

                if (mNodeUnit == null)
                {
                    // Unlike InitRelayRM485, this form always fills the address spinner for a new
                    // unit, with range 1 to 255 and preselected value 0.
                    FuncControl.Spinner485Addr(mListUnit485, ref cboAddress, this, 0, 1, 255, true);
                    FuncControl.SpinnerRelayType2(ref cboRelayType, this, Const.eRelayType.NO.ToString());
                    FuncControl.SpinnerCode(listInverterAction, ref cboRelayAction, this, true, "", "", Const.eAlignH.Left);

                    for (int i = 0; i < cboUnitStateDesc.Adapter.Count; i++)
                    {
                        if (((Models.NodeCode)cboUnitStateDesc.Adapter.GetItem(i)).codeValue3 == Const.eUnitStateDescDefault.RELAY.ToString())
                        {
                            cboUnitStateDesc.SetSelection(i);
                            break;
                        }
                    }
                }
                else
                {
                    // A stored inverter is loaded exactly like a stored relay: address from
                    // unit_id, action by purposeKey, and the two time fields from io_toggle_time
                    // and unit_correction_value.
                    FuncControl.Spinner485Addr(mListUnit485, ref cboAddress, this, ExternalMethod.ToInt(mNodeUnit.unit_id), 1, 255, true);
                    FuncControl.SpinnerRelayType2(ref cboRelayType, this, mNodeUnit.eRelayType.ToString());
                    FuncControl.SpinnerCode(listInverterAction, ref cboRelayAction, this, true, mNodeUnit.purposeKey, "", Const.eAlignH.Left);
                    edtRelayActionTime.Text = mNodeUnit.io_toggle_time.ToString();

                    edtRelayActionTime2.Text = mNodeUnit.unit_correction_value.ToString();
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
        }

        /// <summary>
        /// Sets up the PC-control form. The relay-action-method rows are reused here as on-interval
        /// and off-interval inputs.
        /// </summary>
        private void InitPCControl()
        {
            try
            {
                #region UI Visiblity
                layAddress.Visibility = Android.Views.ViewStates.Visible;
                layUnitStateDesc.Visibility = Android.Views.ViewStates.Visible;
                layUseConfirm.Visibility = Android.Views.ViewStates.Visible;
                
                layAddress.Visibility = Android.Views.ViewStates.Visible;
                layRelayActionMethod.Visibility = Android.Views.ViewStates.Visible;
                layRelayActionMethod2.Visibility = Android.Views.ViewStates.Visible;
                #endregion UI Visiblity

                // The plain RELAY_ACTION list is used unfiltered, unlike the version-dependent
                // RM_30L list on the relay form.
                List<Models.NodeCode> listRelayAction = FuncDictionary.InfoCodeList(Const.eCodeType.RELAY_ACTION, false);

                // Only the labels change; the same edtRelayActionTime and edtRelayActionTime2
                // fields hold the two interval values.
                txtRelayActionMethod.Text = "On Interval";
                txtRelayActionMethod2.Text = "Off Interval";

                // The suffix " 00ms" is shown after each typed value, so the default 2 reads as "2
                // 00ms".
                txtRelayActionMethodUnit.Text = " 00ms";
                txtRelayActionMethod2Unit.Text = " 00ms";

                if (mNodeUnit == null)
                {
                    FuncControl.Spinner485Addr(mListUnit485, ref cboAddress, this, 0, 1, 255, true);
                    // This form calls SpinnerRelayType, not SpinnerRelayType2, and defaults a new
                    // unit to NC instead of NO.
                    FuncControl.SpinnerRelayType(ref cboRelayType, this, Const.eRelayType.NC.ToString());
                    // A new PC-control unit preselects action key "030".
                    FuncControl.SpinnerCode(listRelayAction, ref cboRelayAction, this, true, "030", "", Const.eAlignH.Left);
                    
                    // Default interval values are 2 for on and 70 for off.
                    edtRelayActionTime.Text="2";
                    edtRelayActionTime2.Text = "70";
                }
                else
                {
                    // A stored unit restores address, relay type and action by purposeKey. The on
                    // interval comes from io_toggle_time and the off interval from
                    // unit_correction_value.
                    FuncControl.Spinner485Addr(mListUnit485, ref cboAddress, this, ExternalMethod.ToInt(mNodeUnit.unit_id), 1, 255, true);
                    FuncControl.SpinnerRelayType(ref cboRelayType, this, mNodeUnit.eRelayType.ToString());

                    FuncControl.SpinnerCode(listRelayAction, ref cboRelayAction, this, true, mNodeUnit.purposeKey, "", Const.eAlignH.Left);
                    edtRelayActionTime.Text = mNodeUnit.io_toggle_time.ToString();
                    edtRelayActionTime2.Text = mNodeUnit.unit_correction_value.ToString();
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
        }
        /// <summary>
        /// Sets up the extension-relay form. The unit is picked from the gateway's relays in the
        /// extension range instead of by a 485 address.
        /// </summary>
        private void InitExt()
        {
            try
            {
                // The counter gives each listed relay its index, which the spinner uses as the
                // position to preselect.
                int i = 0;
                layUseConfirm.Visibility = Android.Views.ViewStates.Visible;
                layUnitSeq.Visibility = Android.Views.ViewStates.Visible;
                layUnitName.Visibility = Android.Views.ViewStates.Gone;
                layRelayRefMac.Visibility = Android.Views.ViewStates.Visible;

                // Keeps gateway relays with relaySeq from 70 up to 79. An empty result gives an
                // empty spinner.
                List<Models.NodeGatewayRelay> listRelayExt = mListRelay.Where(n => n.relaySeq >= 70 && n.relaySeq < 80).ToList();

                if (mNodeUnit != null)
                {
                    // Positions are written onto the NodeGatewayRelay objects themselves, which
                    // are the same objects held in mListRelay. They are set only on the
                    // stored-unit path. Example: relaySeqs 70, 72 and 75 get positions 0, 1 and 2.
                    foreach (Models.NodeGatewayRelay item in listRelayExt)
                    {
                        item.position = i;
                        i++;
                    }

                    // Matches the stored unit_id against relaySeq. Continuing the example, unit_id
                    // "72" finds position 1, and that entry is preselected.
                    Models.NodeGatewayRelay nodeRelayFind = listRelayExt.Find(n => n.relaySeq == ExternalMethod.ToInt(mNodeUnit.unit_id));
                    if (nodeRelayFind != null)
                    {
                        FuncControl.Spinner<Models.NodeGatewayRelay>.ListValue(listRelayExt, ref cboUnitSeq, this, nodeRelayFind.position, Const.eAlignH.Left);
                        FuncControl.SpinnerRelayType(ref cboRelayType, this, mNodeUnit.eRelayType.ToString());
                    }
                    else
                    {
                        // If the stored unit's relay is not in the range, the first entry is
                        // selected and the relay type falls back to the literal "NC".
                        FuncControl.Spinner<Models.NodeGatewayRelay>.ListValue(listRelayExt, ref cboUnitSeq, this, 0, Const.eAlignH.Left);
                        FuncControl.SpinnerRelayType(ref cboRelayType, this, "NC");
                    }
                }
                else
                {
                    // A new extension unit starts on the first listed relay with relay type NO.
                    FuncControl.Spinner<Models.NodeGatewayRelay>.ListValue(listRelayExt, ref cboUnitSeq, this, 0, Const.eAlignH.Left);
                    FuncControl.SpinnerRelayType(ref cboRelayType, this, Const.eRelayType.NO.ToString());
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
        }

        /// <summary>
        /// Sets up the IR form. It fills the channel spinner according to the gateway firmware, and
        /// for a stored unit it fetches the IR record and preselects its product.
        /// </summary>
        private void InitIR()
        {
            try
            {
                layIRProduct.Visibility = Android.Views.ViewStates.Visible;
                layIRMaker.Visibility = Android.Views.ViewStates.Visible;
                layIRRemocon.Visibility = Android.Views.ViewStates.Visible;
                layIRProduct.Visibility = Android.Views.ViewStates.Visible;
                layIRProduct.Visibility = Android.Views.ViewStates.Visible;
                layIRSignal.Visibility = Android.Views.ViewStates.Visible;
                layIRTest.Visibility = Android.Views.ViewStates.Visible;
                layUseConfirm.Visibility = Android.Views.ViewStates.Visible;
                layRelayRefMac.Visibility = Android.Views.ViewStates.Visible;

                List<Models.NodeCode> listIRChannel = FuncDictionary.InfoCodeList(Const.eCodeType.IR_LIST, false);
                // Only RMPW_1LAYER firmware shows the channel row and offers every IR channel.
                if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.RMPW_1LAYER)
                {
                    layUnitSeq.Visibility = Android.Views.ViewStates.Visible;
                    FuncControl.Spinner<Models.NodeCode>.ListValue(listIRChannel, ref cboUnitSeq, this, 0, Const.eAlignH.Left);
                }
                else
                {
                    // Other firmware narrows the list to the entry with Key "1", and layUnitSeq
                    // visibility is not changed on this branch.
                    listIRChannel = listIRChannel.Where(n => n.Key == "1").ToList();
                    FuncControl.Spinner<Models.NodeCode>.ListValue(listIRChannel, ref cboUnitSeq, this, 0, Const.eAlignH.Left);
                }

                if (mNodeUnit != null)
                {
                    // This looks up the stored ir_num among the channels filtered above. If there
                    // is no match, nodeIRChannel is null and the first channel is selected.
                    Models.NodeCode nodeIRChannel = listIRChannel.Find(n => n.codeValue == mNodeUnit.ir_num.ToString());
                    // The spinner is filled again from the full IR_LIST code type, with the
                    // matched key preselected. The channel list filtered above serves only to find
                    // that key.
                    FuncControl.SpinnerCode(Const.eCodeType.IR_LIST, ref cboUnitSeq, this, nodeIRChannel?.Key, false, Const.eAlignH.Left);

                    // mNodeIR is replaced by the record returned for this unit's MAC address and
                    // unit_id. Its ir_product becomes the default product key.
                    mNodeIR = REST.DMLIR.GetInformation("", mNodeUnit.mac_address, "", mNodeUnit.unit_id);
                    FuncControl.SpinnerCode_DefaultKey(Const.eCodeType.IR_PRODUCT, ref cboIRProduct, this, mNodeIR.ir_product, Const.eAlignH.Left, false);
                }
                else
                {
                    // A new IR unit gets the product spinner with an empty default key.
                    FuncControl.SpinnerCode_DefaultKey(Const.eCodeType.IR_PRODUCT, ref cboIRProduct, this, "", Const.eAlignH.Left, false);
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
        }

        /// <summary>
        /// Sets up the 485 IR form. The address comes from the spinner, and for a stored unit the
        /// product, maker, remocon and code are derived from its ir_code.
        /// </summary>
        private void Init485IR()
        {
            try
            {
                layAddress.Visibility = Android.Views.ViewStates.Visible;
                layIRProduct.Visibility = Android.Views.ViewStates.Visible;
                layIRMaker.Visibility = Android.Views.ViewStates.Visible;
                layIRRemocon.Visibility = Android.Views.ViewStates.Visible;
                layIRProduct.Visibility = Android.Views.ViewStates.Visible;
                layIRProduct.Visibility = Android.Views.ViewStates.Visible;
                layIRSignal.Visibility = Android.Views.ViewStates.Visible;
                layIRTest.Visibility = Android.Views.ViewStates.Visible;
                layUseConfirm.Visibility = Android.Views.ViewStates.Visible;
                layRelayRefMac.Visibility = Android.Views.ViewStates.Visible;

                // A new unit's default address is the saved unit_address preference, converted
                // with ExternalMethod.ToInt.
                int iUnitAddress = ExternalMethod.ToInt(FuncSystem.getPreferencesString(this, Const.eSaveKey.unit_address.ToString()));

                if (mNodeUnit != null)
                {
                    // This form passes false as the last argument of Spinner485Addr, where the
                    // relay, inverter and PC-control forms pass true.
                    FuncControl.Spinner485Addr(mListUnit485, ref cboAddress, this, ExternalMethod.ToInt(mNodeUnit.unit_id), 1, 255, false);

                    // The stored ir_code is turned into a string and resolved into its product,
                    // maker, remocon and code. These are copied into the existing mNodeIR, so
                    // mNodeIR must already be set; it is updated in place, not replaced as in
                    // InitIR.
                    Models.NodeIRInfo nodeIRInfo = REST.DMLIR.GetInfoFromIRCode(mNodeUnit.ir_code.ToString());
                    mNodeIR.ir_product = nodeIRInfo.ir_product;
                    mNodeIR.ir_maker = nodeIRInfo.ir_maker;
                    mNodeIR.ir_remocon = nodeIRInfo.ir_remocon;
                    mNodeIR.ir_code = nodeIRInfo.ir_code;
                    // The product decoded from ir_code is the default key for the product spinner.
                    FuncControl.SpinnerCode_DefaultKey(Const.eCodeType.IR_PRODUCT, ref cboIRProduct, this, nodeIRInfo.ir_product, Const.eAlignH.Left, false);
                }
                else
                {
                    // A new unit preselects the saved preference address and starts with no
                    // default product.
                    FuncControl.Spinner485Addr(mListUnit485, ref cboAddress, this, iUnitAddress, 1, 255, false);
                    FuncControl.SpinnerCode_DefaultKey(Const.eCodeType.IR_PRODUCT, ref cboIRProduct, this, "", Const.eAlignH.Left, false);
                }
            }
            catch (Exception ex)
            {
                // An exception at any step, including a null mNodeIR or a failed IR lookup, is
                // only logged, and the rest of the form stays as it was.
                FuncLog.LogWrite(ex, null);
            }
        }
    }
}
