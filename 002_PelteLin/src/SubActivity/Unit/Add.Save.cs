/*
 * Turns the selections in the Add activity's form into server calls that register, change or
 * remove units on the gateway held in mNodeGateway. Relay IO channels are saved through
 * DMLRelay.Update, RS-485 units through DMLUnit485.Add, and IR channels through DMLIR. Each of
 * these paths reads the same shared widgets: the unit name, the confirm and fade-in switches, and
 * the reference unit in cboRelayRefMac. For RELAY units, both the add and the update path send a
 * SET_IO command for the chosen button action before the settings are saved. Update and delete
 * work on the unit already loaded in mNodeUnit. Every method returns true only when its server
 * call reports success, logs any exception and returns false, and most of them hide progressBar
 * when they fail.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Newtonsoft.Json;
using Android.Graphics;
using Android.Content.PM;

using ZXing;
using Android.InputMethodServices;
using PelteLin.Common;
using PelteLin.REST;
using Model = PelteLin.Models;

namespace PelteLin.SubActivity.Unit
{
    public partial class Add : Activity
    {
        /// <summary>
        /// Adds a gateway IO channel as a unit and returns true only when DMLRelay.Update succeeds.
        /// For relaySeq 90 and up, the tempHumiType update must also succeed. An exception is
        /// logged and gives false, and on that path progressBar is left as it is.
        /// </summary>
        private bool AddIO(Const.eUnitType pUnitType, Const.eUnitGroup pUnitGroup)
        {
            try
            {
                // In this mode cboUnitSeq must hold NodeGatewayRelay items, since the channel's
                // macAddress, relaySeq and addr are read from it. AddIR casts the same combo to
                // NodeCode instead.
                Model.NodeGatewayRelay nodeRelay = (Model.NodeGatewayRelay)cboUnitSeq.SelectedItem;
                Model.NodeCode purposeOfUse = (Model.NodeCode)cboPurposeOfUse.SelectedItem;
                Model.NodeCode stateDesc = (Model.NodeCode)cboUnitStateDesc.SelectedItem;

                Model.NodeUnit nodeUnit = new Model.NodeUnit();
                string mac = string.Empty;
                int nRefValueaMultiple = 0;

                Model.NodeCode relayType = (Model.NodeCode)(cboRelayType.SelectedItem);
                string relayTypeKey = relayType.Key;
                string unitName = edtUnitName.Text;
                // Both switches are sent to the server as the strings "Y" or "N", not as booleans.
                string useComfirm = swUseConfirm.Checked ? "Y" : "N";
                string useFadeIn = swUseFadeIn.Checked ? "Y" : "N";
                int relayActionTime = FuncMath.Vali(edtRelayActionTime.Text);
                // For a gateway whose deviceModel is "HUGEN", the typed name is dropped and the
                // controller name is saved in its place.
                if (mNodeGateway.deviceModel == "HUGEN")
                {
                    unitName = mNodeGateway.controllerName;
                }
                // The reference unit picked in cboRelayRefMac supplies the mac that is passed
                // twice to Update, along with ref_info and ref_calc. nRefValueaMultiple is derived
                // from that unit and the text in edtRefValue.
                nodeUnit = (Model.NodeUnit)(cboRelayRefMac.SelectedItem);
                mac = nodeUnit.mac_address;
                nRefValueaMultiple = FuncNodeUnit.GetRefValueaMultiple(nodeUnit, edtRefValue.Text);
                if (pUnitType == Const.eUnitType.RELAY)
                {
                    // The selected action's codeValue is parsed into an eRelayActinoRM30L value,
                    // which decides whether an IO command is sent before saving.
                    Const.eRelayActinoRM30L enRelayActionType = ExternalMethod.ParseEnum<Const.eRelayActinoRM30L>(((Model.NodeCode)cboRelayAction.SelectedItem).codeValue);

                    // The value sent with SET_IO depends on both the action and the contact type.
                    // BUTTON_ON sends 1 for NC and 0 for NO, and BUTTON_OFF sends the reverse. Any
                    // other action, or a relay type other than NC or NO, sends no command.
                    if (enRelayActionType == Const.eRelayActinoRM30L.BUTTON_ON)
                    {
                        if (relayTypeKey == Const.eRelayType.NC.ToString())
                        {
                            DMLGateway.CommandController(nodeRelay.macAddress, Const.eCMDPowerController.SET_IO,
                                nodeRelay.relaySeq, 1, "");
                        }
                        else if (relayTypeKey == Const.eRelayType.NO.ToString())
                        {
                            DMLGateway.CommandController(nodeRelay.macAddress, Const.eCMDPowerController.SET_IO, nodeRelay.relaySeq, 0, "");
                        }
                    }
                    else if (enRelayActionType == Const.eRelayActinoRM30L.BUTTON_OFF)
                    {
                        if (relayTypeKey == Const.eRelayType.NC.ToString())
                        {
                            DMLGateway.CommandController(nodeRelay.macAddress, Const.eCMDPowerController.SET_IO,
                                nodeRelay.relaySeq, 0, "");
                        }
                        else if (relayTypeKey == Const.eRelayType.NO.ToString())
                        {
                            DMLGateway.CommandController(nodeRelay.macAddress, Const.eCMDPowerController.SET_IO, nodeRelay.relaySeq, 1, "");
                        }
                    }

                }

                // As in UpdateIO, only RELAY units store the action time multiplied by 100, so 5 is
                // stored as 500, and save the action chosen in cboRelayAction. The use flag is
                // always "Y" when adding.
                bool bRes = DMLRelay.Update(mNodeGateway.mac_address, nodeRelay.relaySeq.ToString(), nodeRelay.addr.ToString(),
                                        unitName, relayTypeKey, pUnitType == Const.eUnitType.RELAY ? relayActionTime * 100 : relayActionTime, 16, stateDesc.Key, mac, "Y", useComfirm, useFadeIn,
                                        pUnitGroup.ToString(), pUnitType.ToString(), pUnitType == Const.eUnitType.RELAY ? ((Model.NodeCode)cboRelayAction.SelectedItem).Key : purposeOfUse.Key, mac, nodeUnit.ref_info, nodeUnit.ref_calc, nRefValueaMultiple);
                // 온습도 구분
                if (bRes == true)
                {
                    // relaySeq 90 and up points at one character of tempHumiType. The index is
                    // relaySeq - 90, so seq 93 replaces the character at index 3 with codeValue2
                    // and keeps everything before and after it. The index must fall inside the
                    // string. Otherwise Substring throws and the catch returns false.
                    if (nodeRelay.relaySeq >= 90)
                    {
                        int nIndex = nodeRelay.relaySeq - 90;
                        string strFront = mNodeGateway.tempHumiType.Substring(0, nIndex);
                        string strNext = mNodeGateway.tempHumiType.Substring(nIndex + 1);
                        // tempHumiType on mNodeGateway changes in memory only once the server
                        // has taken it.
                        string strTempHumiType = strFront + purposeOfUse.codeValue2 + strNext;
                        // The new string goes to the server first. Only a true result updates the
                        // in-memory copy.
                        bool bTempHumi = DMLGateway.UpdateContollerTempHumiType(mNodeGateway.mac_address, strTempHumiType);
                        if (bTempHumi) mNodeGateway.tempHumiType = strTempHumiType;
                        // On this path the return value comes from the tempHumiType update, so a
                        // saved relay can still report false.
                        return bTempHumi;
                    }

                    return true;
                }
                else
                {
                    // Only this failure branch hides progressBar. Both success paths leave it as
                    // it is.
                    if (progressBar != null)
                    {
                        progressBar.Visibility = ViewStates.Gone;
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
            return false;
        }
        /// <summary>
        /// Registers an RS-485 unit at the address chosen in cboAddress through DMLUnit485.Add.
        /// pUnitType selects the default state code from the CTRL_485_TYPE dictionary, while
        /// peUnitType decides which extra widgets feed the request. Every exit, including the
        /// exception path, hides progressBar. Success also shows a toast.
        /// </summary>
        private bool AddUnit485(Const.eUnitType peUnitType, string pUnitType, Const.eUnitGroup pUnitGroup)
        {
            try
            {
                Model.NodeCode stateDesc = (Model.NodeCode)cboUnitStateDesc.SelectedItem;
                // This is the default request code. The switch below may replace it with the
                // cboRequestAction selection. Its codeValue, codeValue2 and codeValue3 are all
                // passed to Add, and its Key decides whether relayAction is filled.
                Model.NodeCode unitStateCode = FuncDictionary.InfoCode(Const.eCodeType.CTRL_485_TYPE, pUnitType);

                Model.NodeUnit nodeUnit = new Model.NodeUnit();
                Model.NodeCode relayType = (Model.NodeCode)cboRelayType.SelectedItem;
                string relayTypeKey = relayType.Key;
                string unitName = edtUnitName.Text;
                // The unit sequence is taken from the address combo's item text, not from the
                // selected index.
                int unitSeq = FuncMath.Vali(cboAddress.SelectedItem.ToString());
                string mac = string.Empty;
                int relayActionTime = FuncMath.Vali(edtRelayActionTime.Text);
                // maxRetryCount always stays 0. turnOnTime and ir also stay 0 unless a case in the
                // switch sets them.
                int maxRetryCount = 0;
                int turnOnTime = 0;
                int ir = 0;
                // mac is always taken from this reference unit, even for the FND cases that later
                // swap nodeUnit for another unit.
                nodeUnit = (Model.NodeUnit)cboRelayRefMac.SelectedItem;
                mac = nodeUnit.mac_address;
                // 유닛타입별 추가 정보가 필요한 경우
                switch (peUnitType)
                {
                    // Relay-style controllers read turnOnTime from the second action-time box.
                    case Const.eUnitType.RELAY_CONTROL:
                    case Const.eUnitType.RM_30L:
                    case Const.eUnitType.MC_220:
                    case Const.eUnitType.PC_CONTROL:
                        turnOnTime = ExternalMethod.ToInt(edtRelayActionTime2.Text);
                        break;
                    // For these models, a selection in the request action combo replaces the
                    // dictionary code. With nothing selected, the code from InfoCode stays.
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
                        if (cboRequestAction.SelectedItem != null)
                        {
                            unitStateCode = (Model.NodeCode)cboRequestAction.SelectedItem;
                        }
                        break;
                    // An IR channel carries the code of the selected IR signal, and its turnOnTime
                    // stays 0.
                    case Const.eUnitType.IR_1CH:
                        Model.NodeIRInfo ir_info = (Model.NodeIRInfo)cboIRSignal.SelectedItem;
                        ir = ir_info.ir_code;
                        break;
                    // For motor units, turnOnTime carries the numeric codeValue of the chosen
                    // motor direction rather than a time.
                    case Const.eUnitType.MOTOR_CONTROL:
                    case Const.eUnitType.MOTOR_MTC485_DC:
                    case Const.eUnitType.MOTOR_MTC485_AC:
                    case Const.eUnitType.MT_5AC:
                    case Const.eUnitType.MT_5DC:
                    case Const.eUnitType.MT_FDC:
                    case Const.eUnitType.MT_8DC:
                        turnOnTime = ExternalMethod.ToInt(((Model.NodeCode)cboMotorDirection.SelectedItem).codeValue);
                        break;
                    // SM_420 takes both the optional request action and the decimal-point setting.
                    // The decimal point is carried in turnOnTime.
                    case Const.eUnitType.SM_420:
                        if (cboRequestAction.SelectedItem != null)
                        {
                            unitStateCode = (Model.NodeCode)cboRequestAction.SelectedItem;
                        }
                        turnOnTime = ExternalMethod.ToInt(((Model.NodeCode)cboDecimalPoint.SelectedItem).codeValue);
                        break;
                    // nodeUnit is swapped for the unit chosen in cboUnitFND. Its ref_info fields
                    // are filled to point at that source before ref_info and ref_calc are read for
                    // Add. An IN unit is addressed by sensor type and number with address 0, and a
                    // UNIT485 unit by its unit id, function and start address. Any other location
                    // leaves those fields unchanged.
                    case Const.eUnitType.FND_4DIGIT:
                        nodeUnit = (Model.NodeUnit)(cboUnitFND.SelectedItem);
                        switch (nodeUnit.eUnitLocation)
                        {
                            case Const.eUnitLocation.IN:
                                nodeUnit.ref_info_address = 0;
                                nodeUnit.ref_info_sensorType = nodeUnit.function;
                                nodeUnit.ref_info_sensorNum = nodeUnit.address;
                                break;
                            case Const.eUnitLocation.UNIT485:
                                nodeUnit.ref_info_address = nodeUnit.iUnit_id;
                                nodeUnit.ref_info_function = nodeUnit.function;
                                nodeUnit.ref_info_start_address = nodeUnit.req_start_address;
                                break;
                        }
                        // The arithmetic operation is stored as the integer value of its enum,
                        // with its operand parsed from edtArithmeticOperationValue.
                        Model.NodeArithmeticOperation arithmeticOperation = (Model.NodeArithmeticOperation)cboArithmeticOperation.SelectedItem;
                        nodeUnit.ref_calc_arithmeticOperation = (int)arithmeticOperation.eArithmeticOperation;
                        nodeUnit.ref_calc_arithmeticOperationValue = ExternalMethod.ToInt(edtArithmeticOperationValue.Text);
                        break;
                    // Uses the same source mapping and arithmetic fields as FND_4DIGIT.
                    case Const.eUnitType.FND_6DIGIT:
                        nodeUnit = (Model.NodeUnit)(cboUnitFND.SelectedItem);
                        switch (nodeUnit.eUnitLocation)
                        {
                            case Const.eUnitLocation.IN:
                                nodeUnit.ref_info_address = 0;
                                nodeUnit.ref_info_sensorType = nodeUnit.function;
                                nodeUnit.ref_info_sensorNum = nodeUnit.address;
                                break;
                            case Const.eUnitLocation.UNIT485:
                                nodeUnit.ref_info_address = nodeUnit.iUnit_id;
                                nodeUnit.ref_info_function = nodeUnit.function;
                                nodeUnit.ref_info_start_address = nodeUnit.req_start_address;
                                break;
                        }
                        Model.NodeArithmeticOperation arithmeticOperation2 = (Model.NodeArithmeticOperation)cboArithmeticOperation.SelectedItem;
                        nodeUnit.ref_calc_arithmeticOperation = (int)arithmeticOperation2.eArithmeticOperation;
                        nodeUnit.ref_calc_arithmeticOperationValue = ExternalMethod.ToInt(edtArithmeticOperationValue.Text);
                        break;
                    // Any type not listed takes the optional request action, and takes turnOnTime
                    // from the Tag of BtnSettingNorth.
                    default:
                        if (cboRequestAction.SelectedItem != null)
                        {
                            unitStateCode = (Model.NodeCode)cboRequestAction.SelectedItem;
                        }
                        turnOnTime = FuncMath.Vali(BtnSettingNorth.Tag);
                        break;
                }
                string useConfirm = swUseConfirm.Checked ? "Y" : "N";
                string fadeIn = swUseFadeIn.Checked ? "Y" : "N";
                string relayAction = string.Empty;
                // relayAction is filled only when the effective state code's Key names one of
                // these relay or V_485 types. Because unitStateCode may come from
                // cboRequestAction, the test follows that selection, not peUnitType. For every
                // other unit an empty string is sent.
                if (unitStateCode.Key == Const.eUnitType.RELAY_CONTROL.ToString() ||
                    unitStateCode.Key == Const.eUnitType.RM_30L.ToString() ||
                    unitStateCode.Key == Const.eUnitType.MC_220.ToString() ||
                    unitStateCode.Key == Const.eUnitType.RM_5C2.ToString() ||
                    unitStateCode.Key == Const.eUnitType.WANGJO_RELAY8.ToString() ||
                    unitStateCode.Key == Const.eUnitType.PC_CONTROL.ToString() ||
                    unitStateCode.Key == Const.eUnitType.LSLV_G100.ToString() ||
                    unitStateCode.Key == Const.eUnitType.V_485.ToString() ||
                    unitStateCode.Key == Const.eUnitType.V_485_2.ToString() ||
                    unitStateCode.Key == Const.eUnitType.V_485_LEN2.ToString() ||
                    unitStateCode.Key == Const.eUnitType.V_485_SAVE.ToString() ||
                    unitStateCode.Key == Const.eUnitType.V_485_SAVE_2.ToString())
                {
                    relayAction = ((Model.NodeCode)cboRelayAction.SelectedItem).Key;
                }
                // relayActionTime is sent as typed, with no scaling, unlike the ×100 applied to
                // RELAY channels in AddIO and UpdateIO.
                if (DMLUnit485.Add(mNodeGateway.mac_address, unitSeq.ToString(), unitStateCode.codeValue, unitStateCode.codeValue2, unitStateCode.codeValue3,
                                    unitName, pUnitGroup.ToString(), pUnitType, relayTypeKey, stateDesc.Key, relayActionTime.ToString(),
                                    turnOnTime.ToString(), useConfirm, fadeIn, relayAction, mac, "0", "0",
                                    nodeUnit.ref_info, nodeUnit.ref_calc,
                                    maxRetryCount, ir))
                {
                    if (progressBar != null)
                    {
                        progressBar.Visibility = ViewStates.Gone;
                    }
                    FuncLog.ToastShort(this, "통신UNIT 등록 완료");
                    return true;
                }
                if (progressBar != null)
                {
                    progressBar.Visibility = ViewStates.Gone;
                }
                return false;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
            if (progressBar != null)
            {
                progressBar.Visibility = ViewStates.Gone;
            }
            return false;
        }

        /// <summary>
        /// Adds an IR channel unit by binding the code of the signal chosen in cboIRSignal to the
        /// channel selected in cboUnitSeq, together with the shared name, confirm flag and
        /// reference unit. pUnitType and pUnitGroup are sent as their enum names. Success shows a
        /// toast, failure an alert, and every exit hides progressBar.
        /// </summary>
        private bool AddIR(Const.eUnitType pUnitType, Const.eUnitGroup pUnitGroup)
        {
            try
            {
                if (progressBar != null)
                {
                    progressBar.Visibility = ViewStates.Visible;
                }
                // In IR mode cboUnitSeq holds NodeCode items, and the channel number is their Key
                // converted with ExternalMethod.ToInt.
                Model.NodeCode irChannel = (Model.NodeCode)cboUnitSeq.SelectedItem;

                Model.NodeIRInfo irInfo = (Model.NodeIRInfo)cboIRSignal.SelectedItem;

                Model.NodeUnit nodeUnit = new Model.NodeUnit();
                string mac = string.Empty;
                int nRefValueaMultiple = 0;

                nodeUnit = (Model.NodeUnit)(cboRelayRefMac.SelectedItem);
                mac = nodeUnit.mac_address;
                // The reference unit and its multiple are derived the same way as in AddIO, so an
                // IR unit can carry the same reference settings.
                nRefValueaMultiple = FuncNodeUnit.GetRefValueaMultiple(nodeUnit, edtRefValue.Text);

                string unitName = edtUnitName.Text;
                string useConfirm = swUseConfirm.Checked ? "Y" : "N";
                string useFadeIn = swUseFadeIn.Checked ? "Y" : "N";

                bool bRes = DMLIR.AddFromIRInfo(mNodeGateway.mac_address, irInfo.ir_code, string.Empty,
                    ExternalMethod.ToInt(irChannel.Key), unitName, useConfirm,
                     pUnitType.ToString(), pUnitGroup.ToString(), mac, nodeUnit.ref_info, nodeUnit.ref_calc, nRefValueaMultiple);

                if (bRes)
                {
                    if (progressBar != null)
                    {
                        progressBar.Visibility = ViewStates.Gone;
                    }
                    FuncLog.ToastShort(this, "IR 등록 완료");
                    return true;
                }
                if (progressBar != null)
                {
                    progressBar.Visibility = ViewStates.Gone;
                }
                FuncLog.Alert(this, "IR 등록 실패");
                return false;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
            if (progressBar != null)
            {
                progressBar.Visibility = ViewStates.Gone;
            }
            return false;
        }

        /// <summary>
        /// Rewrites the IR unit already loaded in mNodeUnit with the current form values. Success
        /// shows a toast, failure an alert, and every exit hides progressBar.
        /// </summary>
        private bool UpdateIR()
        {
            try
            {
                FuncSystem.Vibrator(this, 30);
                if (progressBar != null)
                {
                    progressBar.Visibility = ViewStates.Visible;
                }
                Model.NodeCode irChannel = (Model.NodeCode)cboUnitSeq.SelectedItem;

                Model.NodeIRInfo irInfo = (Model.NodeIRInfo)cboIRSignal.SelectedItem;

                Model.NodeUnit nodeUnit = new Model.NodeUnit();
                string mac = string.Empty;
                int nRefValueaMultiple = 0;

                nodeUnit = (Model.NodeUnit)(cboRelayRefMac.SelectedItem);
                mac = nodeUnit.mac_address;
                nRefValueaMultiple = FuncNodeUnit.GetRefValueaMultiple(nodeUnit, edtRefValue.Text);

                string unitName = edtUnitName.Text;
                string useConfirm = swUseConfirm.Checked ? "Y" : "N";
                string useFadeIn = swUseFadeIn.Checked ? "Y" : "N";

                // The unit is found by mNodeUnit's mac_address and unit_id, not by mNodeGateway,
                // so mNodeUnit must already hold the unit being edited.
                bool bRes = DMLIR.Update(mNodeUnit.mac_address, mNodeUnit.unit_id, irInfo.ir_code,
                                           ExternalMethod.ToInt(irChannel.Key),
                                           unitName, 13,
                                           useConfirm, mac, nodeUnit.ref_info, nodeUnit.ref_calc, nRefValueaMultiple);
                if (bRes)
                {
                    if (progressBar != null)
                    {
                        progressBar.Visibility = ViewStates.Gone;
                    }
                    FuncLog.ToastShort(this, "IR 수정 완료");
                    return true;
                }
                if (progressBar != null)
                {
                    progressBar.Visibility = ViewStates.Gone;
                }
                FuncLog.Alert(this, "IR 수정 실패");
                return false;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
            if (progressBar != null)
            {
                progressBar.Visibility = ViewStates.Gone;
            }
            return false;
        }

        /// <summary>
        /// Removes the IR unit held in mNodeUnit by its mac, id and type. No form values are read,
        /// so what the widgets show does not matter. Every exit hides progressBar.
        /// </summary>
        private bool DeleteIR()
        {
            try
            {
                FuncSystem.Vibrator(this, 30);
                if (progressBar != null)
                {
                    progressBar.Visibility = ViewStates.Visible;
                }

                bool bRes = DMLIR.Delete(mNodeUnit.mac_address, mNodeUnit.unit_id, mNodeUnit.unit_type);
                if (bRes)
                {
                    if (progressBar != null)
                    {
                        progressBar.Visibility = ViewStates.Gone;
                    }
                    FuncLog.ToastShort(this, "IR 삭제 완료");
                    return true;
                }
                if (progressBar != null)
                {
                    progressBar.Visibility = ViewStates.Gone;
                }
                FuncLog.Alert(this, "IR 삭제 실패");
                return false;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
            if (progressBar != null)
            {
                progressBar.Visibility = ViewStates.Gone;
            }
            return false;
        }

        /// <summary>
        /// Saves changes to an existing IO channel through DMLRelay.Update. The call is keyed by
        /// the relay's own macAddress, where AddIO uses mNodeGateway's. pUseFlag is passed through
        /// as the use flag. Success returns true and leaves progressBar visible, while failure
        /// hides it and shows an alert.
        /// </summary>
        private bool UpdateIO(string pUseFlag, Const.eUnitGroup pUnitGroup)
        {
            try
            {
                FuncSystem.Vibrator(this, 30);
                if (progressBar != null)
                {
                    progressBar.Visibility = ViewStates.Visible;
                }
                Model.NodeGatewayRelay nodeRelay = (Model.NodeGatewayRelay)cboUnitSeq.SelectedItem;

                Model.NodeCode purposeOfUse = (Model.NodeCode)cboPurposeOfUse.SelectedItem;
                Model.NodeCode stateDesc = (Model.NodeCode)cboUnitStateDesc.SelectedItem;

                Model.NodeUnit nodeUnit = new Model.NodeUnit();
                Model.NodeCode relayType = (Model.NodeCode)(cboRelayType.SelectedItem);
                string relayTypeKey = relayType.Key;
                string unitName = edtUnitName.Text;
                int relayActionTime = FuncMath.Vali(edtRelayActionTime.Text);
                string useConfirm = swUseConfirm.Checked ? "Y" : "N";
                string useFadeIn = swUseFadeIn.Checked ? "Y" : "N";
                string mac = string.Empty;
                int nRefValueaMultiple = 0;

                nodeUnit = (Model.NodeUnit)(cboRelayRefMac.SelectedItem);
                mac = nodeUnit.mac_address;
                nRefValueaMultiple = FuncNodeUnit.GetRefValueaMultiple(nodeUnit, edtRefValue.Text);

                // mNodeUnitType is a field, so the chosen type remains after this call. If
                // codeValue is not an eUnitType name, Enum.Parse throws, the catch logs it, and
                // the method returns false.
                mNodeUnitType = (Model.NodeCode)cboUnitType.SelectedItem;
                Const.eUnitType eUnitType = (Const.eUnitType)Enum.Parse(typeof(Const.eUnitType), mNodeUnitType.codeValue);

                string relayAction = string.Empty;
                Const.eRelayActinoRM30L enRelayActionType = Const.eRelayActinoRM30L.NONE;
                // The branch follows mNodeUnit.eUnitType, the type the unit was loaded with, while
                // the saved type comes from cboUnitType. Changing the type combo therefore does
                // not change which branch runs.
                if (mNodeUnit.eUnitType == Const.eUnitType.RELAY)
                {
                    relayAction = ((Model.NodeCode)(cboRelayAction.SelectedItem)).Key;
                    enRelayActionType = ExternalMethod.ParseEnum<Const.eRelayActinoRM30L>(((Model.NodeCode)cboRelayAction.SelectedItem).codeValue);
                    // Scaled as in AddIO, so 5 in the box is saved as 500.
                    relayActionTime = relayActionTime * 100;
                    // Uses the same SET_IO table as AddIO. BUTTON_ON sends 1 for NC and 0 for NO,
                    // BUTTON_OFF the reverse, and anything else sends nothing.
                    if (enRelayActionType == Const.eRelayActinoRM30L.BUTTON_ON)
                    {
                        if (relayTypeKey == Const.eRelayType.NC.ToString())
                        {
                            DMLGateway.CommandController(nodeRelay.macAddress, Const.eCMDPowerController.SET_IO,
                                nodeRelay.relaySeq, 1, "");
                        }
                        else if (relayTypeKey == Const.eRelayType.NO.ToString())
                        {
                            DMLGateway.CommandController(nodeRelay.macAddress, Const.eCMDPowerController.SET_IO, nodeRelay.relaySeq, 0, "");
                        }
                    }
                    else if (enRelayActionType == Const.eRelayActinoRM30L.BUTTON_OFF)
                    {
                        if (relayTypeKey == Const.eRelayType.NC.ToString())
                        {
                            DMLGateway.CommandController(nodeRelay.macAddress, Const.eCMDPowerController.SET_IO,
                                nodeRelay.relaySeq, 0, "");
                        }
                        else if (relayTypeKey == Const.eRelayType.NO.ToString())
                        {
                            DMLGateway.CommandController(nodeRelay.macAddress, Const.eCMDPowerController.SET_IO, nodeRelay.relaySeq, 1, "");
                        }
                    }

                }
                else if (mNodeUnit.eUnitType == Const.eUnitType.ENVIRONMENT_SENSOR)
                {
                    // Environment sensors save their purpose-of-use key in the relay action slot.
                    // Every other non-RELAY type sends an empty string there.
                    relayAction = ((Model.NodeCode)(cboPurposeOfUse.SelectedItem)).Key;
                }
                // Unlike AddIO, this call uses the type parsed from cboUnitType rather than a
                // parameter.
                bool bRes = DMLRelay.Update(nodeRelay.macAddress, nodeRelay.relaySeq.ToString(), nodeRelay.addr.ToString(),
                          unitName, relayTypeKey, relayActionTime, 16, stateDesc.Key,
                          mac, pUseFlag, useConfirm, useFadeIn, pUnitGroup.ToString(), eUnitType.ToString(),
                          relayAction, mac, nodeUnit.ref_info, nodeUnit.ref_calc, nRefValueaMultiple);

                if (bRes)
                {
                    return true;
                }
                if (progressBar != null)
                {
                    progressBar.Visibility = ViewStates.Gone;
                }
                FuncLog.Alert(this, "실패");
                return false;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
            if (progressBar != null)
            {
                progressBar.Visibility = ViewStates.Gone;
            }
            return false;
        }
    }
}
