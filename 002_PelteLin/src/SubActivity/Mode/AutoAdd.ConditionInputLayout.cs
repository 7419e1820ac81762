/*
 * Rebuilds the condition-entry controls of the AutoAdd screen each time a unit is picked in the
 * condition-unit spinner. The handler stores the picked NodeAutoModeUnit in mNodeUnitCondition and
 * first resets the controls to a state-picker layout. It then switches on the unit type: some
 * units fill cboUnitConditionHow with selectable states, others switch to a numeric layout. The
 * numeric layout is an inequality spinner plus a text field whose Hint shows the allowed range as
 * "min~max" and whose Tag holds it as "min,max". For many numeric units the bounds depend on
 * actionRegAddr2Byte and on mNodeGateway's firmware type and version, and getUnitConditionHow is
 * called last, unless an earlier step threw.
 */
using Android.App;
using Android.Graphics;
using Android.Widget;
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Content.PM;
using static Android.Widget.AdapterView;

using PelteLin.Common;
using PelteLin.Models;
using PelteLin.Simple;

namespace PelteLin.SubActivity.Mode
{
    public partial class AutoAdd : Activity, IOnLongClickListener, IOnClickListener {

        /// <summary>
        /// Runs as the ItemSelected handler of the condition-unit spinner; the sender is cast to
        /// Spinner, so wiring it to any other view type throws inside the try and is only logged.
        /// </summary>
        private void CboUnitCondition_ItemSelected(object sender, ItemSelectedEventArgs e)
        {
            // Every step sits in one try block, so a failure part-way leaves whatever visibility,
            // hint and tag changes were already made, and getUnitConditionHow is then skipped.
            try
            {
                // The spinner's adapter is expected to hold NodeAutoModeUnit items; the stored
                // unit drives every branch below and is also passed on at the end.
                mNodeUnitCondition = (NodeAutoModeUnit)((Spinner)sender).SelectedItem;

                // 조건 기본 값들을 세팅합니다. (최대한 하나씩 분류하여 쉽게 만들 수 있도록!)
                cboUnitConditionHow.Visibility = ViewStates.Visible;
                // Default layout is the state-picker form: states spinner and unit label shown,
                // numeric field and inequality controls hidden, keep-seconds field and detail area
                // shown. Numeric branches override these one by one, so a branch that sets nothing
                // keeps this layout.
                edtUnitConditionHow.Visibility = ViewStates.Gone;
                txtUnitConditionHowUnit.Visibility = ViewStates.Visible;
                cboInequalitySign.Visibility = ViewStates.Gone;
                txtInequalitySign.Visibility = ViewStates.Gone;
                edtKeepSecond.Visibility = ViewStates.Visible;
                txtKeepSecond.Visibility = ViewStates.Visible;
                layConditionDetail.Visibility = ViewStates.Visible;
                // Tag is cleared so that a range from the previously selected unit is not left on
                // the field. Hint and the unit label text are not cleared here, so a branch that
                // sets neither keeps what the previous selection left on screen.
                edtUnitConditionHow.Tag = "";


                // Each case either keeps the state-picker layout and fills the states spinner, or
                // switches to the numeric layout and writes Hint as "min~max" and Tag as "min,max"
                // with the same two bounds.
                switch (mNodeUnitCondition.eUnitType)
                {
                    // With no unit type, the whole detail area is hidden, and the states spinner
                    // gets a single code-0 text entry instead of a state list.
                    case Const.eUnitType.NONE:
                        layConditionDetail.Visibility = ViewStates.Gone;
                        // Called with code 0 and the fixed text in place of a state list, since a
                        // NONE unit has no states to choose from.
                        FuncControl.SpinnerNodeCodeText(ref cboUnitConditionHow, this, 0, "조건 없음");
                        break;

                    // Every unit type listed here is driven by discrete states rather than a
                    // measured number, so the default layout is kept and only the spinner and
                    // label change.
                    case Const.eUnitType.SENSOR:
                    case Const.eUnitType.RELAY:
                    case Const.eUnitType.RM_5C2:
                    case Const.eUnitType.MOTOR_CONTROL:
                    case Const.eUnitType.MOTOR_MTC485_AC:
                    case Const.eUnitType.MOTOR_MTC485_DC:
                    case Const.eUnitType.LSLV_G100:
                    case Const.eUnitType.MT_5AC:
                    case Const.eUnitType.MT_5DC:
                    case Const.eUnitType.MT_FDC:
                    case Const.eUnitType.MT_8DC:
                    case Const.eUnitType.WANGJO_RELAY8:
                    case Const.eUnitType.LSLV_S100:
                    case Const.eUnitType.LSLV_IP20:
                    case Const.eUnitType.RAPTOR:
                        // The spinner is refilled from the unit's own lstState list, so the
                        // choices offered always match the picked unit.
                        FuncControl.SpinnerCode(mNodeUnitCondition.lstState, ref cboUnitConditionHow, this, false);
                        // The inequality spinner stays hidden in this branch, but its selection is
                        // still moved to the first entry whose codeValue ToInt gives 0. If no
                        // entry matches, the previous selection is kept.
                        for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                        {
                            NodeCode node = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                            // Stops at the first match, so with two code-0 entries only the
                            // earlier one is ever selected.
                            if (ExternalMethod.ToInt(node.codeValue) == 0)
                            {
                                cboInequalitySign.SetSelection(i);
                                break;
                            }
                        }
                        // Same label text as every other state-driven branch, placed next to the
                        // states spinner.
                        txtUnitConditionHowUnit.Text = "상태로";
                        break;

                    // The nodePurpose code of the unit decides between a water-level state picker
                    // and a numeric threshold for the other environment sensors.
                    case Const.eUnitType.ENVIRONMENT_SENSOR:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        // ParseEnum turns the purpose code into an eEnvironmentSensor value; the
                        // inner switch below then picks range and label from it.
                        var eSensor = ExternalMethod.ParseEnum<Const.eEnvironmentSensor>(mNodeUnitCondition.nodePurpose.codeValue);
                        // Water level is handled like the state-driven units: states from lstState
                        // and no inequality sign. Because txtInequalitySign was never shown, only
                        // the spinner needs hiding again.
                        if (eSensor == Const.eEnvironmentSensor.WATERLEVEL)
                        {
                            txtUnitConditionHowUnit.Text = "상태로";
                            FuncControl.SpinnerCode(mNodeUnitCondition.lstState, ref cboUnitConditionHow, this, false);
                            // Undoes the earlier show, since a state comparison takes no
                            // inequality sign.
                            cboInequalitySign.Visibility = ViewStates.Gone;
                        }
                        else
                        {
                            // Numeric layout for all other environment sensors: inequality
                            // controls and the text field shown, states spinner hidden.
                            cboInequalitySign.Visibility = ViewStates.Visible;
                            txtInequalitySign.Visibility = ViewStates.Visible;
                            cboUnitConditionHow.Visibility = ViewStates.Gone;
                            edtUnitConditionHow.Visibility = ViewStates.Visible;
                            txtUnitConditionHowUnit.Visibility = ViewStates.Visible;
                            // The four unit labels come from the STATUS_ITEM_GROUP code table by
                            // their group codes; all four are looked up before the switch, even
                            // though each case uses at most one.
                            string tx_degree = FuncDictionary.InfoCode(Const.eCodeType.STATUS_ITEM_GROUP, "100").codeValue2;
                            string tx_humidity = FuncDictionary.InfoCode(Const.eCodeType.STATUS_ITEM_GROUP, "200").codeValue2;
                            string tx_illu = FuncDictionary.InfoCode(Const.eCodeType.STATUS_ITEM_GROUP, "300").codeValue2;
                            string tx_supply = FuncDictionary.InfoCode(Const.eCodeType.STATUS_ITEM_GROUP, "230").codeValue2;

                            // A sensor not listed here gets an empty unit label, and the field
                            // keeps the cleared Tag.
                            switch (eSensor)
                            {
                                case Const.eEnvironmentSensor.TEMPERATURE:
                                    // Negative temperatures are offered when the firmware type is
                                    // NONE or GW_PC, or LORA_GW at 8.29 or above, or GW_485_AI at
                                    // 7.47 or above. Example: LORA_GW at 8.5 gets "-29~100";
                                    // GW_485_AI at 7.40 gets "0~100".
                                    if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE ||
                                       (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW && mNodeGateway.firm_verF >= 8.29) || // 8.29부터 마이너스 온도를 지원한다. 
                                       (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_485_AI && mNodeGateway.firm_verF >= 7.47) ||
                                       (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC))
                                    {
                                        // Negative lower bound, used only when the firmware test
                                        // above passes.
                                        edtUnitConditionHow.Hint = "-29~100";
                                        edtUnitConditionHow.Tag = "-29,100";
                                    }
                                    else
                                    {
                                        // Zero lower bound for every other firmware type or
                                        // version.
                                        edtUnitConditionHow.Hint = "0~100";
                                        edtUnitConditionHow.Tag = "0,100";
                                    }
                                    txtUnitConditionHowUnit.Text = tx_degree;
                                    break;
                                // A combined sensor serves two quantities; eConditionType picks
                                // the temperature range or the humidity range.
                                case Const.eEnvironmentSensor.TEMPERATURE_HUMIDITY:
                                    // Only the temperature condition repeats the firmware test;
                                    // the humidity side always uses 0~100.
                                    if (mNodeUnitCondition.eConditionType == Const.eScheduleConditionType.Tempertrue)
                                    {
                                        if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE ||
                                           (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW && mNodeGateway.firm_verF >= 8.29) || // 8.29부터 마이너스 온도를 지원한다. 
                                           (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_485_AI && mNodeGateway.firm_verF >= 7.47) ||
                                           (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC))
                                        {
                                            edtUnitConditionHow.Hint = "-29~100";
                                            edtUnitConditionHow.Tag = "-29,100";
                                        }
                                        else
                                        {
                                            edtUnitConditionHow.Hint = "0~100";
                                            edtUnitConditionHow.Tag = "0,100";
                                        }
                                        txtUnitConditionHowUnit.Text = tx_degree;
                                    }
                                    else
                                    {
                                        // Humidity uses a fixed 0~100 range whatever the gateway
                                        // firmware.
                                        edtUnitConditionHow.Hint = "0~100";
                                        edtUnitConditionHow.Tag = "0,100";
                                        txtUnitConditionHowUnit.Text = tx_humidity;
                                    }
                                    break;
                                // Illumination also uses a fixed 0~100 range with its own label
                                // from the code table.
                                case Const.eEnvironmentSensor.ILLUMINATION:
                                    edtUnitConditionHow.Hint = "0~100";
                                    edtUnitConditionHow.Tag = "0,100";
                                    txtUnitConditionHowUnit.Text = tx_illu;
                                    break;
                                // For the supply sensor the range is chosen by actionValue, not by
                                // actionRegAddr2Byte.
                                case Const.eEnvironmentSensor.SUPPLY:
                                    // Only actionValue 1 or 2 sets a range; any other value leaves
                                    // Tag empty and the Hint as it was.
                                    switch (mNodeUnitCondition.actionValue)
                                    {
                                        case 1: edtUnitConditionHow.Hint = "0~100"; edtUnitConditionHow.Tag = "0,100"; break;
                                        // The Hint shows a thousands separator, but Tag carries
                                        // the plain number "10000".
                                        case 2: edtUnitConditionHow.Hint = "0~10,000"; edtUnitConditionHow.Tag = "0,10000"; break; 
                                    }
                                    txtUnitConditionHowUnit.Text = tx_supply;
                                    break;
                                default:
                                    // Unlisted sensor kinds get no unit label.
                                    txtUnitConditionHowUnit.Text = "";
                                    break;
                            }
                        }
                        break;

                    // Numeric layout; the quantity is chosen by actionRegAddr2Byte, and values
                    // other than 1, 2 or 3 leave Tag empty.
                    case Const.eUnitType.SM_420:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        // actionRegAddr2Byte selects which measured value the condition compares
                        // against, and so the range and unit label.
                        switch (mNodeUnitCondition.actionRegAddr2Byte)
                        {
                            case 1:
                                // The widest range in this unit allows negatives without any
                                // firmware check.
                                edtUnitConditionHow.Hint = "-99~30000"; edtUnitConditionHow.Tag = "-99,30000"; 
                                // Here the unit label is taken from the unit's stateOnDesc rather
                                // than a fixed text.
                                txtUnitConditionHowUnit.Text = mNodeUnitCondition.stateOnDesc;
                                break;
                            // The label characters for cases 2 and 3 are written as they stand in
                            // the code.
                            case 2: edtUnitConditionHow.Hint = "0~50"; edtUnitConditionHow.Tag = "0,50"; txtUnitConditionHowUnit.Text = "Α"; break;
                            case 3: edtUnitConditionHow.Hint = "0~300"; edtUnitConditionHow.Tag = "0,300"; txtUnitConditionHowUnit.Text = "Ｖ"; break;
                        }
                        break;

                    // The direction units keep the state-picker layout and list directions from
                    // the CTRL_485_TYPE code table, grouped under DIRECTION and keyed by the unit
                    // type's name.
                    case Const.eUnitType.WIND_DIRECTION:
                        // The key is the enum name via ToString, so renaming the enum member
                        // changes which code rows are found.
                        List<NodeCode> listWindDirection = FuncDictionary.InfoCodeGroupList(Const.eCodeType.CTRL_485_TYPE, Const.eUnitType.WIND_DIRECTION.ToString(), Const.eCodeTypeGroup.DIRECTION, false);
                        FuncControl.SpinnerCode(listWindDirection, ref cboUnitConditionHow, this, false);
                        break;
                    // Same direction lookup as above, keyed by this unit type's name.
                    case Const.eUnitType.TX_R4_16:
                        List<NodeCode> listTxR4Direction = FuncDictionary.InfoCodeGroupList(Const.eCodeType.CTRL_485_TYPE, Const.eUnitType.TX_R4_16.ToString(), Const.eCodeTypeGroup.DIRECTION, false);
                        FuncControl.SpinnerCode(listTxR4Direction, ref cboUnitConditionHow, this, false);
                        break;

                    // Same direction lookup again; the unit label is not set in these three cases
                    // and keeps its previous text.
                    case Const.eUnitType.PR_3000_FXJT_N01:
                        List<NodeCode> listPr3000Direction = FuncDictionary.InfoCodeGroupList(Const.eCodeType.CTRL_485_TYPE, Const.eUnitType.PR_3000_FXJT_N01.ToString(), Const.eCodeTypeGroup.DIRECTION, false);
                        FuncControl.SpinnerCode(listPr3000Direction, ref cboUnitConditionHow, this, false);
                        break;

                    // Fixed numeric range 0~50 with the "m/s" label; no register or firmware test
                    // applies.
                    case Const.eUnitType.WIND_SPEED:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;
                        edtUnitConditionHow.Hint = "0~50"; edtUnitConditionHow.Tag = "0,50";
                        txtUnitConditionHowUnit.Text = "m/s";
                        break;

                    // Two unit types share the same fixed 0~50 "m/s" range as the wind-speed unit
                    // above.
                    case Const.eUnitType.FX_R4:
                    case Const.eUnitType.PR_3000_FSJT_N01:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;
                        edtUnitConditionHow.Hint = "0~50"; edtUnitConditionHow.Tag = "0,50";
                        txtUnitConditionHowUnit.Text = "m/s";
                        break;

                    // Register-selected ranges; a value other than 72, 84, 76 or 90 leaves Tag
                    // empty and the Hint unchanged.
                    case Const.eUnitType.FS_600R:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        // Each case pairs one selector value with its own range and label.
                        switch (mNodeUnitCondition.actionRegAddr2Byte)
                        {
                            case 72: edtUnitConditionHow.Hint = "0~100"; edtUnitConditionHow.Tag = "0,100"; txtUnitConditionHowUnit.Text = "％"; break;
                            case 84: // 온도 
                                // Unlike the environment-sensor check, LORA_GW here needs no
                                // minimum version: NONE, GW_PC and any LORA_GW get "-20~65", and
                                // all other firmware types get "0~65".
                                if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE)
                                { edtUnitConditionHow.Hint = "-20~65"; edtUnitConditionHow.Tag = "-20,65"; }
                                else
                                { edtUnitConditionHow.Hint = "0~65"; edtUnitConditionHow.Tag = "0,65"; }
                                txtUnitConditionHowUnit.Text = "℃"; 
                                break;
                            // Upper bound 54600 appears both in the Hint and the Tag; the Hint
                            // carries no thousands separator here.
                            case 76: edtUnitConditionHow.Hint = "0~54600"; edtUnitConditionHow.Tag = "0,54600"; txtUnitConditionHowUnit.Text = "Lux"; break; // 조도
                            case 90: edtUnitConditionHow.Hint = "0~5000"; edtUnitConditionHow.Tag = "0,5000"; txtUnitConditionHowUnit.Text = "ppm"; break; // CO2
                        }
                        break;

                    // Both gas/climate units share one register table: 7, 8 and 9 each set a
                    // range, other values leave Tag empty.
                    case Const.eUnitType.GTX50:
                    case Const.eUnitType.GTX32C:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        // Selector values 7, 8, 9 map to ppm, ℃ and ％ ranges respectively.
                        switch (mNodeUnitCondition.actionRegAddr2Byte)
                        {
                            case 7: edtUnitConditionHow.Hint = "0~5000"; edtUnitConditionHow.Tag = "0,5000"; txtUnitConditionHowUnit.Text = "ppm"; break; // CO2
                            case 8: // 온도 
                                // Same firmware rule as the other register-based temperatures:
                                // NONE, GW_PC or LORA_GW allow down to -10, others start at 0.
                                if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE)
                                { edtUnitConditionHow.Hint = "-10~50"; edtUnitConditionHow.Tag = "-10,50"; }
                                else
                                { edtUnitConditionHow.Hint = "0~50"; edtUnitConditionHow.Tag = "0,50"; }
                                txtUnitConditionHowUnit.Text = "℃";
                                break;
                            case 9: edtUnitConditionHow.Hint = "0~100"; edtUnitConditionHow.Tag = "0,100"; txtUnitConditionHowUnit.Text = "％"; break;
                        }
                        break;

                    // Single fixed range 0~65535 in Lux, regardless of register or firmware.
                    case Const.eUnitType.P5507:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;
                        edtUnitConditionHow.Hint = "0~65535"; edtUnitConditionHow.Tag = "0,65535"; txtUnitConditionHowUnit.Text = "Lux";
                        break;

                    // Two register values, each giving a ppm range; other values leave Tag empty.
                    case Const.eUnitType.IS_TM_485_NH_200:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        // Cases 2 and 3 share the "ppm" label but differ in the upper bound, 50
                        // versus 10.
                        switch (mNodeUnitCondition.actionRegAddr2Byte)
                        {
                            case 2: edtUnitConditionHow.Hint = "0~50"; edtUnitConditionHow.Tag = "0,50"; txtUnitConditionHowUnit.Text = "ppm"; break; // CO
                            case 3: edtUnitConditionHow.Hint = "0~10"; edtUnitConditionHow.Tag = "0,10"; txtUnitConditionHowUnit.Text = "ppm"; break; // H2S
                        }
                        break;

                    // Only selector value 100 sets a range; any other value leaves the numeric
                    // field with an empty Tag.
                    case Const.eUnitType.DSFOX_XR10:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        switch (mNodeUnitCondition.actionRegAddr2Byte)
                        {
                            case 100: // 온도 
                                // NONE, GW_PC or LORA_GW gateways get "-40~65"; every other
                                // firmware type gets "0~65".
                                if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE)
                                { edtUnitConditionHow.Hint = "-40~65"; edtUnitConditionHow.Tag = "-40,65"; }
                                else
                                { edtUnitConditionHow.Hint = "0~65"; edtUnitConditionHow.Tag = "0,65"; }
                                txtUnitConditionHowUnit.Text = "℃";
                                break;
                        }
                        break;


                    // Five unit types share one table keyed by selector values 72 and 84; other
                    // values leave Tag empty.
                    case Const.eUnitType.FOX_300AR1:
                    case Const.eUnitType.FOX_8300R1:
                    case Const.eUnitType.CONOTEC_TEMP:
                    case Const.eUnitType.ICTS_TEMP:
                    case Const.eUnitType.CONOTEC_TEMP_HUMI:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        // Case 72 gives a percentage range; case 84 gives a temperature range that
                        // depends on the firmware type.
                        switch (mNodeUnitCondition.actionRegAddr2Byte)
                        {
                            case 72: edtUnitConditionHow.Hint = "0~100"; edtUnitConditionHow.Tag = "0,100"; txtUnitConditionHowUnit.Text = "％"; break; // 습도 
                            case 84: // 온도
                                if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE)
                                { edtUnitConditionHow.Hint = "-40~65"; edtUnitConditionHow.Tag = "-40,65"; }
                                else
                                { edtUnitConditionHow.Hint = "0~65"; edtUnitConditionHow.Tag = "0,65"; }
                                txtUnitConditionHowUnit.Text = "℃";
                                break;
                        }
                        break;

                    // Soil sensor with five register values, each with its own range and label; 2,
                    // 3 and 4 share the mg/L or dS/m style of readings with different upper
                    // bounds.
                    case Const.eUnitType.EC10_SOIL_C:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        // Case 0 applies the firmware rule for negatives ("-40~80" versus "0~80");
                        // cases 1 to 4 use fixed ranges.
                        switch (mNodeUnitCondition.actionRegAddr2Byte)
                        {
                            case 0: // 토양 온도
                                if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE)
                                { edtUnitConditionHow.Hint = "-40~80"; edtUnitConditionHow.Tag = "-40,80"; }
                                else
                                { edtUnitConditionHow.Hint = "0~80"; edtUnitConditionHow.Tag = "0,80"; }
                                txtUnitConditionHowUnit.Text = "℃";
                                break;
                            case 1: edtUnitConditionHow.Hint = "0~100"; edtUnitConditionHow.Tag = "0,100"; txtUnitConditionHowUnit.Text = "％"; break; // 토양 습도
                            case 2: edtUnitConditionHow.Hint = "0~10"; edtUnitConditionHow.Tag = "0,10"; txtUnitConditionHowUnit.Text = "dS/m"; break; // 토양 EC1
                            // Cases 3 and 4 share the "mg/L" label but differ in upper bound,
                            // 10000 versus 20000.
                            case 3: edtUnitConditionHow.Hint = "0~10000"; edtUnitConditionHow.Tag = "0,10000"; txtUnitConditionHowUnit.Text = "mg/L"; break; // 토양 EC2
                            case 4: edtUnitConditionHow.Hint = "0~20000"; edtUnitConditionHow.Tag = "0,20000"; txtUnitConditionHowUnit.Text = "mg/L"; break; // 토양 EC3
                        }
                        break;

                    // Another soil sensor; its register order differs from the one above: 0 is a
                    // percentage and 1 a temperature.
                    case Const.eUnitType.ECTHNKPH_N01_TR_2:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        // Values outside 0 to 3 set nothing beyond the numeric layout.
                        switch (mNodeUnitCondition.actionRegAddr2Byte)
                        {
                            case 0: edtUnitConditionHow.Hint = "0~100"; edtUnitConditionHow.Tag = "0,100"; txtUnitConditionHowUnit.Text = "％"; break; // 토양 습도
                            case 1: // 토양 온도
                                if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE)
                                { edtUnitConditionHow.Hint = "-40~80"; edtUnitConditionHow.Tag = "-40,80"; }
                                else
                                { edtUnitConditionHow.Hint = "0~80"; edtUnitConditionHow.Tag = "0,80"; }
                                txtUnitConditionHowUnit.Text = "℃";
                                break;
                            case 2: edtUnitConditionHow.Hint = "0~20000"; edtUnitConditionHow.Tag = "0,20000"; txtUnitConditionHowUnit.Text = "㎲/cm"; break; // 토양 EC
                            // The pH case is the only range here whose lower bound is above zero
                            // (3~9).
                            case 3: edtUnitConditionHow.Hint = "3~9"; edtUnitConditionHow.Tag = "3,9"; txtUnitConditionHowUnit.Text = "pH"; break;                    // 토양 pH
                        }
                        break;

                    // Two register values: 0 gives a 0~14 pH range and 1 gives a 0~5 range.
                    case Const.eUnitType.pE_200A:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        switch (mNodeUnitCondition.actionRegAddr2Byte)
                        {
                            case 0: edtUnitConditionHow.Hint = "0~14"; edtUnitConditionHow.Tag = "0,14"; txtUnitConditionHowUnit.Text = "pH"; break;
                            case 1: edtUnitConditionHow.Hint = "0~5"; edtUnitConditionHow.Tag = "0,5"; txtUnitConditionHowUnit.Text = "㎲/cm"; break;
                        }
                        break;

                    // Register 1, 2 and 3 select conductivity, pH and temperature; the temperature
                    // range has no firmware test and always starts at 0.
                    case Const.eUnitType.PE_300:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        switch (mNodeUnitCondition.actionRegAddr2Byte)
                        {
                            case 1: edtUnitConditionHow.Hint = "0~5000"; edtUnitConditionHow.Tag = "0,5000"; txtUnitConditionHowUnit.Text = "us/Cm"; break;
                            case 2: edtUnitConditionHow.Hint = "0~14"; edtUnitConditionHow.Tag = "0,14"; txtUnitConditionHowUnit.Text = "pH"; break;
                            case 3: edtUnitConditionHow.Hint = "0~60"; edtUnitConditionHow.Tag = "0,60"; txtUnitConditionHowUnit.Text = "℃"; break;
                        }
                        break;

                    // Three unit types share one fixed 0~5000 ppm range.
                    case Const.eUnitType.KD5870B:
                    case Const.eUnitType.SM7870B:
                    case Const.eUnitType.RS_CO2_N01_2:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        edtUnitConditionHow.Hint = "0~5000"; edtUnitConditionHow.Tag = "0,5000";
                        txtUnitConditionHowUnit.Text = "ppm";
                        break;

                    // Fixed 0~1 range; the Tag bounds are whole numbers even though the label is a
                    // pressure unit.
                    case Const.eUnitType.JF_PRESSURE:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        edtUnitConditionHow.Hint = "0~1"; edtUnitConditionHow.Tag = "0,1";
                        txtUnitConditionHowUnit.Text = "Mpa";
                        break;

                    // Fixed 0~1800 range with the "W/m2" label.
                    case Const.eUnitType.ZTS_300AL_RA_N01:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        edtUnitConditionHow.Hint = "0~1800"; edtUnitConditionHow.Tag = "0,1800";
                        txtUnitConditionHowUnit.Text = "W/m2";
                        break;

                    // Same label as the unit above but with a 0~2000 range.
                    case Const.eUnitType.PYR20:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        edtUnitConditionHow.Hint = "0~2000"; edtUnitConditionHow.Tag = "0,2000";
                        txtUnitConditionHowUnit.Text = "W/m2";
                        break;

                    // Fixed 0~200000 Lux range, independent of register and firmware.
                    case Const.eUnitType.ALS20:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        edtUnitConditionHow.Hint = "0~200000"; edtUnitConditionHow.Tag = "0,200000";
                        txtUnitConditionHowUnit.Text = "Lux";
                        break;

                    // Two temperature ranges exist for these units: selector 0 allows down to -55
                    // and selector 1 down to -30, both only for NONE, GW_PC or LORA_GW gateways.
                    case Const.eUnitType.ENV_TEMP_HUMI:
                    case Const.eUnitType.FOX_2001FR:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        // Selector values 0 and 1 both give ℃ ranges with different bounds; 2
                        // gives a percentage.
                        switch (mNodeUnitCondition.actionRegAddr2Byte)
                        {
                            case 0: // 온도
                                if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE)
                                { edtUnitConditionHow.Hint = "-55~99"; edtUnitConditionHow.Tag = "-55,99"; }
                                else
                                { edtUnitConditionHow.Hint = "0~99"; edtUnitConditionHow.Tag = "0,99"; }
                                txtUnitConditionHowUnit.Text = "℃";
                                break;
                            // With other firmware types this case gives "0~60".
                            case 1:
                                if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE)
                                { edtUnitConditionHow.Hint = "-30~60"; edtUnitConditionHow.Tag = "-30,60"; }
                                else
                                { edtUnitConditionHow.Hint = "0~60"; edtUnitConditionHow.Tag = "0,60"; }
                                txtUnitConditionHowUnit.Text = "℃";
                                break;
                            case 2: edtUnitConditionHow.Hint = "0~100"; edtUnitConditionHow.Tag = "0,100"; txtUnitConditionHowUnit.Text = "％"; break;
                        }
                        break;

                    // All four V_485 variants branch on the action parsed from nodePurpose and on
                    // eConditionType.
                    case Const.eUnitType.V_485:
                    case Const.eUnitType.V_485_SAVE:
                    case Const.eUnitType.V_485_2:
                    case Const.eUnitType.V_485_SAVE_2:

                        // Enum.Parse throws on a codeValue that names no eUnitV485Action member;
                        // the catch below then only logs it and getUnitConditionHow is skipped.
                        var eAction = (Const.eUnitV485Action)Enum.Parse(typeof(Const.eUnitV485Action), mNodeUnitCondition.nodePurpose.codeValue);
                        // 상태
                        if (eAction == Const.eUnitV485Action.BUTTON)
                        {
                            // Button actions are handled like the state-driven units: states from
                            // lstState and the inequality spinner reset to its code-0 entry.
                            FuncControl.SpinnerCode(mNodeUnitCondition.lstState, ref cboUnitConditionHow, this, false);
                            for (int i = 0; i < cboInequalitySign.Adapter.Count; i++)
                            {
                                NodeCode node = (NodeCode)cboInequalitySign.Adapter.GetItem(i);
                                if (ExternalMethod.ToInt(node.codeValue) == 0)
                                {
                                    cboInequalitySign.SetSelection(i);
                                    break;
                                }
                            }
                            txtUnitConditionHowUnit.Text = "상태로";
                        }
                        else if ((int)mNodeUnitCondition.eConditionType >= (int)Const.eScheduleConditionType.v485Start && (int)mNodeUnitCondition.eConditionType <= (int)Const.eScheduleConditionType.v485Reset)
                        {
                            // Condition types from v485Start through v485Reset inclusive, by their
                            // integer values, fall here; this depends on the enum order keeping
                            // those members together. They restore the state-picker layout and
                            // fill it from lstState.
                            cboUnitConditionHow.Visibility = ViewStates.Visible;
                            edtUnitConditionHow.Visibility = ViewStates.Gone;
                            txtUnitConditionHowUnit.Visibility = ViewStates.Visible;
                            cboInequalitySign.Visibility = ViewStates.Gone;
                            txtInequalitySign.Visibility = ViewStates.Gone;
                            FuncControl.SpinnerCode(mNodeUnitCondition.lstState, ref cboUnitConditionHow, this, false);
                            txtUnitConditionHowUnit.Text = "상태로";
                        }

                        // 진동, 충격, 인체감지, IR, 기울기, 화재, 가스누출, 누수 
                        else
                        {
                            // Any other action becomes a numeric condition with a 0~255 range and
                            // no unit label.
                            cboInequalitySign.Visibility = ViewStates.Visible;
                            txtInequalitySign.Visibility = ViewStates.Visible;
                            cboUnitConditionHow.Visibility = ViewStates.Gone;
                            edtUnitConditionHow.Visibility = ViewStates.Visible;
                            txtUnitConditionHowUnit.Visibility = ViewStates.Visible;
                            // The 0~255 bounds fit a single byte value.
                            edtUnitConditionHow.Hint = "0~255"; edtUnitConditionHow.Tag = "0,255";
                            txtUnitConditionHowUnit.Text = "";
                        }
                        break;
                    // Register-selected ranges; several values only set the label or nothing at
                    // all, leaving Tag empty.
                    case Const.eUnitType.CWT_SAQ:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        // Cases 12 and 18 share the same 0~100 ppm range.
                        switch (mNodeUnitCondition.actionRegAddr2Byte)
                        {
                            case 2: edtUnitConditionHow.Hint = "0~99"; edtUnitConditionHow.Tag = "0,99"; txtUnitConditionHowUnit.Text = "％"; break; // 습도
                            case 4: edtUnitConditionHow.Hint = "0~120"; edtUnitConditionHow.Tag = "0,120"; txtUnitConditionHowUnit.Text = "Kpa"; break; // 기압
                            case 5: edtUnitConditionHow.Hint = "0~200000"; edtUnitConditionHow.Tag = "0,200000"; txtUnitConditionHowUnit.Text = "Lux"; break; // 조도
                            case 8: edtUnitConditionHow.Hint = "0~5000"; edtUnitConditionHow.Tag = "0,5000"; txtUnitConditionHowUnit.Text = "ppm"; break;
                            case 12: edtUnitConditionHow.Hint = "0~100"; edtUnitConditionHow.Tag = "0,100"; txtUnitConditionHowUnit.Text = "ppm"; break; // 방사선 
                            case 18: edtUnitConditionHow.Hint = "0~100"; edtUnitConditionHow.Tag = "0,100"; txtUnitConditionHowUnit.Text = "ppm"; break; // 방사선
                            // Values 0 and 1 set only the unit label; no Hint or Tag is written,
                            // so Tag stays empty and the Hint keeps its earlier text.
                            case 0:
                            case 1:
                                txtUnitConditionHowUnit.Text = "ug/㎥";
                                break;
                            // These values fall through to a bare break: numeric layout, empty
                            // Tag, and the label and Hint left as they were.
                            case 6:
                            case 7:
                            case 9:
                            case 10:
                            case 11:
                                break;
                            case 3:
                                // Temperature for this unit: NONE, GW_PC or LORA_GW get "-20~60",
                                // others "0~60".
                                if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE)
                                { edtUnitConditionHow.Hint = "-20~60"; edtUnitConditionHow.Tag = "-20,60"; }
                                else
                                { edtUnitConditionHow.Hint = "0~60"; edtUnitConditionHow.Tag = "0,60"; }
                                txtUnitConditionHowUnit.Text = "℃";
                                break;
                        }
                        break;

                    // Case 0 applies the firmware rule for temperature, case 1 gives 0~99, and
                    // cases 2 to 4 set only a label.
                    case Const.eUnitType.ENVIRONMENTAL_MON:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        // For selector values 2, 3 and 4 no range is written, so Tag stays empty.
                        switch (mNodeUnitCondition.actionRegAddr2Byte)
                        {
                            case 0: // 온도
                                if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE)
                                { edtUnitConditionHow.Hint = "-20~60"; edtUnitConditionHow.Tag = "-20,60"; }
                                else
                                { edtUnitConditionHow.Hint = "0~60"; edtUnitConditionHow.Tag = "0,60"; }
                                txtUnitConditionHowUnit.Text = "℃";
                                break;
                            case 1: edtUnitConditionHow.Hint = "0~99"; edtUnitConditionHow.Tag = "0,99"; txtUnitConditionHowUnit.Text = "％"; break;
                            // Only the label changes here; the Hint keeps whatever text it had
                            // before.
                            case 2: txtUnitConditionHowUnit.Text = "Lux"; break;
                            case 3:
                            case 4: txtUnitConditionHowUnit.Text = "ug/㎥"; break;
                        }
                        break;

                    // The numeric layout is set first so that cases 2 and 3 can use it; case 1
                    // then switches back to the state-picker layout.
                    case Const.eUnitType.SM_BCT:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        // Values other than 1, 2 or 3 keep the numeric layout with an empty Tag.
                        switch (mNodeUnitCondition.actionRegAddr2Byte)
                        {
                            // Register 1 reverses the numeric setup above and offers states from
                            // lstState instead.
                            case 1:
                                cboUnitConditionHow.Visibility = ViewStates.Visible;
                                edtUnitConditionHow.Visibility = ViewStates.Gone;
                                txtUnitConditionHowUnit.Visibility = ViewStates.Visible;
                                cboInequalitySign.Visibility = ViewStates.Gone;
                                txtInequalitySign.Visibility = ViewStates.Gone;
                                FuncControl.SpinnerCode(mNodeUnitCondition.lstState, ref cboUnitConditionHow, this, false);
                                txtUnitConditionHowUnit.Text = "상태로";
                                break;
                            // Same firmware rule as the other temperatures: "-20~60" for NONE,
                            // GW_PC or LORA_GW, "0~60" otherwise.
                            case 2:
                                if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE)
                                { edtUnitConditionHow.Hint = "-20~60"; edtUnitConditionHow.Tag = "-20,60"; }
                                else
                                { edtUnitConditionHow.Hint = "0~60"; edtUnitConditionHow.Tag = "0,60"; }
                                txtUnitConditionHowUnit.Text = "℃";
                                break;
                            case 3:
                                edtUnitConditionHow.Hint = "0~50"; edtUnitConditionHow.Tag = "0,50";
                                txtUnitConditionHowUnit.Text = "Α";
                                break;
                        }
                        break;

                    // For both digital-input units, selector 0 is a numeric condition with no
                    // range, and any other value is a state condition.
                    case Const.eUnitType.DI_D04:
                    case Const.eUnitType.DI_W06:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        // The default branch catches every value except 0, so only 0 keeps the
                        // numeric layout.
                        switch (mNodeUnitCondition.actionRegAddr2Byte)
                        {
                            // No Hint or Tag is written, so the numeric field carries an empty Tag
                            // and the Hint left by the previous selection.
                            case 0:
                                txtUnitConditionHowUnit.Text = "";
                                break;
                            // Restores the state-picker layout and fills it from lstState, as the
                            // other state branches do.
                            default:
                                cboUnitConditionHow.Visibility = ViewStates.Visible;
                                edtUnitConditionHow.Visibility = ViewStates.Gone;
                                txtUnitConditionHowUnit.Visibility = ViewStates.Visible;
                                cboInequalitySign.Visibility = ViewStates.Gone;
                                txtInequalitySign.Visibility = ViewStates.Gone;
                                FuncControl.SpinnerCode(mNodeUnitCondition.lstState, ref cboUnitConditionHow, this, false);
                                txtUnitConditionHowUnit.Text = "상태로";
                                break;
                        }
                        break;

                    // Selector values 16 and 17 give temperature and percentage; others leave Tag
                    // empty.
                    case Const.eUnitType.SM_HUMI:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        // Case 16 allows a decimal lower bound of -19.9 for NONE, GW_PC or LORA_GW
                        // gateways.
                        switch (mNodeUnitCondition.actionRegAddr2Byte)
                        {
                            case 16: // 온도 
                                // The Tag bound "-19.9" is a decimal, not a whole number like most
                                // other ranges.
                                if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE)
                                { edtUnitConditionHow.Hint = "-19.9~60"; edtUnitConditionHow.Tag = "-19.9,60"; }
                                else
                                { edtUnitConditionHow.Hint = "0~60"; edtUnitConditionHow.Tag = "0,60"; }
                                txtUnitConditionHowUnit.Text = "℃";
                                break;
                            case 17: edtUnitConditionHow.Hint = "0~99"; edtUnitConditionHow.Tag = "0,99"; txtUnitConditionHowUnit.Text = "％"; break;
                        }
                        break;

                    // Case 0 gives a temperature with a "-20.0" lower bound for the firmware types
                    // that allow negatives; case 1 gives 0~99 ％.
                    case Const.eUnitType.ZL_7850R:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        switch (mNodeUnitCondition.actionRegAddr2Byte)
                        {
                            case 0: // 온도 
                                if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE)
                                { edtUnitConditionHow.Hint = "-20.0~80"; edtUnitConditionHow.Tag = "-20.0,80"; }
                                else
                                { edtUnitConditionHow.Hint = "0~80"; edtUnitConditionHow.Tag = "0,80"; }
                                txtUnitConditionHowUnit.Text = "℃";
                                break;
                            case 1: edtUnitConditionHow.Hint = "0~99"; edtUnitConditionHow.Tag = "0,99"; txtUnitConditionHowUnit.Text = "％"; break;
                        }
                        break;

                    // Register order here is the reverse of the unit above: 0 is the percentage
                    // and 1 the temperature.
                    case Const.eUnitType.FTM01:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        switch (mNodeUnitCondition.actionRegAddr2Byte)
                        {
                            case 0:
                                edtUnitConditionHow.Hint = "0~99"; edtUnitConditionHow.Tag = "0,99"; txtUnitConditionHowUnit.Text = "％";
                                break;
                            case 1: // 온도 
                                if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE)
                                { edtUnitConditionHow.Hint = "-19.9~80"; edtUnitConditionHow.Tag = "-19.9,80"; }
                                else
                                { edtUnitConditionHow.Hint = "0~80"; edtUnitConditionHow.Tag = "0,80"; }
                                txtUnitConditionHowUnit.Text = "℃";
                                break;
                        }
                        break;

                    // Eight register values share two ranges: 0 to 3 use the temperature range and
                    // 4 to 7 use 0~99 ％.
                    case Const.eUnitType.CNT_TMC100:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        // Example: selector 2 on a GW_485_AI gateway gives "0~80" with ℃, because
                        // GW_485_AI is not one of the firmware types that allow negatives here.
                        switch (mNodeUnitCondition.actionRegAddr2Byte)
                        {
                            case 0:
                            case 1:
                            case 2:
                            case 3: // 온도 
                                if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE)
                                { edtUnitConditionHow.Hint = "-20~80"; edtUnitConditionHow.Tag = "-20,80"; }
                                else
                                { edtUnitConditionHow.Hint = "0~80"; edtUnitConditionHow.Tag = "0,80"; }
                                txtUnitConditionHowUnit.Text = "℃";
                                break;
                            // Values 4 to 7 fall through to one shared percentage range.
                            case 4:
                            case 5:
                            case 6:
                            case 7:
                                edtUnitConditionHow.Hint = "0~99"; edtUnitConditionHow.Tag = "0,99"; txtUnitConditionHowUnit.Text = "％";
                                break;
                        }
                        break;

                    // Both units share selector 0 for temperature, "-19.9~60" or "0~60" by
                    // firmware type, and 1 for 0~99 ％.
                    case Const.eUnitType.AUTONICS_THD:
                    case Const.eUnitType.CNT_TM100:
                        cboInequalitySign.Visibility = ViewStates.Visible;
                        txtInequalitySign.Visibility = ViewStates.Visible;
                        cboUnitConditionHow.Visibility = ViewStates.Gone;
                        edtUnitConditionHow.Visibility = ViewStates.Visible;
                        txtUnitConditionHowUnit.Visibility = ViewStates.Visible;

                        switch (mNodeUnitCondition.actionRegAddr2Byte)
                        {
                            case 0: // 온도 
                                if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE)
                                { edtUnitConditionHow.Hint = "-19.9~60"; edtUnitConditionHow.Tag = "-19.9,60"; }
                                else
                                { edtUnitConditionHow.Hint = "0~60"; edtUnitConditionHow.Tag = "0,60"; }
                                txtUnitConditionHowUnit.Text = "℃";
                                break;
                            case 1: edtUnitConditionHow.Hint = "0~99"; edtUnitConditionHow.Tag = "0,99"; txtUnitConditionHowUnit.Text = "％";
                                break;
                        }
                        break;

                    // Unlisted unit types keep the default state-picker layout without refilling
                    // the states spinner, so it still shows the previous unit's items.
                    default:
                        break;
                }

                // 등록 할 유닛의 carryover 를 준비 한다.
                getUnitConditionHow(mNodeUnitCondition, mNodeEventSetting);
            }
            catch (Exception ex) { FuncLog.LogWrite(ex); }
        }
    }
}
