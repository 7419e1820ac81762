/*
 * Updates and deletes an RS-485 unit from the unit-registration activity's form, and closes the
 * activity from the bottom-left menu button. UpdateUnit485 reads the selected combo-box items and
 * text fields, picks per-type values in one switch, then sends everything in a single
 * DMLUnit485.Update call. DeleteUnit485 instead passes the loaded mNodeUnit to DMLUnit485.Delete.
 * Both need mNodeUnit to hold the unit being edited, and both need the form's combo boxes to have
 * selections, because SelectedItem values are cast and dereferenced directly. Each shows the
 * progress bar at the start and hides it only on failure or exception; errors are logged and
 * reported as false.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.App;

using Newtonsoft.Json;

using PelteLin.Common;
using PelteLin.Models;
using PelteLin.REST;

namespace PelteLin.SubActivity.Unit
{
    //##################################### [UnitAdd]: 유닛 등록 Activity #####################################//
    public partial class Add : Activity
    {
        /// <summary>
        /// Per-unit identifiers and settings start as empty strings, so string reads never see
        /// null.
        /// </summary>
        private string mGroupID = string.Empty;
        private string mMacAddress = string.Empty;
        private string mUnitID = string.Empty;
        private string mUnitFunc = string.Empty;
        private string mUnitRegAddr = string.Empty;
        private string mCreateTime = string.Empty;
        private string mUnitType = string.Empty;
        private string mMode = string.Empty;
        private string mIRCode = string.Empty;

        /// <summary>
        /// Node objects and lists are created at construction, so members hold non-null objects
        /// before any data is loaded into them.
        /// </summary>
        private NodeGateway mNodeGateway = new NodeGateway();
        private NodeIR mNodeIR = new NodeIR();
        private List<NodeGatewayRelay> mListRelay = new List<NodeGatewayRelay>();
        private List<NodeUnit485> mListUnit485 = new List<NodeUnit485>();
        private List<NodeIRInfo> mListIRInfo = new List<NodeIRInfo>();

        private NodeCode mNodeIRProduct = new NodeCode();
        private NodeCode mNodeIRMaker = new NodeCode();
        private NodeCode mNodeIRRemocon = new NodeCode();
        private NodeCode mNodeUnitLocation = new NodeCode();
        private NodeCode mNodeUnitType = new NodeCode();
        private NodeUnit485 mNodeAddress = new NodeUnit485();
        private NodeCode mNodeRequestAction = new NodeCode();
        private NodeCode mNodePurposeOfUse = new NodeCode();
        private NodeCode mNodeRelayAction = new NodeCode();
        private NodeCode mNodeMotorDirection = new NodeCode();
        private NodeUnit mNodeUnitRef = new NodeUnit();
        private NodeGatewayRelay mNodeGatewayRelay = new NodeGatewayRelay();

        /// <summary>
        /// mNodeUnit is the unit being edited. UpdateUnit485 sends its unit_id and mac_address as
        /// the record key, and DeleteUnit485 passes the whole object.
        /// </summary>
        private NodeUnit mNodeUnit = new NodeUnit();
        private object mNodeItem = new object();

        //######################### 485 유닛 수정 #########################//
        /// <summary>
        /// Update Unit485
        /// </summary>
        private bool UpdateUnit485(Const.eUnitType peUnitType,string pUnitType,string pUseFlag,Const.eUnitGroup pUnitGroup)
        {
            // Any exception from a null selection or a failed cast falls to the catch below, so
            // the method then returns false instead of throwing.
            try
            {
                FuncSystem.Vibrator(this, 30);
                if (progressBar != null) progressBar.Visibility = ViewStates.Visible;
                
                // The Key of the selected state is sent as the unit's control state.
                NodeCode nodeCtrlState = (NodeCode)cboUnitStateDesc.SelectedItem;
                // The default type comes from the CTRL_485_TYPE dictionary, looked up by the
                // selected type's codeValue. Several cases below replace it with the requested
                // action, which changes the codeValue, codeValue2, codeValue3 and Key that are
                // sent.
                NodeCode nodeUnitType = FuncDictionary.InfoCode(Const.eCodeType.CTRL_485_TYPE, ((NodeCode)cboUnitType.SelectedItem).codeValue);
                NodeUnit nodeRefUnit = new NodeUnit();
                NodeCode nodeRelayType = ((NodeCode)cboRelayType.SelectedItem);
                string strRelayType = nodeRelayType.Key;
                string strUnitName = edtUnitName.Text;
                // The address combo item's text is parsed to an int and is sent back as a string,
                // so the server receives its normalized digits.
                int iAddr = FuncMath.Vali(cboAddress.SelectedItem.ToString());
                string strRefMacAddress = string.Empty;
                int iRelayActionTime = FuncMath.Vali(edtRelayActionTime.Text);
                double dDataMin = FuncMath.ValDouble(edtDataMin.Text);
                double dDataMax = FuncMath.ValDouble(edtDataMax.Text);
                int iRefValueMultiple = 0;

                string strMotorDirection = string.Empty;
                // iMotorSpeed is one numeric slot whose meaning depends on the type. It is a
                // second action time for relays, the decimal point for SM_420, the speed for
                // motors, and the BtnSettingNorth tag for any other type.
                int iMotorSpeed =0;
                int useIRSignal = 0;
                // nodeRefUnit starts as the unit chosen as the reference MAC, and its ref_info and
                // ref_calc are sent. The FND cases replace nodeRefUnit with the display's source unit,
                // but strRefMacAddress and iRefValueMultiple still come from the reference MAC
                // selection.
                nodeRefUnit = ((NodeUnit)cboRelayRefMac.SelectedItem);
                strRefMacAddress = nodeRefUnit.mac_address;
                // The multiple is derived from the reference unit together with the raw text of
                // edtRefValue.
                iRefValueMultiple = FuncNodeUnit.GetRefValueaMultiple(nodeRefUnit,edtRefValue.Text);
                switch (peUnitType)
                {
                    // Relay-style types fill the shared slot from the second action-time field.
                    case Const.eUnitType.RELAY_CONTROL:
                    case Const.eUnitType.RM_30L:
                    case Const.eUnitType.MC_220:
                    case Const.eUnitType.PC_CONTROL:
                        iMotorSpeed = ExternalMethod.ToInt(edtRelayActionTime2.Text);
                        break;
                    case Const.eUnitType.RM_5C2:
                    case Const.eUnitType.WANGJO_RELAY8:
                    case Const.eUnitType.LSLV_G100:
                    case Const.eUnitType.DI_W06:
                    case Const.eUnitType.DI_D04:
                    case Const.eUnitType.CONOTEC_TEMP:
                    case Const.eUnitType.CONOTEC_TEMP_HUMI:
                    case Const.eUnitType.ENVIRONMENTAL_MON:
                    case Const.eUnitType.FOX_2001FR:
                    case Const.eUnitType.ENV_TEMP_HUMI:
                    case Const.eUnitType.SM_BCT:
                    case Const.eUnitType.AUTONICS_THD:
                    case Const.eUnitType.IS_TM_485_NH_200:
                    case Const.eUnitType.KD5870B:
                    case Const.eUnitType.CNT_TM100:
                    case Const.eUnitType.CNT_TMC100:
                    case Const.eUnitType.FOX_300AR1:
                    case Const.eUnitType.EC10_SOIL_C:
                    case Const.eUnitType.FS_600R:
                    case Const.eUnitType.JF_PRESSURE:
                    case Const.eUnitType.CWT_SAQ:
                    case Const.eUnitType.PYR20:
                    case Const.eUnitType.ALS20:
                    case Const.eUnitType.P5507:
                    case Const.eUnitType.ECTHNKPH_N01_TR_2:
                    case Const.eUnitType.RS_CO2_N01_2:
                    case Const.eUnitType.pE_200A:
                    case Const.eUnitType.DSFOX_XR10:
                    case Const.eUnitType.FOX_8300R1:
                    case Const.eUnitType.ZL_7850R:
                    case Const.eUnitType.SM7870B:
                    case Const.eUnitType.ZTS_300AL_RA_N01:
                    case Const.eUnitType.PE_300:
                    case Const.eUnitType.GTX32C:
                    case Const.eUnitType.GTX50:
                    case Const.eUnitType.SM_HUMI:
                    case Const.eUnitType.FTM01:
                    case Const.eUnitType.ICTS_TEMP:
                        // For these sensor types, a chosen request action replaces nodeUnitType
                        // entirely. With no selection, the dictionary lookup from the unit-type
                        // combo stays in use.
                        if (((NodeCode)cboRequestAction.SelectedItem) != null)
                        {
                            nodeUnitType = ((NodeCode)cboRequestAction.SelectedItem);
                        }
                        break;
                    case Const.eUnitType.SM_420:
                        if (((NodeCode)cboRequestAction.SelectedItem) != null)
                        {
                            nodeUnitType = ((NodeCode)cboRequestAction.SelectedItem);
                        }
                            // Unlike the request action, the decimal point is read without a null
                            // check, so SM_420 needs a selection in cboDecimalPoint.
                            iMotorSpeed = ExternalMethod.ToInt(((NodeCode)cboDecimalPoint.SelectedItem).codeValue);
                        break;
                    case Const.eUnitType.IR_1CH:
                        // The ir_code of the selected IR signal is sent as useIRSignal, and every
                        // other type sends 0.
                        NodeIRInfo nodeIRInfo = (NodeIRInfo)cboIRSignal.SelectedItem;
                        useIRSignal = nodeIRInfo.ir_code;
                        break;
                    case Const.eUnitType.MOTOR_CONTROL:
                    case Const.eUnitType.MOTOR_MTC485_DC:
                    case Const.eUnitType.MOTOR_MTC485_AC:
                    case Const.eUnitType.MT_5AC:
                    case Const.eUnitType.MT_5DC:
                    case Const.eUnitType.MT_FDC:
                    case Const.eUnitType.MT_8DC:
                        // For motors, the direction is the Key of the cboRelayAction selection and
                        // the speed is the codeValue of the cboMotorDirection selection. The
                        // direction may still be overwritten by the action-type check after the
                        // switch.
                        if (((NodeCode)cboRelayAction.SelectedItem) != null)
                        {
                            strMotorDirection = ((NodeCode)cboRelayAction.SelectedItem).Key;
                        }
                        iMotorSpeed = ExternalMethod.ToInt(((NodeCode)cboMotorDirection.SelectedItem).codeValue);
                        break;
                    case Const.eUnitType.FND_4DIGIT:
                        // For a 4-digit display, the reference info and calculation are built on
                        // the unit it shows, not on the reference-MAC unit.
                        nodeRefUnit = (NodeUnit)cboUnitFND.SelectedItem;

                        #region 기준값
                        // Only IN and UNIT485 sources fill the reference fields, and other
                        // locations keep whatever nodeRefUnit already holds. For example, a UNIT485
                        // source with iUnit_id 3, function 4 and req_start_address 100 gives
                        // ref_info_address 3, ref_info_function 4 and ref_info_start_address 100.
                        switch(nodeRefUnit.eUnitLocation)
                        {
                            case Const.eUnitLocation.IN:
                                nodeRefUnit.ref_info_address = 0;
                                nodeRefUnit.ref_info_sensorType = nodeRefUnit.function;
                                nodeRefUnit.ref_info_sensorNum = nodeRefUnit.address;
                                break;
                            case Const.eUnitLocation.UNIT485:
                                nodeRefUnit.ref_info_address = nodeRefUnit.iUnit_id;
                                nodeRefUnit.ref_info_function = nodeRefUnit.function;
                                nodeRefUnit.ref_info_start_address = nodeRefUnit.req_start_address;
                                break;
                        }
                        #endregion

                        #region 계산공식
                        // The operation enum is stored as its integer value, and the operand text
                        // becomes an int through ExternalMethod.ToInt.
                        NodeArithmeticOperation op = (NodeArithmeticOperation)cboArithmeticOperation.SelectedItem;
                        nodeRefUnit.ref_calc_arithmeticOperation = (int)op.eArithmeticOperation;
                        nodeRefUnit.ref_calc_arithmeticOperationValue = ExternalMethod.ToInt(edtArithmeticOperationValue.Text);
                        #endregion

                        break;

                    case Const.eUnitType.FND_6DIGIT:

                        // The 6-digit display repeats the same reference and formula steps as the
                        // 4-digit case. Any change to one case should be mirrored in the other.
                        nodeRefUnit = (NodeUnit)cboUnitFND.SelectedItem;

                        #region 기준값
                        switch (nodeRefUnit.eUnitLocation)
                        {
                            case Const.eUnitLocation.IN:
                                nodeRefUnit.ref_info_address = 0;
                                nodeRefUnit.ref_info_sensorType = nodeRefUnit.function;
                                nodeRefUnit.ref_info_sensorNum = nodeRefUnit.address;
                                break;
                            case Const.eUnitLocation.UNIT485:
                                nodeRefUnit.ref_info_address = nodeRefUnit.iUnit_id;
                                nodeRefUnit.ref_info_function = nodeRefUnit.function;
                                nodeRefUnit.ref_info_start_address = nodeRefUnit.req_start_address;
                                break;
                        }
                        #endregion

                        #region 계산공식
                        NodeArithmeticOperation op2 = (NodeArithmeticOperation)cboArithmeticOperation.SelectedItem;
                        nodeRefUnit.ref_calc_arithmeticOperation = (int)op2.eArithmeticOperation;
                        nodeRefUnit.ref_calc_arithmeticOperationValue = ExternalMethod.ToInt(edtArithmeticOperationValue.Text);
                        #endregion

                        break;
                    default:
                        // Types not listed above still take a chosen request action, then read the
                        // north-setting button's Tag into the shared slot.
                        if (((NodeCode)cboRequestAction.SelectedItem) != null)
                        {
                            nodeUnitType = ((NodeCode)cboRequestAction.SelectedItem);
                        }
					    iMotorSpeed = FuncMath.Vali(BtnSettingNorth.Tag);
						break;
                }

                // Each switch becomes "Y" or "N" for the request.
                string strUseConfirm = this.swUseConfirm.Checked?"Y":"N";
                string strUseFadeIn = this.swUseFadeIn.Checked?"Y":"N";
                // Action unit types are the UNIT_TYPE codes whose codeValue2 equals the ACTION
                // group name.
                List<NodeCode> listNodeCodeAction = BeanFactory.Info.listCode.Where(i => i.codeType == Const.eCodeType.UNIT_TYPE.ToString() && i.codeValue2 == Const.eUnitTypeGroup.ACTION.ToString()).ToList();
                List<NodeCode> listNodeCode = listNodeCodeAction.Where(n =>n.codeValue==nodeUnitType.Key).ToList();
                // When the final type Key is an action type or one of the five V_485 variants,
                // strMotorDirection is replaced with the cboRelayAction Key. This runs after the
                // switch, so it overrides a motor direction set there. For example, if
                // nodeUnitType.Key were "V_485_2", the relay action Key would be sent whatever the
                // unit type is.
                if (listNodeCode.Count > 0 || nodeUnitType.Key == Const.eUnitType.V_485.ToString() || nodeUnitType.Key == Const.eUnitType.V_485_2.ToString() || nodeUnitType.Key == Const.eUnitType.V_485_LEN2.ToString() || nodeUnitType.Key == Const.eUnitType.V_485_SAVE.ToString() || nodeUnitType.Key == Const.eUnitType.V_485_SAVE_2.ToString())
                {
                    // This read has no null check, so matching types need a selection in
                    // cboRelayAction.
                    strMotorDirection = ((NodeCode)cboRelayAction.SelectedItem).Key;
                }

                // The arguments are positional, so their order must match Update's parameter list.
                // A true result returns at once and leaves the progress bar visible.
                if (PelteLin.REST.DMLUnit485.Update(mNodeUnit.unit_id, mNodeUnit.mac_address
                                                , iAddr.ToString(), nodeUnitType.codeValue, nodeUnitType.codeValue2, nodeUnitType.codeValue3, strUnitName, pUnitGroup.ToString(), nodeUnitType.Key, strRelayType, nodeCtrlState.Key
                                                , iRelayActionTime.ToString(), iMotorSpeed.ToString(), strUseConfirm, strUseFadeIn, strMotorDirection, strRefMacAddress
                                                , dDataMin.ToString(), dDataMax.ToString(), nodeRefUnit.ref_info, nodeRefUnit.ref_calc, iRefValueMultiple, useIRSignal))
                    return true;

                // On a false result from the server call, the progress bar is hidden and an alert
                // is shown.
                if (progressBar != null) progressBar.Visibility = ViewStates.Gone;
                FuncLog.Alert(this, "실패");
                return false;
            }
            catch (Exception ex) { FuncLog.LogWrite(ex, null); }
            // This point is reached only after a logged exception, and no alert is shown on this
            // path.
            if (progressBar != null) progressBar.Visibility = ViewStates.Gone;
            return false;
        }
        //######################### 485 유닛 삭제 #########################//
        /// <summary>
        /// DeleteUnit485
        /// </summary>
        private bool DeleteUnit485(Const.eUnitType peUnitType,string pUnitType,string pUseFlag,Const.eUnitGroup pUnitGroup)
        {
            try
            {
                // The vibration and progress bar give feedback before the delete request.
                FuncSystem.Vibrator(this, 30);
                if (progressBar != null) progressBar.Visibility = ViewStates.Visible;
                
                NodeCode nodeCtrlState = (NodeCode)cboUnitStateDesc.SelectedItem;
                NodeCode nodeUnitType = FuncDictionary.InfoCode(Const.eCodeType.CTRL_485_TYPE, ((NodeCode)cboUnitType.SelectedItem).codeValue);
                string strUnitName = edtUnitName.Text;
                int iAddr = FuncMath.Vali(cboAddress.SelectedItem.ToString());
                int iRelayActionTime = FuncMath.Vali(edtRelayActionTime.Text);
                string strUseConfirm = this.swUseConfirm.Checked?"Y":"N";
                string strUseFadeIn = this.swUseFadeIn.Checked?"Y":"N";

                string strRelayType = string.Empty;
                if (mNodeUnit.eUnitType == Const.eUnitType.RELAY_CONTROL
                    || mNodeUnit.eUnitType == Const.eUnitType.RM_30L
                    || mNodeUnit.eUnitType == Const.eUnitType.MC_220
                    || mNodeUnit.eUnitType == Const.eUnitType.RM_5C2
                    || mNodeUnit.eUnitType == Const.eUnitType.WANGJO_RELAY8
                    || mNodeUnit.eUnitType == Const.eUnitType.LSLV_G100
                    || mNodeUnit.eUnitType == Const.eUnitType.PC_CONTROL)
                {
                    // Relay-family units take their relay type from the Key of the cboRelayAction
                    // selection.
                    strRelayType = ((NodeCode)cboRelayAction.SelectedItem).Key;
                }


                // The delete request is built from mNodeUnit as it was loaded, not from the
                // current form values.
                if (PelteLin.REST.DMLUnit485.Delete(mNodeUnit))
                    return true;

                // Unlike the update path, a failed delete hides the progress bar without an alert.
                if (progressBar != null) progressBar.Visibility = ViewStates.Gone;
                return false;
            }
            catch (Exception ex) { FuncLog.LogWrite(ex, null); }
            // This point is reached only after a logged exception.
            if (progressBar != null) progressBar.Visibility = ViewStates.Gone;
            return false;
        }


        //bottom nav
        #region BTN_LEFT

        private void BtnMenuLeft_Click(object sender, EventArgs e)
        {
            try
            {

                // The short vibration gives tactile feedback for the button press.
                FuncSystem.Vibrator(this, 30);

                // The result is set before Finish, so the starting activity receives Ok in its
                // result callback.
                SetResult(Result.Ok);

                Finish();

            }
            catch (Exception ex) 
            { 
                // An exception here is logged and the activity stays open.
                FuncLog.LogWrite(ex, null); 
            }
        }

        #endregion
        //##########################end############################//

    }

}
