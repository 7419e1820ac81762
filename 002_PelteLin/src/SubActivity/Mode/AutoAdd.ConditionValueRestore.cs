/*
 * Restores the condition-editing controls of the AutoAdd activity from a previously saved trigger
 * setting, so that an existing condition can be shown again for editing. The method branches on
 * the unit type of the passed nodeUnit and reads the stored values from the mNodeEventSetting and
 * mNodeUnitCondition fields. Depending on the unit and register, it either selects the matching
 * entry in the cboUnitConditionHow list, writes a rescaled number into edtUnitConditionHow, or
 * leaves the controls alone. For most register-based units it also selects the saved comparison
 * operator in cboInequalitySign. Both list controls must already have adapters filled with
 * NodeCode items, because every lookup casts adapter items to NodeCode.
 */
using Android.Graphics;
using Android.OS;
using Android.Widget;
using PelteLin.Common;
using PelteLin.Models;
using Newtonsoft.Json.Linq;
using System;
using static PelteLin.Common.Const;

namespace PelteLin.SubActivity.Mode
{
    using Android.App;
    using Android.Content;
    using PelteLin.Simple;
    using static PelteLin.Common.Const;

    public partial class AutoAdd : Activity, IOnLongClickListener, IOnClickListener
    { 
        /// <summary> 발동조건 상태별 이벤트 값 셋 </summary>
        private void getUnitConditionHow(NodeAutoModeUnit nodeUnit, NodeModeSetting nodeEventSetting)
        {
            // Every branch below writes straight into the UI controls. An exception part way
            // through, such as a failed cast, an enum parse error or a null field, jumps to the
            // catch block. Any control that was already set keeps its new value, and the rest keep
            // whatever they showed before.
            try
            {
                // The null test is made on the parameter, but every value below is read from the
                // mNodeEventSetting field. Unit types with no case in the switch fall through
                // without touching any control.
                if (nodeEventSetting != null)
                {
                    // The unit type decides three things: which stored value is restored
                    // (orderValue, orderRegValue or newOrderRegValue), whether it goes into the
                    // list or the text box, and what divisor turns the stored integer back into
                    // the value the user typed.
                    switch (nodeUnit.eUnitType)
                    {
                        // A unit with no type has nothing to restore, so the controls keep their
                        // current state.
                        case eUnitType.NONE:
                            break;
                        // These five unit types keep their condition as a coded choice, so the
                        // stored number is matched against the codes of the cboUnitConditionHow
                        // entries rather than written as text.
                        case eUnitType.RELAY:
                        case eUnitType.SENSOR:
                        case eUnitType.RM_5C2:
                        case eUnitType.WEATHER:
                        case eUnitType.SAFETY:
                            {
                                // This is a linear scan that stops at the first entry whose code
                                // equals the stored value. If no entry matches, SetSelection is
                                // never called and the list keeps its previous selection. When
                                // codes are duplicated, the lowest index wins.
                                for (int i = 0; i < cboUnitConditionHow.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboUnitConditionHow.Adapter.GetItem(i);
                                    // The field to compare depends on the condition type of the
                                    // setting. A Unit485 condition keeps its choice in
                                    // orderRegValue, and any other condition type keeps it in
                                    // orderValue. Comparing against the wrong field would select
                                    // an unrelated entry or nothing at all.
                                    if (mNodeEventSetting.eConditionType == eScheduleConditionType.Unit485)
                                    {
                                        if (ExternalMethod.ToInt(nodeCode.codeValue) == mNodeEventSetting.orderRegValue)
                                        {
                                            cboUnitConditionHow.SetSelection(i);
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (ExternalMethod.ToInt(nodeCode.codeValue) == mNodeEventSetting.orderValue)
                                        {
                                            cboUnitConditionHow.SetSelection(i);
                                            break;
                                        }
                                    }
                                }

                                // For these coded units the comparison operator is not restored
                                // from inequaltySign. Instead, the entry whose code is 0 is
                                // selected every time. If no entry has code 0, the operator list
                                // keeps its previous selection.
                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == 0)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        // For an environment sensor, the purpose code of the current unit
                        // condition picks the sub-branch. The parse uses mNodeUnitCondition, not
                        // the nodeUnit parameter. A code that does not parse throws into the catch
                        // block before any control is changed.
                        case eUnitType.ENVIRONMENT_SENSOR:
                            eEnvironmentSensor env = ExternalMethod.ParseEnum<eEnvironmentSensor>(mNodeUnitCondition.nodePurpose.codeValue);
                            switch (env)
                            {
                                // The water-level purpose is restored only as a list choice that
                                // matches orderValue. Its operator list is not touched.
                                case eEnvironmentSensor.WATERLEVEL:
                                    for (int i = 0; i < cboUnitConditionHow.Adapter.Count; i++)
                                    {
                                        NodeCode nodeCode = (NodeCode)cboUnitConditionHow.Adapter.GetItem(i);
                                        if (ExternalMethod.ToInt(nodeCode.codeValue) == mNodeEventSetting.orderValue)
                                        {
                                            cboUnitConditionHow.SetSelection(i);
                                            break;
                                        }
                                    }
                                    break;
                                // For supply, the switch runs on actionValue of the unit
                                // condition, and the stored orderValue is converted back into the
                                // unit the user entered for that action. If actionValue matches
                                // none of the three actions, the text box is left unchanged, but
                                // the operator is still restored below.
                                case eEnvironmentSensor.SUPPLY:
                                    switch (mNodeUnitCondition.actionValue)
                                    {
                                        case (int)eSupplyAction.NONE:
                                            // With no action, the stored value is shown as is. For
                                            // example, an orderValue of 40 shows "40".
                                            edtUnitConditionHow.Text = mNodeEventSetting.orderValue.ToString();
                                            break;
                                        case (int)eSupplyAction.STEP:
                                            // For step actions the stored value is divided by the
                                            // unit's io_toggle_time. For example, an orderValue of
                                            // 3000 with io_toggle_time 500 shows "6". A toggle
                                            // time of zero makes this division fail or produce a
                                            // non-finite value, depending on the field types.
                                            edtUnitConditionHow.Text = (mNodeEventSetting.orderValue / mNodeUnitCondition.nodeUnit.io_toggle_time).ToString();
                                            break;
                                        case (int)eSupplyAction.DELAY:
                                            // For delay actions the stored value is multiplied by
                                            // 1000 before dividing by io_toggle_time. For example,
                                            // an orderValue of 3 with io_toggle_time 500 gives
                                            // 3000 / 500 = "6". Because the multiply happens
                                            // first, a large orderValue can overflow before the
                                            // divide if the fields are integers.
                                            edtUnitConditionHow.Text = (mNodeEventSetting.orderValue * 1000 / mNodeUnitCondition.nodeUnit.io_toggle_time).ToString();
                                            break;
                                    }

                                    // This restores the saved operator. The enum value of
                                    // inequaltySign is compared with each entry's numeric code,
                                    // and the first match is selected. With no match, the previous
                                    // selection stays.
                                    for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                    {
                                        NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);

                                        if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                        {
                                            cboInequalitySign.SetSelection(i);
                                            break;
                                        }
                                    }
                                    break;
                                // Any other environment-sensor purpose shows orderValue unscaled
                                // and restores the saved operator.
                                default:
                                    edtUnitConditionHow.Text = mNodeEventSetting.orderValue.ToString();

                                    for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                    {
                                        NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);

                                        if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                        {
                                            cboInequalitySign.SetSelection(i);
                                            break;
                                        }
                                    }
                                    break;
                            }
                            break;
                        // Motor and multi-relay units restore nothing here, so their controls keep
                        // their current state.
                        case eUnitType.MOTOR_CONTROL:
                        case eUnitType.MOTOR_MTC485_DC:
                        case eUnitType.MOTOR_MTC485_AC:
                        case eUnitType.MT_5AC:
                        case eUnitType.MT_5DC:
                        case eUnitType.WANGJO_RELAY8:
                        case eUnitType.MT_FDC:
                        case eUnitType.MT_8DC:
                            break;
                        // All four V_485 variants share one path. That path branches on the
                        // condition type stored on nodeUnit, not on the one in mNodeEventSetting.
                        case eUnitType.V_485:
                        case eUnitType.V_485_SAVE:
                        case eUnitType.V_485_2:
                        case eUnitType.V_485_SAVE_2:
                            {
                                switch (nodeUnit.eConditionType)
                                {
                                    // These switch, window and motor style conditions keep a coded
                                    // choice in orderRegValue. Only the cboUnitConditionHow list
                                    // is restored, and the operator list is left alone.
                                    case eScheduleConditionType.Unit_INVERTER:
                                    case eScheduleConditionType.Unit_SWITCH_LIGHT:
                                    case eScheduleConditionType.Unit_SWITCH_LIGHT_CONT:
                                    case eScheduleConditionType.Unit_SWITCH_RELAY:
                                    case eScheduleConditionType.Unit_SWITCH_RELAY_CONT:
                                    case eScheduleConditionType.Unit_SWITCH_RELAY_MOMENTARY:
                                    case eScheduleConditionType.Unit_WINDOW:
                                    case eScheduleConditionType.Unit_WINDOW_ITKS:
                                    case eScheduleConditionType.Unit_WINDOW_GIMCHUN:
                                    case eScheduleConditionType.Unit_STOVE_ON_OFF:
                                    case eScheduleConditionType.Unit_FLUID_CONTROL:
                                    case eScheduleConditionType.Unit_DC_REVERSE:
                                    case eScheduleConditionType.Unit_FAN_CONTROL:
                                    case eScheduleConditionType.Unit_INVERT_MOTOR_CONTROL:
                                    case eScheduleConditionType.Unit_SWITCH_RELAY_BUTTON:
                                        for (int i = 0; i < cboUnitConditionHow.Adapter.Count; i++)
                                        {
                                            NodeCode nodeCode = (NodeCode)cboUnitConditionHow.Adapter.GetItem(i);
                                            if (ExternalMethod.ToInt(nodeCode.codeValue) == mNodeEventSetting.orderRegValue)
                                            {
                                                cboUnitConditionHow.SetSelection(i);
                                                break;
                                            }
                                        }
                                        break;
                                    // The two named 485 types and every unlisted condition type
                                    // take this branch. They are split further by the action
                                    // parsed from the purpose code.
                                    case eScheduleConditionType.Unit_SWITCH_BUTTON_485:
                                    case eScheduleConditionType.Unit_WINDOW_SIDE_485:
                                    default:
                                        {
                                            // Enum.Parse accepts either an enum member name or a
                                            // numeric string. A code that is neither throws into
                                            // the catch block, and then nothing is restored for
                                            // this unit.
                                            eUnitV485Action eAction = (eUnitV485Action)Enum.Parse(typeof(eUnitV485Action), mNodeUnitCondition.nodePurpose.codeValue);
                                            // A button action is a coded choice, so the stored
                                            // orderRegValue selects a list entry. Any other action
                                            // is a number typed by the user and is restored as
                                            // text, together with its operator.
                                            if (eAction == eUnitV485Action.BUTTON)
                                            {
                                                for (int i = 0; i < cboUnitConditionHow.Adapter.Count; i++)
                                                {
                                                    NodeCode nodeCode = (NodeCode)cboUnitConditionHow.Adapter.GetItem(i);
                                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == mNodeEventSetting.orderRegValue)
                                                    {
                                                        cboUnitConditionHow.SetSelection(i);
                                                        break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // The register value is shown without scaling. For
                                                // example, an orderRegValue of 25 shows "25".
                                                edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();

                                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                                {
                                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                                    {
                                                        cboInequalitySign.SetSelection(i);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                            break;
                        // These four unit types restore nothing, so their controls keep their
                        // previous contents.
                        case eUnitType.LSLV_G100:
                            break;
                        case eUnitType.WIND_DIRECTION:
                            break;
                        case eUnitType.TX_R4_16:
                            break;
                        case eUnitType.PR_3000_FXJT_N01:
                            break;
                        // This unit shows orderRegValue as is. Unlike the neighbouring register
                        // units, it does not restore the operator list.
                        case eUnitType.ICTS_TEMP:
                            edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                            break;
                        // These four units share one register layout, and the register address
                        // picks both the stored field and its scale.
                        case eUnitType.CONOTEC_TEMP:
                        case eUnitType.CONOTEC_TEMP_HUMI:
                        case eUnitType.FOX_300AR1:
                        case eUnitType.FOX_8300R1:
                            {
                                // Register 72 is shown raw from orderRegValue. Register 84 uses
                                // newOrderRegValue divided by 10. Any other address falls back to
                                // the raw orderRegValue.
                                switch (mNodeEventSetting.orderRegAddr2Byte)
                                {
                                    case 72:        // 현재온도
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                    case 84:        // 현재 습도
                                        // This is a float division, so one decimal place comes
                                        // back. For example, a newOrderRegValue of 655 shows
                                        // "65.5". The text is formatted with the current culture,
                                        // so the decimal separator follows the device locale.
                                        edtUnitConditionHow.Text = (mNodeEventSetting.newOrderRegValue / (10F)).ToString();
                                        break;
                                    default:
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                }

                                // The operator lookup is the same for every register of these
                                // units. It runs after the value, whichever address was chosen.
                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        // Only register 100 is scaled here, taking newOrderRegValue divided by 10.
                        // For example, 482 shows "48.2". Every other address shows orderRegValue
                        // raw.
                        case eUnitType.DSFOX_XR10:
                            {
                                switch (mNodeEventSetting.orderRegAddr2Byte)
                                {
                                    case 100:        // 현재 습도
                                        edtUnitConditionHow.Text = (mNodeEventSetting.newOrderRegValue / (10F)).ToString();
                                        break;
                                    default:
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                }

                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        // Registers 72 and 84 both read newOrderRegValue divided by 10. For
                        // example, 123 shows "12.3". Registers 76 and 90, and any other address,
                        // show orderRegValue unscaled.
                        case eUnitType.FS_600R:
                            {
                                switch (mNodeEventSetting.orderRegAddr2Byte)
                                {
                                    case 72:        // 현재 습도
                                        edtUnitConditionHow.Text = (mNodeEventSetting.newOrderRegValue / (10F)).ToString();
                                        break;
                                    case 84:        // 유속
                                        edtUnitConditionHow.Text = (mNodeEventSetting.newOrderRegValue / (10F)).ToString();
                                        break;
                                    case 76:        // 수위
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                    case 90:        // 수온
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                    default:
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                }

                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        // Both models share registers. Register 7 is shown raw, while registers 8
                        // and 9 read newOrderRegValue divided by 10, so 356 shows "35.6". Any
                        // other address shows orderRegValue raw.
                        case eUnitType.GTX32C:
                        case eUnitType.GTX50:
                            {
                                switch (mNodeEventSetting.orderRegAddr2Byte)
                                {
                                    case 7:        // 온도
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                    case 8:        // 습도
                                        edtUnitConditionHow.Text = (mNodeEventSetting.newOrderRegValue / (10F)).ToString();
                                        break;
                                    case 9:        // 수위
                                        edtUnitConditionHow.Text = (mNodeEventSetting.newOrderRegValue / (10F)).ToString();
                                        break;
                                    default:
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                }

                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        // These seven models store their value unscaled in orderRegValue for every
                        // register, so the register address is not consulted.
                        case eUnitType.P5507:
                        case eUnitType.KD5870B:
                        case eUnitType.RS_CO2_N01_2:
                        case eUnitType.SM7870B:
                        case eUnitType.PYR20:
                        case eUnitType.ZTS_300AL_RA_N01:
                        case eUnitType.ALS20:
                            {
                                edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();

                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        // Registers 2 and 3 divide orderRegValue by 100 after casting it to float.
                        // For example, 1234 shows "12.34". Any other address shows the raw value.
                        case eUnitType.IS_TM_485_NH_200:
                            {
                                switch (mNodeEventSetting.orderRegAddr2Byte)
                                {
                                    case 2:        // 풍속
                                        edtUnitConditionHow.Text = ((float)mNodeEventSetting.orderRegValue / 100).ToString();
                                        break;
                                    case 3:        // 온도
                                        edtUnitConditionHow.Text = ((float)mNodeEventSetting.orderRegValue / 100).ToString();
                                        break;
                                    default:
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                }

                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        // This pressure unit always divides orderRegValue by 1000 in float. For
                        // example, 2500 shows "2.5", and 15 shows "0.015".
                        case eUnitType.JF_PRESSURE:
                            {
                                edtUnitConditionHow.Text = (mNodeEventSetting.orderRegValue / (1000F)).ToString();

                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        // These two models use registers 0 and 1 with newOrderRegValue and
                        // register 2 with orderRegValue, all divided by 10. Any other address
                        // shows orderRegValue raw. For example, a newOrderRegValue of 215 on
                        // register 0 shows "21.5".
                        case eUnitType.FOX_2001FR:
                        case eUnitType.ENV_TEMP_HUMI:
                            switch (mNodeEventSetting.orderRegAddr2Byte)
                            {
                                case 0:
                                case 1:
                                    edtUnitConditionHow.Text = (mNodeEventSetting.newOrderRegValue / (10F)).ToString();
                                    break;
                                case 2:
                                    edtUnitConditionHow.Text = (mNodeEventSetting.orderRegValue / (10F)).ToString();
                                    break;
                                default:
                                    edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                    break;
                            }

                            for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                            {
                                NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                {
                                    cboInequalitySign.SetSelection(i);
                                    break;
                                }
                            }
                            break;
                        // Each register of this soil unit has its own scale. Register 0 takes
                        // newOrderRegValue / 100, register 1 takes orderRegValue / 100, register 2
                        // takes orderRegValue / 1000, and registers 3 and 4 are raw. For example,
                        // 2345 on register 2 shows "2.345".
                        case eUnitType.EC10_SOIL_C:
                            {
                                switch (mNodeEventSetting.orderRegAddr2Byte)
                                {
                                    case 0:     // 온도
                                        edtUnitConditionHow.Text = (mNodeEventSetting.newOrderRegValue / (100F)).ToString();
                                        break;
                                    case 1:     // 습도
                                        edtUnitConditionHow.Text = (mNodeEventSetting.orderRegValue / (100F)).ToString();
                                        break;
                                    case 2:     // 토양수분함량
                                        edtUnitConditionHow.Text = (mNodeEventSetting.orderRegValue / (1000F)).ToString();
                                        break;
                                    case 3:     // EC
                                        edtUnitConditionHow.Text = (mNodeEventSetting.orderRegValue).ToString();
                                        break;
                                    case 4:     // 수분압력
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                    default:
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                }

                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        // Registers 0 and 3 divide orderRegValue by 10, register 1 divides
                        // newOrderRegValue by 10, and register 2 and unknown addresses are raw.
                        // For example, 65 on register 3 shows "6.5".
                        case eUnitType.ECTHNKPH_N01_TR_2:
                            {
                                switch (mNodeEventSetting.orderRegAddr2Byte)
                                {
                                    case 0:     // 온도
                                        edtUnitConditionHow.Text = (mNodeEventSetting.orderRegValue / 10F).ToString();
                                        break;
                                    case 1:     // 습도
                                        edtUnitConditionHow.Text = (mNodeEventSetting.newOrderRegValue / 10F).ToString();
                                        break;
                                    case 2:     // EC
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                    case 3:     // PH
                                        edtUnitConditionHow.Text = (mNodeEventSetting.orderRegValue / 10F).ToString();
                                        break;
                                    default:
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                }

                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        // Both known registers divide orderRegValue by 100. For example, 650 shows
                        // "6.5". Other addresses are shown raw.
                        case eUnitType.pE_200A:
                            {
                                switch (mNodeEventSetting.orderRegAddr2Byte)
                                {
                                    case 0:     // 토양pH
                                        edtUnitConditionHow.Text = (mNodeEventSetting.orderRegValue / 100F).ToString();
                                        break;
                                    case 1:     // 토양적
                                        edtUnitConditionHow.Text = (mNodeEventSetting.orderRegValue / 100F).ToString();
                                        break;
                                    default:
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                }

                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        // On this model register 1 is raw, register 2 is divided by 100 and
                        // register 3 is divided by 10, all from orderRegValue. For example, 123 on
                        // register 3 shows "12.3".
                        case eUnitType.PE_300:
                            {
                                switch (mNodeEventSetting.orderRegAddr2Byte)
                                {
                                    case 1:     // 토양pH
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                    case 2:     // 토양적
                                        edtUnitConditionHow.Text = (mNodeEventSetting.orderRegValue / 100F).ToString();
                                        break;
                                    case 3:     // 토양적
                                        edtUnitConditionHow.Text = (mNodeEventSetting.orderRegValue / 10F).ToString();
                                        break;
                                    default:
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                }

                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        // Register 0 reads newOrderRegValue and register 1 reads orderRegValue,
                        // and both are divided by 100. For example, 2512 on register 0 shows
                        // "25.12".
                        case eUnitType.AUTONICS_THD:
                            {
                                switch (mNodeEventSetting.orderRegAddr2Byte)
                                {
                                    case 0:     // 온도
                                        edtUnitConditionHow.Text = (mNodeEventSetting.newOrderRegValue / 100F).ToString();
                                        break;
                                    case 1:     // 습도
                                        edtUnitConditionHow.Text = (mNodeEventSetting.orderRegValue / 100F).ToString();
                                        break;
                                    default:
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                }

                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        // The same two-decimal scaling applies to registers 16 and 17. Register 16
                        // reads newOrderRegValue and register 17 reads orderRegValue, so 4550 on
                        // register 17 shows "45.5".
                        case eUnitType.SM_HUMI:
                            {
                                switch (mNodeEventSetting.orderRegAddr2Byte)
                                {
                                    case 16:
                                        edtUnitConditionHow.Text = (mNodeEventSetting.newOrderRegValue / 100F).ToString();
                                        break;
                                    case 17:
                                        edtUnitConditionHow.Text = (mNodeEventSetting.orderRegValue / 100F).ToString();
                                        break;
                                    default:
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                }

                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        // Register 0 reads newOrderRegValue / 10 and register 1 reads
                        // orderRegValue / 10. For example, 231 on register 0 shows "23.1". Any
                        // other address is raw.
                        case eUnitType.ZL_7850R:
                            {
                                switch (mNodeEventSetting.orderRegAddr2Byte)
                                {
                                    case 0:     // 온도
                                        edtUnitConditionHow.Text = (mNodeEventSetting.newOrderRegValue / 10F).ToString();
                                        break;
                                    case 1:     // 습도
                                        edtUnitConditionHow.Text = (mNodeEventSetting.orderRegValue / 10F).ToString();
                                        break;
                                    default:
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                }

                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        // This unit follows the same register 0 / register 1 split and
                        // divide-by-10 scaling as the case above.
                        case eUnitType.FTM01:
                            {
                                switch (mNodeEventSetting.orderRegAddr2Byte)
                                {
                                    case 0:     // 온도
                                        edtUnitConditionHow.Text = (mNodeEventSetting.newOrderRegValue / 10F).ToString();
                                        break;
                                    case 1:     // 습도
                                        edtUnitConditionHow.Text = (mNodeEventSetting.orderRegValue / 10F).ToString();
                                        break;
                                    default:
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                }

                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        // Registers 0 and 1 are divided by 10, reading newOrderRegValue and
                        // orderRegValue respectively.
                        case eUnitType.CNT_TM100:
                            {
                                switch (mNodeEventSetting.orderRegAddr2Byte)
                                {
                                    case 0:     // 온도
                                        edtUnitConditionHow.Text = (mNodeEventSetting.newOrderRegValue / 10F).ToString();
                                        break;
                                    case 1:     // 습도
                                        edtUnitConditionHow.Text = (mNodeEventSetting.orderRegValue / 10F).ToString();
                                        break;
                                    default:
                                        // Unlike most other units, the fallback for an unknown
                                        // address shows newOrderRegValue rather than
                                        // orderRegValue.
                                        edtUnitConditionHow.Text = mNodeEventSetting.newOrderRegValue.ToString();
                                        break;
                                }

                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        // Registers 0 to 3 read newOrderRegValue and registers 4 to 7 read
                        // orderRegValue, and both groups are divided by 10. Other addresses show
                        // newOrderRegValue raw. For example, 182 on register 5 shows "18.2".
                        case eUnitType.CNT_TMC100:
                            {
                                switch (mNodeEventSetting.orderRegAddr2Byte)
                                {
                                    case 0:
                                    case 1:
                                    case 2:
                                    case 3:     // 이슬점
                                        edtUnitConditionHow.Text = (mNodeEventSetting.newOrderRegValue / 10F).ToString();
                                        break;
                                    case 4:
                                    case 5:
                                    case 6:
                                    case 7:     // 체감온도 소수점 첫째자리
                                        edtUnitConditionHow.Text = (mNodeEventSetting.orderRegValue / 10F).ToString();
                                        break;
                                    default:
                                        edtUnitConditionHow.Text = mNodeEventSetting.newOrderRegValue.ToString();
                                        break;
                                }

                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        // Register 1 is a coded state. Its stored orderRegValue selects a list
                        // entry instead of filling the text box. Registers 2 and 3 are numbers
                        // divided by 10.
                        case eUnitType.SM_BCT:
                            {
                                switch (mNodeEventSetting.orderRegAddr2Byte)
                                {
                                    case 1:     // 신호상태
                                        // The list lookup matches orderRegValue with the same
                                        // first-match rule as elsewhere. The operator list below
                                        // is still restored for this register.
                                        for (int i = 0; i < cboUnitConditionHow.Adapter.Count; i++)
                                        {
                                            NodeCode nodeCode = (NodeCode)cboUnitConditionHow.Adapter.GetItem(i);
                                            if (ExternalMethod.ToInt(nodeCode.codeValue) == mNodeEventSetting.orderRegValue)
                                            {
                                                cboUnitConditionHow.SetSelection(i);
                                                break;
                                            }
                                        }
                                        break;
                                    case 2:     // 기압
                                        edtUnitConditionHow.Text = (mNodeEventSetting.newOrderRegValue / 10F).ToString();
                                        break;
                                    case 3:     // 고도
                                        edtUnitConditionHow.Text = (mNodeEventSetting.orderRegValue / 10F).ToString();
                                        break;
                                    default:
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                }

                                // The saved operator is restored for every register of this unit,
                                // including the coded state on register 1.
                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        // Register 1 divides orderRegValue by the unit condition's
                        // unit_collection_value in float. For example, 200 with a collection value
                        // of 10 shows "20". A collection value of zero yields a non-finite float
                        // text rather than an exception. Registers 2 and 3 are divided by 100.
                        case eUnitType.SM_420:
                            {
                                switch (mNodeEventSetting.orderRegAddr2Byte)
                                {
                                    case 1:     // 420 값
                                        edtUnitConditionHow.Text = ((mNodeEventSetting.orderRegValue) / ((float)mNodeUnitCondition.unit_collection_value * 1F)).ToString();
                                        break;
                                    case 2:     // 습도
                                        edtUnitConditionHow.Text = (mNodeEventSetting.orderRegValue / 100F).ToString();
                                        break;
                                    case 3:     // 기압
                                        edtUnitConditionHow.Text = (mNodeEventSetting.orderRegValue / 100F).ToString();
                                        break;
                                    default:
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                }

                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        // For these two units, register 0 holds a number that is restored as text.
                        // Every other register holds a coded state that is matched in the list.
                        // The operator is restored in both cases.
                        case eUnitType.DI_W06:
                        case eUnitType.DI_D04:
                            {
                                if (mNodeEventSetting.orderRegAddr2Byte == 0)
                                {
                                    edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                }
                                else
                                {
                                    for (int i = 0; i < cboUnitConditionHow.Adapter.Count; i++)
                                    {
                                        NodeCode nodeCode = (NodeCode)cboUnitConditionHow.Adapter.GetItem(i);
                                        if (ExternalMethod.ToInt(nodeCode.codeValue) == mNodeEventSetting.orderRegValue)
                                        {
                                            cboUnitConditionHow.SetSelection(i);
                                            break;
                                        }
                                    }
                                }

                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        // Register 0 divides newOrderRegValue by 10 and register 1 divides
                        // orderRegValue by 10. Registers 2 to 4 and any other address are shown
                        // without a decimal.
                        case eUnitType.ENVIRONMENTAL_MON:
                            {
                                switch (mNodeEventSetting.orderRegAddr2Byte)
                                {
                                    case 0:     // 풍속
                                        edtUnitConditionHow.Text = (mNodeEventSetting.newOrderRegValue / 10F).ToString();
                                        break;
                                    case 1:     // 온도
                                        edtUnitConditionHow.Text = (mNodeEventSetting.orderRegValue / 10F).ToString();
                                        break;
                                    case 2:
                                    case 3:
                                    case 4:     // 풍향, 댐퍼온도, 스테이지온도 소수점 없음
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                    default:
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                }

                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        // Most listed registers are shown raw. Register 2 divides orderRegValue by
                        // 10, and register 3 divides newOrderRegValue by 10. For example, 157 on
                        // register 3 shows "15.7".
                        case eUnitType.CWT_SAQ:
                            {
                                switch (mNodeEventSetting.orderRegAddr2Byte)
                                {
                                    case 0:     // PH
                                    case 1:     // EC
                                    case 4:     // 가용수량
                                    case 5:     // 온도
                                    case 8:     // 재배수량(하류)
                                    case 12:    // 정지센서(1~4)
                                    case 18:    // 정지센서(13~16)
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                    case 2:
                                        edtUnitConditionHow.Text = (mNodeEventSetting.orderRegValue / 10F).ToString();
                                        break;
                                    case 3:
                                        edtUnitConditionHow.Text = (mNodeEventSetting.newOrderRegValue / 10F).ToString();
                                        break;
                                    default:
                                        edtUnitConditionHow.Text = mNodeEventSetting.orderRegValue.ToString();
                                        break;
                                }

                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        // This unit always shows newOrderRegValue / 100, whatever the register.
                        // For example, 345 shows "3.45".
                        case eUnitType.WIND_SPEED:
                            {
                                edtUnitConditionHow.Text = (mNodeEventSetting.newOrderRegValue / 100F).ToString();

                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                { 
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        // Both models always show newOrderRegValue divided by 10. For example,
                        // 1013 shows "101.3".
                        case eUnitType.FX_R4:
                        case eUnitType.PR_3000_FSJT_N01:
                            {
                                edtUnitConditionHow.Text = (mNodeEventSetting.newOrderRegValue / (10F)).ToString();

                                for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                    if (ExternalMethod.ToInt(nodeCode.codeValue) == (int)mNodeEventSetting.inequaltySign)
                                    {
                                        cboInequalitySign.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is only written to the console. The method returns normally, and
                // the caller gets no sign that the restore stopped early.
                System.Console.WriteLine(ex.StackTrace);
            }
        }
    }
}
