/*
 * Copies the AutoAdd form into the activity's mNodeEventSetting record. setEventSetting first
 * reads the schedule, alarm and target controls. It then uses the selected condition unit
 * (mNodeUnitCondition) to fill the trigger fields and the selected action unit (mNodeUnitAction)
 * to fill the action register fields. The condition and action types pick the branch; for 485
 * units the unit type, and often the register address, also set how the typed threshold is scaled
 * to an integer. An exception anywhere is logged and swallowed, so the record can be left partly
 * updated.
 */
using Android.App;
using System;
using PelteLin.Common;
using PelteLin.Models;
using PelteLin.Simple;
using static PelteLin.Common.FuncMath;

namespace PelteLin.SubActivity.Mode
{
    public partial class AutoAdd : Activity, IOnLongClickListener, IOnClickListener
    {
        /// <summary>
        /// Copies the form into mNodeEventSetting: schedule, alert targets, trigger with threshold
        /// and hold time, and the action registers. The record is created here when none exists.
        /// </summary>
        private void setEventSetting()
        {
            // All steps run in one try block. A failed cast, parse or null dereference stops the
            // copy at that point and hands the exception to FuncLog.LogWrite. The method then
            // returns normally: fields assigned before the failure keep their new values, later
            // ones keep their old values, and the caller gets no signal that the copy stopped
            // early.
            try
            {
                // Builds a seven-character 0/1 string from the day toggles in Sunday-to-Saturday
                // order. For example, Sunday and Wednesday checked gives "1001000", and no day
                // checked gives "0000000". The same string is stored unchanged on the record as
                // dayOfWeekBin further down.
                string dayOfWeekBin = string.Format("{0}{1}{2}{3}{4}{5}{6}", toggleSun.Checked ? 1 : 0, toggleMon.Checked ? 1 : 0, toggleTue.Checked ? 1 : 0, toggleWed.Checked ? 1 : 0, toggleThu.Checked ? 1 : 0, toggleFri.Checked ? 1 : 0, toggleSat.Checked ? 1 : 0);
                string scheduleOfWeekStr = FuncStateString.DayOfWeekStringFromBinary(dayOfWeekBin);

                // A new record is created only when the screen is not in UPDATE mode and no record
                // exists yet. In UPDATE mode the record must already be set; otherwise the first
                // field assignment below throws and the catch block logs it. An existing record is
                // edited in place, so any field this method does not write keeps the value it
                // already had.
                if (mMode != Const.eMode.UPDATE.ToString() && mNodeEventSetting == null)
                {
                    // A freshly created record starts with only the gateway's MAC address. The
                    // remaining fields are filled by the steps below or keep the model's defaults.
                    mNodeEventSetting = new NodeModeSetting
                    {
                        macAddress = mNodeGateway.mac_address
                    };
                }

                // An ALARM-classified rule is forced to alarm-on and alarm-only, whatever
                // swAlarmUse shows. Any other classification takes the switch value and always
                // clears alarm-only, so switching a rule away from ALARM resets that flag.
                if (mModeClassify == Const.eModeClassify.ALARM.ToString())
                {
                    mNodeEventSetting.isAlarm = true;
                    mNodeEventSetting.isAlarmOnly = true;
                }
                else
                {
                    mNodeEventSetting.isAlarm = swAlarmUse.Checked;
                    mNodeEventSetting.isAlarmOnly = false;
                }

                // The alarm group and camera are copied only when their combos have a selection.
                // With no selection the record keeps its previous groupID or cctvID rather than
                // having it cleared.
                if (cboAlarmGroup.SelectedItem != null)
                {
                    mNodeEventSetting.groupID = ((NodeGroup)cboAlarmGroup.SelectedItem).groupID;
                }
                if (cboAlarmGroupCCTV.SelectedItem != null)
                {
                    // The selected camera is stored by its cctvCRTime value, so cctvID holds that
                    // value and not a separate identifier.
                    mNodeEventSetting.cctvID = ((NodeCCTV)cboAlarmGroupCCTV.SelectedItem).cctvCRTime;
                }
                // The siren, manager and setup switches are copied as they stand on every call,
                // whatever the rule classification.
                mNodeEventSetting.isSiren = swSirenUse.Checked;
                mNodeEventSetting.isManager = swManagerUse.Checked;
                mNodeEventSetting.isSetup = swSetupUse.Checked;

                // The action name is stored as typed, with no trimming or empty check.
                mNodeEventSetting.actionName = edtActionName.Text;
                // Times are packed as hour*100+minute and stored as unpadded text. For example,
                // 14:05 becomes "1405" and 00:07 becomes "7". Readers of startTime and endTime
                // must parse them back as integers rather than fixed-width strings.
                mNodeEventSetting.startTime = (tpStartTime.Hour * 100 + tpStartTime.Minute).ToString();
                // endTime is first taken from the end picker, but the specific-time branch below
                // overwrites it. That branch must therefore stay after this line for its derived
                // value to win.
                mNodeEventSetting.endTime = (tpEndTime.Hour * 100 + tpEndTime.Minute).ToString();

                mNodeEventSetting.dayOfWeekBin = dayOfWeekBin;
                // Alarm targets are joined as the names of eAlarmTarget members in a fixed order:
                // Y for delegate, M for manager, N for user, C for developer. Unchecked toggles
                // add nothing. For example, delegate plus user gives "YN", and no toggle checked
                // gives an empty string.
                mNodeEventSetting.alarmTarget = string.Format("{0}{1}{2}{3}",
                    toggleDelegage.Checked ? Const.eAlarmTarget.Y.ToString() : "",
                    toggleManager.Checked ? Const.eAlarmTarget.M.ToString() : "",
                    toggleUser.Checked ? Const.eAlarmTarget.N.ToString() : "",
                    toggleDeveloper.Checked ? Const.eAlarmTarget.C.ToString() : "");

                // Without the specific-time radio, the rule uses a repeat cycle. Cycle option key
                // "0" stores 0, and key "1" stores the minutes typed in edtCycleMinute. Any other
                // key matches neither case and leaves cycleMinute as it was.
                if (!radSpecificTime.Checked)
                {
                    switch (mNodeCycleMinute.Key)
                    {
                        case "0":
                            mNodeEventSetting.cycleMinute = 0;
                            break;
                        case "1":
                            // The typed cycle goes through ExternalMethod.ToInt as it is; no range
                            // check or lower bound is applied here.
                            mNodeEventSetting.cycleMinute = ExternalMethod.ToInt(edtCycleMinute.Text);
                            break;
                    }
                }
                else
                {
                    // In specific-time mode, the end time is derived as one minute after the
                    // start, replacing the end picker's value. A start minute of 59 rolls into the
                    // next hour: 09:59 gives "1000" and 09:30 gives "931". For 23:59 the code
                    // produces (23+1)*100, which is "2400".
                    if (tpStartTime.Minute >= 59)
                    {
                        mNodeEventSetting.endTime = ((tpStartTime.Hour + 1) * 100).ToString();
                    }
                    else
                    {
                        mNodeEventSetting.endTime = (tpStartTime.Hour * 100 + tpStartTime.Minute + 1).ToString();
                    }
                    // Specific-time rules always store the constant 10000 as cycleMinute in place
                    // of a typed or zero cycle.
                    mNodeEventSetting.cycleMinute = 10000;
                }

                // The trigger type comes from the selected condition unit, while the unit division
                // comes from the division combo. That combo needs a selection, because the
                // NodeCode cast and Key access on a null item throw and end the copy.
                mNodeEventSetting.eConditionType = mNodeUnitCondition.eConditionType;
                mNodeEventSetting.eConditionUnitDivision = ExternalMethod.ParseEnum<Const.eUnitDivision>(((NodeCode)cboUnitConditionDivision.SelectedItem).Key);
                // orderNum is derived by Const.getIO2EventUnitNum from the condition type and the
                // unit's number. It has to run after eConditionType is assigned on the line above.
                mNodeEventSetting.orderNum = Const.getIO2EventUnitNum(mNodeEventSetting.eConditionType, mNodeUnitCondition.unitNum);

                // Where the threshold lands depends on the condition type. Temperature, humidity
                // and the option-based types put it in orderValue. The 485-style types put the
                // unit's own action value in orderValue and the threshold in orderRegValue.
                switch (mNodeUnitCondition.eConditionType)
                {
                    // With no condition, all four trigger values are set to zero, so values from
                    // an edited record do not carry over into a rule that has no trigger.
                    case Const.eScheduleConditionType.None:
                        mNodeEventSetting.orderValue = 0;
                        mNodeEventSetting.newOrderRegLength = 0;
                        mNodeEventSetting.orderRegValue = 0;
                        mNodeEventSetting.orderRegAddr2Byte = 0;
                        break;
                    // For a 485 condition unit, orderValue and the register length come from the
                    // unit itself. The typed threshold is converted to an integer register value
                    // by the inner switch, and the register address is copied after that switch.
                    case Const.eScheduleConditionType.Unit485:
                        mNodeEventSetting.orderValue = mNodeUnitCondition.actionValue;
                        mNodeEventSetting.newOrderRegLength = mNodeUnitCondition.RegLength;

                        switch (mNodeUnitCondition.eUnitType)
                        {
                            case Const.eUnitType.WIND_SPEED:
                                // Wind speed is multiplied by Const.NUM_100. For a typed 2.5, the
                                // product 2.5 × Const.NUM_100 is formatted as text before ToInt
                                // converts it.
                                mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_100).ToString());
                                break;
                            case Const.eUnitType.FX_R4:
                            case Const.eUnitType.PR_3000_FSJT_N01:
                                // These two types, and the pair in the next case, both scale by
                                // Const.NUM_10. They are kept as separate cases but produce
                                // identical results.
                                mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                break;
                            case Const.eUnitType.CONOTEC_TEMP:
                            case Const.eUnitType.FOX_2001FR:
                                mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                break;
                            case Const.eUnitType.KD5870B:
                                mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(ExternalMethod.ToDouble(edtUnitConditionHow.Text).ToString());
                                break;
                            case Const.eUnitType.RS_CO2_N01_2:
                                mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(ExternalMethod.ToDouble(edtUnitConditionHow.Text).ToString());
                                break;
                            case Const.eUnitType.SM7870B:
                                mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(ExternalMethod.ToDouble(edtUnitConditionHow.Text).ToString());
                                break;
                            case Const.eUnitType.JF_PRESSURE:
                                // Pressure uses Const.NUM_1000, the only factor of that size in
                                // the single-register unit types.
                                mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_1000).ToString());
                                break;
                            case Const.eUnitType.PYR20:
                                mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(ExternalMethod.ToDouble(edtUnitConditionHow.Text).ToString());
                                break;
                            case Const.eUnitType.ZTS_300AL_RA_N01:
                                mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(ExternalMethod.ToDouble(edtUnitConditionHow.Text).ToString());
                                break;
                            case Const.eUnitType.ALS20:
                                mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(ExternalMethod.ToDouble(edtUnitConditionHow.Text).ToString());
                                break;
                            case Const.eUnitType.CONOTEC_TEMP_HUMI:
                            case Const.eUnitType.FOX_300AR1:
                            case Const.eUnitType.FOX_8300R1:
                                // For these three types the scale depends on the target register.
                                // Address 72 keeps the number as typed, and 84 multiplies it by
                                // Const.NUM_10. Any other address matches no case and leaves
                                // orderRegValue as it was.
                                switch (mNodeUnitCondition.actionRegAddr2Byte)
                                {
                                    case 72:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(ExternalMethod.ToDouble(edtUnitConditionHow.Text).ToString());
                                        break;
                                    case 84:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                }

                                break;
                            case Const.eUnitType.DSFOX_XR10:
                                // Only register address 100 is handled for this type, scaled by
                                // Const.NUM_10. Every other address leaves orderRegValue
                                // unchanged.
                                switch (mNodeUnitCondition.actionRegAddr2Byte)
                                {
                                    case 100:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                }
                                break;
                            case Const.eUnitType.FS_600R:
                                // Unlike the types just above, address 72 is scaled by
                                // Const.NUM_10 here, as is 84, while 76 and 90 are taken unscaled.
                                // So the same address number can need a different scale on a
                                // different unit type.
                                switch (mNodeUnitCondition.actionRegAddr2Byte)
                                {
                                    case 72:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                    case 84:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                    case 76:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(ExternalMethod.ToDouble(edtUnitConditionHow.Text).ToString());
                                        break;
                                    case 90:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(ExternalMethod.ToDouble(edtUnitConditionHow.Text).ToString());
                                        break;
                                }
                                break;
                            case Const.eUnitType.GTX32C:
                            case Const.eUnitType.GTX50:
                                // For both types, address 7 is unscaled while 8 and 9 are
                                // multiplied by Const.NUM_10. Other addresses write nothing.
                                switch (mNodeUnitCondition.actionRegAddr2Byte)
                                {
                                    case 7:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(ExternalMethod.ToDouble(edtUnitConditionHow.Text).ToString());
                                        break;
                                    case 8:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                    case 9:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                }
                                break;
                            case Const.eUnitType.P5507:
                                // This type is always converted unscaled, whatever register
                                // address the condition targets.
                                mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(ExternalMethod.ToDouble(edtUnitConditionHow.Text).ToString());
                                break;
                            case Const.eUnitType.IS_TM_485_NH_200:
                                // Addresses 2 and 3 both scale by Const.NUM_100. Any other address
                                // leaves orderRegValue untouched.
                                switch (mNodeUnitCondition.actionRegAddr2Byte)
                                {
                                    case 2:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_100).ToString());
                                        break;
                                    case 3:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_100).ToString());
                                        break;
                                }
                                break;
                            case Const.eUnitType.ENV_TEMP_HUMI:
                                // Addresses 1 and 2 both scale by Const.NUM_10. Any other address
                                // leaves orderRegValue untouched.
                                switch (mNodeUnitCondition.actionRegAddr2Byte)
                                {
                                    case 1:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                    case 2:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                }
                                break;
                            case Const.eUnitType.EC10_SOIL_C:
                                // This type uses three conversions: addresses 0 and 1 scale by
                                // Const.NUM_100, address 2 by Const.NUM_1000, and addresses 3 and
                                // 4 pass the text straight to ToInt.
                                switch (mNodeUnitCondition.actionRegAddr2Byte)
                                {
                                    case 0:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_100).ToString());
                                        break;
                                    case 1:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_100).ToString());
                                        break;
                                    case 2:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_1000).ToString());
                                        break;
                                    case 3:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(edtUnitConditionHow.Text);
                                        break;
                                    case 4:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(edtUnitConditionHow.Text);
                                        break;
                                }
                                break;
                            case Const.eUnitType.ECTHNKPH_N01_TR_2:
                                // Addresses 0, 1 and 3 scale by Const.NUM_10, while address 2
                                // passes the raw text to ToInt.
                                switch (mNodeUnitCondition.actionRegAddr2Byte)
                                {
                                    case 0:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                    case 1:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                    case 2:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(edtUnitConditionHow.Text);
                                        break;
                                    case 3:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                }
                                break;
                            case Const.eUnitType.pE_200A:
                                // Both handled addresses, 0 and 1, scale by Const.NUM_100.
                                switch (mNodeUnitCondition.actionRegAddr2Byte)
                                {
                                    case 0:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_100).ToString());
                                        break;
                                    case 1:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_100).ToString());
                                        break;

                                }
                                break;
                            case Const.eUnitType.PE_300:
                                // Each handled address uses a different scale: 1 is unscaled, 2
                                // uses Const.NUM_100 and 3 uses Const.NUM_10.
                                switch (mNodeUnitCondition.actionRegAddr2Byte)
                                {
                                    case 1:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(ExternalMethod.ToDouble(edtUnitConditionHow.Text).ToString());
                                        break;
                                    case 2:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_100).ToString());
                                        break;
                                    case 3:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                }
                                break;
                            case Const.eUnitType.AUTONICS_THD:
                                // Addresses 0 and 1 both scale by Const.NUM_100. Other addresses
                                // write nothing.
                                switch (mNodeUnitCondition.actionRegAddr2Byte)
                                {
                                    case 0:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_100).ToString());
                                        break;
                                    case 1:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_100).ToString());
                                        break;
                                }
                                break;
                            case Const.eUnitType.SM_HUMI:
                                // Only addresses 16 and 17 are handled, both scaled by
                                // Const.NUM_100.
                                switch (mNodeUnitCondition.actionRegAddr2Byte)
                                {
                                    case 16:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_100).ToString());
                                        break;
                                    case 17:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_100).ToString());
                                        break;
                                }
                                break;
                            case Const.eUnitType.ZL_7850R:
                                // Addresses 0 and 1 scale by Const.NUM_10. This pattern repeats
                                // for the next two types.
                                switch (mNodeUnitCondition.actionRegAddr2Byte)
                                {
                                    case 0:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                    case 1:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                }
                                break;
                            case Const.eUnitType.FTM01:
                                switch (mNodeUnitCondition.actionRegAddr2Byte)
                                {
                                    case 0:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                    case 1:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                }
                                break;
                            case Const.eUnitType.CNT_TM100:
                                // Same handling as the two types above: addresses 0 and 1 scaled
                                // by Const.NUM_10.
                                switch (mNodeUnitCondition.actionRegAddr2Byte)
                                {
                                    case 0:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                    case 1:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                }
                                break;
                            case Const.eUnitType.CNT_TMC100:
                                // Addresses 0 through 7 all scale by Const.NUM_10, even though
                                // they are grouped into three separate case blocks. Address 8 or
                                // higher writes nothing.
                                switch (mNodeUnitCondition.actionRegAddr2Byte)
                                {
                                    case 0:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                    case 1:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                    case 2:
                                    case 3:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                    case 4:
                                    case 5:
                                    case 6:
                                    case 7:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                }
                                break;
                            case Const.eUnitType.SM_BCT:
                                // Address 1 reads the chosen option code from cboUnitConditionHow,
                                // which must then have a selection. Addresses 2 and 3 read the
                                // text box scaled by Const.NUM_10.
                                switch (mNodeUnitCondition.actionRegAddr2Byte)
                                {
                                    case 1:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(((NodeCode)cboUnitConditionHow.SelectedItem).codeValue);
                                        break;
                                    case 2:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                    case 3:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                }
                                break;
                            case Const.eUnitType.ENVIRONMENTAL_MON:
                                // Addresses 0 and 1 scale by Const.NUM_10, and addresses 2 to 4
                                // pass the raw text to ToInt.
                                switch (mNodeUnitCondition.actionRegAddr2Byte)
                                {
                                    case 0:
                                    case 1:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                    case 2:
                                    case 3:
                                    case 4:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(edtUnitConditionHow.Text);
                                        break;
                                }
                                break;
                            case Const.eUnitType.CWT_SAQ:
                                // Addresses 2 and 3 scale by Const.NUM_10. The listed addresses 0,
                                // 1, 4, 5, 8, 12 and 18 take the raw text. Any address outside
                                // these leaves orderRegValue as it was.
                                switch (mNodeUnitCondition.actionRegAddr2Byte)
                                {
                                    case 2:
                                    case 3:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_10).ToString());
                                        break;
                                    case 0:
                                    case 1:
                                    case 4:
                                    case 5:
                                    case 8:
                                    case 12:
                                    case 18:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(edtUnitConditionHow.Text);
                                        break;
                                }
                                break;
                            case Const.eUnitType.RM_5C2:
                                // All three handled addresses take the option code from
                                // cboUnitConditionHow rather than a typed number, so the combo
                                // must have a selection for them.
                                switch (mNodeUnitCondition.actionRegAddr2Byte)
                                {
                                    case 1:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(((NodeCode)cboUnitConditionHow.SelectedItem).codeValue);
                                        break;
                                    case 256:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(((NodeCode)cboUnitConditionHow.SelectedItem).codeValue);
                                        break;
                                    case 512:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(((NodeCode)cboUnitConditionHow.SelectedItem).codeValue);
                                        break;
                                }
                                break;
                            case Const.eUnitType.SM_420:
                                // Address 1 scales by the unit's own unit_collection_value instead
                                // of a constant, while 2 and 3 use Const.NUM_100.
                                switch (mNodeUnitCondition.actionRegAddr2Byte)
                                {
                                    case 1:
                                        // The factor is the unit's collection value. For example,
                                        // a typed 4 with unit_collection_value 25 gives 4 × 25.0 =
                                        // 100, formatted as "100" before ToInt.
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * (mNodeUnitCondition.unit_collection_value * 1.0f)).ToString());
                                        break;
                                    case 2:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_100).ToString());
                                        break;
                                    case 3:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt((ExternalMethod.ToDouble(edtUnitConditionHow.Text) * Const.NUM_100).ToString());
                                        break;
                                }
                                break;
                            case Const.eUnitType.DI_W06:
                            case Const.eUnitType.DI_D04:
                                // Address 0 takes the typed text, and every other address takes
                                // the option code. Unlike most inner switches this one has a
                                // default, so a value is always written for these types.
                                switch (mNodeUnitCondition.actionRegAddr2Byte)
                                {
                                    case 0:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(edtUnitConditionHow.Text);
                                        break;
                                    default:
                                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(((NodeCode)cboUnitConditionHow.SelectedItem).codeValue);
                                        break;
                                }
                                break;
                            // No threshold is written for this type, so orderRegValue keeps
                            // whatever the record held. The register address after the switch is
                            // still copied.
                            case Const.eUnitType.ICTS_TEMP:
                                break;
                            // These listed types share the default branch with every type not
                            // named above. The threshold is the code of the option chosen in
                            // cboUnitConditionHow, which must have a selection.
                            case Const.eUnitType.RELAY_CONTROL:
                            case Const.eUnitType.RM_30L:
                            case Const.eUnitType.MC_220:
                            case Const.eUnitType.LSLV_G100:
                            default:
                                mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(((NodeCode)cboUnitConditionHow.SelectedItem).codeValue);
                                break;
                        }
                        // The condition's register address is copied after the inner switch for
                        // every 485 unit type, including ICTS_TEMP and addresses that no inner
                        // case handled.
                        mNodeEventSetting.orderRegAddr2Byte = mNodeUnitCondition.actionRegAddr2Byte;
                        break;
                    // Temperature and humidity conditions store their threshold in orderValue. The
                    // unit's purpose code decides whether the typed value is scaled by the unit's
                    // io_toggle_time.
                    case Const.eScheduleConditionType.Tempertrue:
                    case Const.eScheduleConditionType.Humidity:
                        if (mNodeUnitCondition.nodeUnit.nodePurpose.codeValue == Const.eEnvironmentSensor.SUPPLY.ToString())
                        {
                            int enteredValue = ExternalMethod.ToInt(edtUnitConditionHow.Text);
                            switch (mNodeUnitCondition.eConditionType)
                            {
                                case Const.eScheduleConditionType.Tempertrue:
                                    // The temperature threshold is the typed integer times
                                    // io_toggle_time. For example, 30 with an io_toggle_time of 5
                                    // stores 150.
                                    mNodeEventSetting.orderValue = enteredValue * mNodeUnitCondition.nodeUnit.io_toggle_time;
                                    break;
                                case Const.eScheduleConditionType.Humidity:
                                    // Humidity also divides by 1000f and passes the result to
                                    // FuncMath.Round. For example, 50 with an io_toggle_time of
                                    // 200 gives 10000 / 1000f = 10.0 before rounding.
                                    mNodeEventSetting.orderValue = Round(enteredValue * mNodeUnitCondition.nodeUnit.io_toggle_time / 1000f);
                                    break;
                            }
                        }
                        else
                        {
                            // For any other purpose, the typed integer is stored as is.
                            mNodeEventSetting.orderValue = ExternalMethod.ToInt(edtUnitConditionHow.Text);
                        }
                        break;
                    // A virtual 485 condition copies the register address, action value and
                    // register length from the unit, like the 485 path. The threshold goes into
                    // orderRegValue.
                    case Const.eScheduleConditionType.Virtual485:
                        mNodeEventSetting.orderRegAddr2Byte = mNodeUnitCondition.actionRegAddr2Byte;
                        mNodeEventSetting.orderValue = mNodeUnitCondition.actionValue;
                        mNodeEventSetting.newOrderRegLength = mNodeUnitCondition.RegLength;

                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(edtUnitConditionHow.Text);
                        // The unit's purpose codeValue must parse as an eUnitV485Action.
                        // Enum.Parse throws when it matches no member, which ends the copy in the
                        // catch block. A BUTTON purpose takes the threshold from the option combo,
                        // and any other purpose takes it from the text box.
                        Const.eUnitV485Action vertual485Prupose = (Const.eUnitV485Action)Enum.Parse(typeof(Const.eUnitV485Action), mNodeUnitCondition.nodePurpose.codeValue);
                        if (vertual485Prupose == Const.eUnitV485Action.BUTTON)
                        {
                            mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(((NodeCode)cboUnitConditionHow.SelectedItem).codeValue);
                        }
                        else
                        {
                            mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(edtUnitConditionHow.Text);
                        }
                        break;
                    // These condition types store only the chosen option code in orderValue. No
                    // register fields are written for them.
                    case Const.eScheduleConditionType.Sensor:
                    case Const.eScheduleConditionType.Relay:
                    case Const.eScheduleConditionType.WaterLevel:
                        mNodeEventSetting.orderValue = ExternalMethod.ToInt(((NodeCode)cboUnitConditionHow.SelectedItem).codeValue);
                        break;
                    // Condition types whose numeric value lies between 70 and 85 inclusive share
                    // this path. It takes the unit's action value and register length, with the
                    // chosen option code as orderRegValue. Cases listed earlier are tested first,
                    // and this path does not write orderRegAddr2Byte.
                    case Const.eScheduleConditionType conditionType when (int)conditionType >= 70 && (int)conditionType <= 85:
                        mNodeEventSetting.orderValue = mNodeUnitCondition.actionValue;
                        mNodeEventSetting.newOrderRegLength = mNodeUnitCondition.RegLength;
                        mNodeEventSetting.orderRegValue = ExternalMethod.ToInt(((NodeCode)cboUnitConditionHow.SelectedItem).codeValue);
                        break;
                    default:
                        // Any remaining condition type stores the chosen option code in
                        // orderValue, and cboUnitConditionHow must have a selection.
                        mNodeEventSetting.orderValue = ExternalMethod.ToInt(((NodeCode)cboUnitConditionHow.SelectedItem).codeValue);
                        break;
                }

                // With no condition, the comparison is fixed to Equal and the hold time to 0.
                // Neither the sign combo nor the keep-seconds box is read in that case.
                if (mNodeUnitCondition.eConditionType == Const.eScheduleConditionType.None)
                {
                    mNodeEventSetting.inequaltySign = Const.eComparisonCondtion.Equal;
                    mNodeEventSetting.orderKeepSecond = 0;

                }
                else
                {
                    // The comparison is the numeric code of the chosen sign option, converted
                    // through Enum.ToObject. Enum.ToObject accepts any integer, including one with
                    // no named eComparisonCondtion member.
                    int inequaltySign = ExternalMethod.ToInt(((NodeCode)cboInequalitySign.SelectedItem).codeValue);
                    mNodeEventSetting.inequaltySign = (Const.eComparisonCondtion)Enum.ToObject(typeof(Const.eComparisonCondtion), inequaltySign);

                    // The hold time is the typed seconds converted by ToInt, with no range check
                    // here.
                    mNodeEventSetting.orderKeepSecond = ExternalMethod.ToInt(edtKeepSecond.Text);
                }

                // The action type and unit number are copied before the action switch. The IR_485
                // branch later replaces actionNum with the unit's own actionNum.
                mNodeEventSetting.eActionType = mNodeUnitAction.eActionType;
                mNodeEventSetting.actionNum = mNodeUnitAction.unitNum;

                // Each action type fills a different set of address and value fields. Fields a
                // branch does not assign keep their earlier values on an edited record.
                switch (mNodeUnitAction.eActionType)
                {
                    case Const.eScheduleActionType.Unit485:
                        // Unit485 actions start with actionValue set to Const.NUM_6, which
                        // WANGJO_RELAY8 later replaces. They copy the unit type into the record's
                        // nodeUnitAction, which must already exist on the record.
                        mNodeEventSetting.actionValue = Const.NUM_6;
                        mNodeEventSetting.newActionRegLength = mNodeUnitAction.RegLength;
                        mNodeEventSetting.nodeUnitAction.eUnitType = mNodeUnitAction.eUnitType;
                        switch (mNodeUnitAction.eUnitType)
                        {
                            case Const.eUnitType.RELAY_CONTROL:
                            case Const.eUnitType.RM_30L:
                            case Const.eUnitType.MC_220:
                            case Const.eUnitType.RM_5C2:
                                // For these types, the purpose key is parsed as an
                                // eUnitRelayAction. Every case, including the default, takes
                                // register address 1 from the purpose's codeValue and address 2
                                // from the action unit, and only the value pair differs.
                                switch (ExternalMethod.ParseEnum<Const.eUnitRelayAction>(mNodeUnitAction.nodePurposeNew.Key))
                                {
                                    // The fixed value pairs are: SETTING_ACTION 2/0, ON 1/0, OFF
                                    // 0/0, ONON 3/0, ONOFF 1/0, OFFON 2/0 and OFFOFF 0/0. ONOFF
                                    // therefore writes the same as ON, OFFON the same as
                                    // SETTING_ACTION, and OFFOFF the same as OFF.
                                    case Const.eUnitRelayAction.SETTING_ACTION:
                                        mNodeEventSetting.actionRegAddr1 = ExternalMethod.ToInt(mNodeUnitAction.nodePurposeNew.codeValue);
                                        mNodeEventSetting.actionRegAddr2 = mNodeUnitAction.actionRegAddr2;
                                        mNodeEventSetting.actionRegValue1 = 2;
                                        mNodeEventSetting.actionRegValue2 = 0;
                                        break;
                                    case Const.eUnitRelayAction.ON:
                                        mNodeEventSetting.actionRegAddr1 = ExternalMethod.ToInt(mNodeUnitAction.nodePurposeNew.codeValue);
                                        mNodeEventSetting.actionRegAddr2 = mNodeUnitAction.actionRegAddr2;
                                        mNodeEventSetting.actionRegValue1 = 1;
                                        mNodeEventSetting.actionRegValue2 = 0;
                                        break;
                                    case Const.eUnitRelayAction.OFF:
                                        mNodeEventSetting.actionRegAddr1 = ExternalMethod.ToInt(mNodeUnitAction.nodePurposeNew.codeValue);
                                        mNodeEventSetting.actionRegAddr2 = mNodeUnitAction.actionRegAddr2;
                                        mNodeEventSetting.actionRegValue1 = 0;
                                        mNodeEventSetting.actionRegValue2 = 0;
                                        break;
                                    case Const.eUnitRelayAction.ONON:
                                        mNodeEventSetting.actionRegAddr1 = ExternalMethod.ToInt(mNodeUnitAction.nodePurposeNew.codeValue);
                                        mNodeEventSetting.actionRegAddr2 = mNodeUnitAction.actionRegAddr2;
                                        mNodeEventSetting.actionRegValue1 = 3;
                                        mNodeEventSetting.actionRegValue2 = 0;
                                        break;
                                    case Const.eUnitRelayAction.ONOFF:
                                        mNodeEventSetting.actionRegAddr1 = ExternalMethod.ToInt(mNodeUnitAction.nodePurposeNew.codeValue);
                                        mNodeEventSetting.actionRegAddr2 = mNodeUnitAction.actionRegAddr2;
                                        mNodeEventSetting.actionRegValue1 = 1;
                                        mNodeEventSetting.actionRegValue2 = 0;
                                        break;
                                    case Const.eUnitRelayAction.OFFON:
                                        mNodeEventSetting.actionRegAddr1 = ExternalMethod.ToInt(mNodeUnitAction.nodePurposeNew.codeValue);
                                        mNodeEventSetting.actionRegAddr2 = mNodeUnitAction.actionRegAddr2;
                                        mNodeEventSetting.actionRegValue1 = 2;
                                        mNodeEventSetting.actionRegValue2 = 0;
                                        break;
                                    case Const.eUnitRelayAction.OFFOFF:
                                        mNodeEventSetting.actionRegAddr1 = ExternalMethod.ToInt(mNodeUnitAction.nodePurposeNew.codeValue);
                                        mNodeEventSetting.actionRegAddr2 = mNodeUnitAction.actionRegAddr2;
                                        mNodeEventSetting.actionRegValue1 = 0;
                                        mNodeEventSetting.actionRegValue2 = 0;
                                        break;
                                    // All four BUTTON_ON variants write value 1 with the action
                                    // unit's io_toggle_time as the second value. The variant
                                    // suffix is not encoded by this method; it only travels with
                                    // the purpose copied at the end.
                                    case Const.eUnitRelayAction.BUTTON_ON:
                                    case Const.eUnitRelayAction.BUTTON_ON_SEC:
                                    case Const.eUnitRelayAction.BUTTON_ON_MIN:
                                    case Const.eUnitRelayAction.BUTTON_ON_10SEC:
                                        mNodeEventSetting.actionRegAddr1 = ExternalMethod.ToInt(mNodeUnitAction.nodePurposeNew.codeValue);
                                        mNodeEventSetting.actionRegAddr2 = mNodeUnitAction.actionRegAddr2;
                                        mNodeEventSetting.actionRegValue1 = 1;
                                        mNodeEventSetting.actionRegValue2 = mNodeUnitAction.io_toggle_time;
                                        break;
                                    // The BUTTON_OFF variants mirror BUTTON_ON but write value 0
                                    // as the first value.
                                    case Const.eUnitRelayAction.BUTTON_OFF:
                                    case Const.eUnitRelayAction.BUTTON_OFF_SEC:
                                    case Const.eUnitRelayAction.BUTTON_OFF_MIN:
                                    case Const.eUnitRelayAction.BUTTON_OFF_10SEC:
                                        mNodeEventSetting.actionRegAddr1 = ExternalMethod.ToInt(mNodeUnitAction.nodePurposeNew.codeValue);
                                        mNodeEventSetting.actionRegAddr2 = mNodeUnitAction.actionRegAddr2;
                                        mNodeEventSetting.actionRegValue1 = 0;
                                        mNodeEventSetting.actionRegValue2 = mNodeUnitAction.io_toggle_time;
                                        break;
                                    // All sixteen ACTION_KEEP variants store the unit's
                                    // unit_collection_value and io_toggle_time as the value pair.
                                    // The variant itself again travels only through
                                    // nodePurposeNew.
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
                                        mNodeEventSetting.actionRegAddr1 = ExternalMethod.ToInt(mNodeUnitAction.nodePurposeNew.codeValue);
                                        mNodeEventSetting.actionRegAddr2 = mNodeUnitAction.actionRegAddr2;
                                        mNodeEventSetting.actionRegValue1 = mNodeUnitAction.unit_collection_value;
                                        mNodeEventSetting.actionRegValue2 = mNodeUnitAction.io_toggle_time;
                                        break;
                                    // Unrecognised relay purposes store the same fields as
                                    // ACTION_KEEP, except that the second value comes from
                                    // mNodeUnitAction.nodeUnit.io_toggle_time. That nodeUnit must
                                    // therefore be non-null here.
                                    default:
                                        mNodeEventSetting.actionRegAddr1 = ExternalMethod.ToInt(mNodeUnitAction.nodePurposeNew.codeValue);
                                        mNodeEventSetting.actionRegAddr2 = mNodeUnitAction.actionRegAddr2;
                                        mNodeEventSetting.actionRegValue1 = mNodeUnitAction.unit_collection_value;
                                        mNodeEventSetting.actionRegValue2 = mNodeUnitAction.nodeUnit.io_toggle_time;
                                        break;
                                }
                                break;
                            // This type writes only the two-byte address and value, taken from the
                            // purpose's codeValue and codeValue2. The paired address and value
                            // fields are left as they were.
                            case Const.eUnitType.LSLV_G100:
                                mNodeEventSetting.actionRegAddr2Byte = ExternalMethod.ToInt(mNodeUnitAction.nodePurposeNew.codeValue);
                                mNodeEventSetting.actionRegValue2Byte = ExternalMethod.ToInt(mNodeUnitAction.nodePurposeNew.codeValue2);
                                break;
                            // This type overrides the action value set above with Const.NUM_5 and
                            // takes its register value from the chosen action option.
                            case Const.eUnitType.WANGJO_RELAY8:
                                mNodeEventSetting.actionValue = Const.NUM_5;
                                mNodeEventSetting.actionRegValue2Byte = ExternalMethod.ToInt(((NodeCode)cboUnitActionHow.SelectedItem).codeValue);
                                break;
                            case Const.eUnitType.MOTOR_CONTROL:
                            case Const.eUnitType.MOTOR_MTC485_DC:
                            case Const.eUnitType.MOTOR_MTC485_AC:
                            case Const.eUnitType.MT_5AC:
                            case Const.eUnitType.MT_5DC:
                            case Const.eUnitType.MT_FDC:
                            case Const.eUnitType.MT_8DC:
                                // Motor-style types take address 1 from the purpose code and
                                // always set address 2 to 0. UP writes 1, DOWN writes 2 and STOP
                                // writes 0, each with 0 as the second value.
                                switch (ExternalMethod.ParseEnum<Const.eUnitMotorAction>(mNodeUnitAction.nodePurposeNew.Key))
                                {
                                    case Const.eUnitMotorAction.UP:      // 열림
                                        mNodeEventSetting.actionRegAddr1 = ExternalMethod.ToInt(mNodeUnitAction.nodePurposeNew.codeValue);
                                        mNodeEventSetting.actionRegAddr2 = 0;
                                        mNodeEventSetting.actionRegValue1 = 1;
                                        mNodeEventSetting.actionRegValue2 = 0;
                                        break;
                                    case Const.eUnitMotorAction.DOWN:    // 닫힘
                                        mNodeEventSetting.actionRegAddr1 = ExternalMethod.ToInt(mNodeUnitAction.nodePurposeNew.codeValue);
                                        mNodeEventSetting.actionRegAddr2 = 0;
                                        mNodeEventSetting.actionRegValue1 = 2;
                                        mNodeEventSetting.actionRegValue2 = 0;
                                        break;
                                    case Const.eUnitMotorAction.STOP:    // 정지
                                        mNodeEventSetting.actionRegAddr1 = ExternalMethod.ToInt(mNodeUnitAction.nodePurposeNew.codeValue);
                                        mNodeEventSetting.actionRegAddr2 = 0;
                                        mNodeEventSetting.actionRegValue1 = 0;
                                        mNodeEventSetting.actionRegValue2 = 0;
                                        break;
                                    // The UP_STOP variants write the UP value together with the
                                    // unit's io_toggle_time as the second value.
                                    case Const.eUnitMotorAction.UP_STOP:    // 열림-정지
                                    case Const.eUnitMotorAction.UP_STOP_S:    // 열림-정지
                                    case Const.eUnitMotorAction.UP_STOP_M:    // 열림-정지
                                        mNodeEventSetting.actionRegAddr1 = ExternalMethod.ToInt(mNodeUnitAction.nodePurposeNew.codeValue);
                                        mNodeEventSetting.actionRegAddr2 = 0;
                                        mNodeEventSetting.actionRegValue1 = 1;
                                        mNodeEventSetting.actionRegValue2 = mNodeUnitAction.io_toggle_time;
                                        break;
                                    // The DOWN_STOP variants write the DOWN value together with
                                    // the unit's io_toggle_time.
                                    case Const.eUnitMotorAction.DOWN_STOP:  // 닫힘-정지
                                    case Const.eUnitMotorAction.DOWN_STOP_S:  // 닫힘-정지
                                    case Const.eUnitMotorAction.DOWN_STOP_M:  // 닫힘-정지
                                        mNodeEventSetting.actionRegAddr1 = ExternalMethod.ToInt(mNodeUnitAction.nodePurposeNew.codeValue);
                                        mNodeEventSetting.actionRegAddr2 = 0;
                                        mNodeEventSetting.actionRegValue1 = 2;
                                        mNodeEventSetting.actionRegValue2 = mNodeUnitAction.io_toggle_time;
                                        break;
                                    // An unrecognised motor purpose uses a fixed address 2 instead
                                    // of the purpose's code. Otherwise it writes the same values
                                    // as DOWN_STOP.
                                    default:
                                        mNodeEventSetting.actionRegAddr1 = 2;
                                        mNodeEventSetting.actionRegAddr2 = 0;
                                        mNodeEventSetting.actionRegValue1 = 2;
                                        mNodeEventSetting.actionRegValue2 = mNodeUnitAction.io_toggle_time;
                                        break;
                                }
                                break;
                            // The virtual 485 unit types set only the two-byte register value from
                            // the chosen action option. Addresses keep their earlier values.
                            case Const.eUnitType.V_485:
                            case Const.eUnitType.V_485_SAVE:
                            case Const.eUnitType.V_485_2:
                            case Const.eUnitType.V_485_SAVE_2:
                                mNodeEventSetting.actionRegValue2Byte = ExternalMethod.ToInt(((NodeCode)cboUnitActionHow.SelectedItem).codeValue);
                                break;
                            // Any other 485 unit type sets only actionRegAddr1 to 1 and leaves the
                            // other action fields untouched.
                            default:
                                mNodeEventSetting.actionRegAddr1 = 1;
                                break;
                        }
                        break;
                    case Const.eScheduleActionType.Virtual485:
                        // A virtual 485 action uses Const.NUM_6, the unit's two-byte address and
                        // register length, and the chosen option code as the register value.
                        mNodeEventSetting.actionValue = Const.NUM_6;
                        mNodeEventSetting.actionRegAddr2Byte = mNodeUnitAction.actionRegAddr2Byte;
                        mNodeEventSetting.newActionRegLength = mNodeUnitAction.RegLength;
                        mNodeEventSetting.actionRegValue2Byte = ExternalMethod.ToInt(((NodeCode)cboUnitActionHow.SelectedItem).codeValue);
                        break;
                    // An IR_485 action zeroes the two-byte address and takes both the action
                    // number and value from the unit, replacing the unitNum written before the
                    // switch.
                    case Const.eScheduleActionType.IR_485:
                        mNodeEventSetting.actionRegAddr2Byte = 0;
                        mNodeEventSetting.actionNum = mNodeUnitAction.actionNum;
                        mNodeEventSetting.actionValue = mNodeUnitAction.actionValue;
                        break;
                    // Any other action type uses address 1, the chosen action option code as
                    // actionValue and 0 as the second value. cboUnitActionHow must therefore have
                    // a selection.
                    default:
                        mNodeEventSetting.actionRegAddr1 = 1;
                        mNodeEventSetting.actionValue = ExternalMethod.ToInt(((NodeCode)cboUnitActionHow.SelectedItem).codeValue);
                        mNodeEventSetting.actionValue2 = 0;
                        break;
                }
                // The chosen purpose is copied onto the record's nodeUnitAction after the switch
                // for every action type. This needs nodeUnitAction to be non-null even for types
                // whose branch never touched it.
                mNodeEventSetting.nodeUnitAction.nodePurposeNew = mNodeUnitAction.nodePurposeNew;
            }
            catch (System.Exception ex)
            {
                // The exception is logged with a null second argument and then dropped; nothing is
                // rethrown or shown to the user from here.
                FuncLog.LogWrite(ex, null);
            }
        }

    }
}
