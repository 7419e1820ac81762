/*
 * Builds the list of actions that can be scheduled in automatic mode: one NodeAutoModeUnit for
 * each supported unit in mListNodeGroupUnit, after a leading "NONE" entry. Each unit's device type
 * decides which action codes from FuncDictionary are kept. For several types the firmware version
 * or the register start address also affects that choice. Each kept code's description is then
 * filled with the unit's on and off state texts. The finished list replaces mListNodeUnitAction
 * and is sorted by actionNum and then actionRegAddr2Byte. Unit types without a case are left out,
 * and an exception that escapes the per-unit work is logged and ends the build early.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using PelteLin.Common;
using PelteLin.Models;
using PelteLin.Simple;

namespace PelteLin.SubActivity.Mode
{
    public partial class AutoAdd : Android.App.Activity, IOnLongClickListener, IOnClickListener
    {
        /// <summary>
        /// 유닛 동작 리스트 생성
        /// </summary>
        private void getUnitActionList(bool pConditionExclude = false)
        {
            // An exception thrown outside the inner per-code try jumps to the catch at the end.
            // Units already added stay in mListNodeUnitAction, later units are not processed, and
            // the final sort is skipped.
            try
            {
                // Clearing first makes each call a full rebuild, so calling the method again does
                // not append a second copy of every action.
                mListNodeUnitAction.Clear();

                // The "NONE" entry has an empty NodeCode, an empty NodeUnit and zero numeric
                // fields. It is added before the loop, so it is present even when
                // mListNodeGroupUnit is empty.
                NodeAutoModeUnit actionNone = new NodeAutoModeUnit(mMacAddress, "동작 없음", "NONE", Const.eScheduleConditionType.None, Const.eScheduleActionType.None, 0, 0, 0, 0, new NodeCode(), 0, 0, new NodeUnit());
                mListNodeUnitAction.Add(actionNone);

                // Each group unit yields at most one entry: the switch below either configures the
                // new unit or sets it to null.
                foreach (NodeUnit groupUnit in mListNodeGroupUnit)
                {
                    // Every unit starts as a Relay action carrying the source unit's address,
                    // function, register fields, purpose code, toggle time and correction value,
                    // plus the NodeUnit itself. The switch then overrides eActionType, the name
                    // and the state list as each device type requires.
                    NodeAutoModeUnit unit = new NodeAutoModeUnit(groupUnit.mac_address, groupUnit.unit_name, groupUnit.unit_type, Const.eScheduleConditionType.None, Const.eScheduleActionType.Relay, ExternalMethod.ToInt(groupUnit.unit_id), groupUnit.function, groupUnit.req_start_address, groupUnit.req_length, groupUnit.nodePurpose, groupUnit.io_toggle_time, groupUnit.unit_correction_value, groupUnit);
                    // This default off/on pair is the starting state list. Every multi-code branch
                    // below calls StateListClear before adding its own states.
                    unit.StateList(groupUnit.stateOffDesc, groupUnit.stateOnDesc);

                    // The code lists are fetched again for every unit. That lets each case below
                    // narrow relayActionCodes, motorActionCodes or inverterActionCodes without
                    // affecting the next unit.
                    List<NodeCode> relayActionCodes = FuncDictionary.InfoCodeList(Const.eCodeType.RELAY_ACTION_AUTO);
                    List<NodeCode> motorActionCodes = FuncDictionary.InfoCodeList(Const.eCodeType.MOTOR_ACTION_AUTO);
                    List<NodeCode> inverterActionCodes = FuncDictionary.InfoCodeList(Const.eCodeType.INVETER_ACTION_AUTO);

                    // The device type decides the action family. RELAY stays a Relay action. The
                    // 485 motor, relay-control, WANGJO_RELAY8 and inverter types become Unit485.
                    // IR becomes IR and IR_1CH becomes IR_485. The virtual 485 types become
                    // Virtual485.
                    switch (groupUnit.eUnitType)
                    {
                        case Const.eUnitType.RELAY:
                            {
                                // 펄스 릴레이
                                if (groupUnit.io_toggle_time > 0)
                                {
                                    // A positive io_toggle_time marks a pulse relay. One extra
                                    // state, built from the purpose key and the toggle time as
                                    // text (5 becomes "5") with the flag true, is added to the
                                    // list from unit creation, which is not cleared here.
                                    unit.StateListAdd(groupUnit.nodePurpose.Key, groupUnit.io_toggle_time.ToString(), "동작", true);
                                }
                                else
                                {
                                    // A zero or negative toggle time sets the plain off/on pair
                                    // again.
                                    unit.StateList(groupUnit.stateOffDesc, groupUnit.stateOnDesc);
                                }

                                // Both relay variants end with eActionType set to Relay, the same
                                // value given at creation.
                                unit.eActionType = Const.eScheduleActionType.Relay;
                            }
                            break;
                        case Const.eUnitType.MOTOR_CONTROL:
                        case Const.eUnitType.MOTOR_MTC485_DC:
                        case Const.eUnitType.MOTOR_MTC485_AC:
                        case Const.eUnitType.MT_5AC:
                        case Const.eUnitType.MT_5DC:
                        case Const.eUnitType.MT_FDC:
                        case Const.eUnitType.MT_8DC:
                            {
                                // Every motor type in this group becomes a Unit485 action and gets
                                // a fixed suffix appended to its name, which sets it apart from a
                                // relay entry for the same unit.
                                unit.eActionType = Const.eScheduleActionType.Unit485;

                                unit.unitName = $"{groupUnit.unit_name}(모터)";

                                // Each branch narrows the full MOTOR_ACTION_AUTO list to the keys
                                // that motor type accepts. A listed key that is missing from the
                                // code table simply produces no state.
                                switch (groupUnit.eUnitType)
                                {
                                    case Const.eUnitType.MOTOR_CONTROL:
                                        // MOTOR_CONTROL gets only the three basic commands: UP,
                                        // DOWN and STOP.
                                        motorActionCodes = motorActionCodes.Where(n => (n.Key == Const.eUnitMotorAction.UP.ToString() || n.Key == Const.eUnitMotorAction.DOWN.ToString() || n.Key == Const.eUnitMotorAction.STOP.ToString())).ToList();
                                        break;
                                    case Const.eUnitType.MOTOR_MTC485_DC:
                                    case Const.eUnitType.MOTOR_MTC485_AC:
                                        // The two MTC485 types always get five keys: UP and DOWN,
                                        // each with a STOP form, plus STOP.
                                        motorActionCodes = motorActionCodes.Where(n => (n.Key == Const.eUnitMotorAction.UP.ToString() || n.Key == Const.eUnitMotorAction.UP_STOP.ToString() || n.Key == Const.eUnitMotorAction.DOWN.ToString() || n.Key == Const.eUnitMotorAction.DOWN_STOP.ToString() || n.Key == Const.eUnitMotorAction.STOP.ToString())).ToList();
                                        break;
                                    case Const.eUnitType.MT_5AC:
                                        // The version cut-off is exclusive. An MT_5AC reporting
                                        // 0.07 gets the five-key set. From 0.08 it also gets the
                                        // UP_STOP_S, UP_STOP_M, DOWN_STOP_S and DOWN_STOP_M
                                        // variants, nine keys in all.
                                        if (groupUnit.unitVersion_f < 0.08)
                                            motorActionCodes = motorActionCodes.Where(n => (n.Key == Const.eUnitMotorAction.UP.ToString() || n.Key == Const.eUnitMotorAction.UP_STOP.ToString() || n.Key == Const.eUnitMotorAction.DOWN.ToString() || n.Key == Const.eUnitMotorAction.DOWN_STOP.ToString() || n.Key == Const.eUnitMotorAction.STOP.ToString())).ToList();
                                        else
                                            motorActionCodes = motorActionCodes.Where(n => (n.Key == Const.eUnitMotorAction.UP.ToString() || n.Key == Const.eUnitMotorAction.UP_STOP.ToString() || n.Key == Const.eUnitMotorAction.UP_STOP_S.ToString() || n.Key == Const.eUnitMotorAction.UP_STOP_M.ToString() || n.Key == Const.eUnitMotorAction.DOWN.ToString() || n.Key == Const.eUnitMotorAction.DOWN_STOP.ToString() || n.Key == Const.eUnitMotorAction.DOWN_STOP_S.ToString() || n.Key == Const.eUnitMotorAction.DOWN_STOP_M.ToString() || n.Key == Const.eUnitMotorAction.STOP.ToString())).ToList();
                                        break;
                                    case Const.eUnitType.MT_5DC:
                                        // MT_5DC uses the lower cut-off of 0.07, so at version
                                        // 0.07 it already gets the nine-key set that MT_5AC
                                        // receives only from 0.08.
                                        if (groupUnit.unitVersion_f < 0.07)
                                            motorActionCodes = motorActionCodes.Where(n => (n.Key == Const.eUnitMotorAction.UP.ToString() || n.Key == Const.eUnitMotorAction.UP_STOP.ToString() || n.Key == Const.eUnitMotorAction.DOWN.ToString() || n.Key == Const.eUnitMotorAction.DOWN_STOP.ToString() || n.Key == Const.eUnitMotorAction.STOP.ToString())).ToList();
                                        else
                                            motorActionCodes = motorActionCodes.Where(n => (n.Key == Const.eUnitMotorAction.UP.ToString() || n.Key == Const.eUnitMotorAction.UP_STOP.ToString() || n.Key == Const.eUnitMotorAction.UP_STOP_S.ToString() || n.Key == Const.eUnitMotorAction.UP_STOP_M.ToString() || n.Key == Const.eUnitMotorAction.DOWN.ToString() || n.Key == Const.eUnitMotorAction.DOWN_STOP.ToString() || n.Key == Const.eUnitMotorAction.DOWN_STOP_S.ToString() || n.Key == Const.eUnitMotorAction.DOWN_STOP_M.ToString() || n.Key == Const.eUnitMotorAction.STOP.ToString())).ToList();
                                        break;
                                    case Const.eUnitType.MT_FDC:
                                    case Const.eUnitType.MT_8DC:
                                        // MT_FDC and MT_8DC always get the nine-key set, whatever
                                        // their version.
                                        motorActionCodes = motorActionCodes.Where(n => (n.Key == Const.eUnitMotorAction.UP.ToString() || n.Key == Const.eUnitMotorAction.UP_STOP.ToString() || n.Key == Const.eUnitMotorAction.UP_STOP_S.ToString() || n.Key == Const.eUnitMotorAction.UP_STOP_M.ToString() || n.Key == Const.eUnitMotorAction.DOWN.ToString() || n.Key == Const.eUnitMotorAction.DOWN_STOP.ToString() || n.Key == Const.eUnitMotorAction.DOWN_STOP_S.ToString() || n.Key == Const.eUnitMotorAction.DOWN_STOP_M.ToString() || n.Key == Const.eUnitMotorAction.STOP.ToString())).ToList();
                                        break;
                                }

                                // The off/on pair from unit creation is dropped, so the list holds
                                // only motor commands.
                                unit.StateListClear();

                                // Each code left after filtering becomes one state, keyed by its
                                // enum name, with the table's two code values and a formatted
                                // description. Because Where keeps source order, the states follow
                                // the code table's order.
                                foreach (var item in motorActionCodes)
                                {
                                    // Codes are matched by parsing their Key into
                                    // eUnitMotorAction, so the key text has to be an enum member
                                    // name.
                                    Const.eUnitMotorAction eValue = ExternalMethod.ParseEnum<Const.eUnitMotorAction>(item.Key);

                                    switch (eValue)
                                    {
                                        case Const.eUnitMotorAction.UP:
                                        case Const.eUnitMotorAction.UP_STOP:
                                        case Const.eUnitMotorAction.UP_STOP_S:
                                        case Const.eUnitMotorAction.UP_STOP_M:
                                            // Upward commands pass the on text as {0} and the off
                                            // text as {1}. For example, with on "OPEN" and off
                                            // "CLOSE", a description "{0} then {1}" becomes "OPEN
                                            // then CLOSE".
                                            unit.StateListAdd(eValue.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOnDesc, groupUnit.stateOffDesc), false);
                                            break;
                                        case Const.eUnitMotorAction.DOWN:
                                        case Const.eUnitMotorAction.DOWN_STOP:
                                        case Const.eUnitMotorAction.DOWN_STOP_S:
                                        case Const.eUnitMotorAction.DOWN_STOP_M:
                                            // Downward commands swap that order, putting the off
                                            // text in {0} and the on text in {1}, so the same
                                            // template reads "CLOSE then OPEN".
                                            unit.StateListAdd(eValue.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOffDesc, groupUnit.stateOnDesc), false);
                                            break;
                                        case Const.eUnitMotorAction.STOP:
                                            // STOP uses its description without formatting, so any
                                            // placeholder in it stays as literal text.
                                            unit.StateListAdd(eValue.ToString(), item.codeValue, item.codeValue2, item.Description, false);
                                            break;
                                    }
                                }
                            }
                            break;
                        case Const.eUnitType.RELAY_CONTROL:
                        case Const.eUnitType.RM_30L:
                        case Const.eUnitType.MC_220:
                        case Const.eUnitType.RM_5C2:
                            {
                                // Relay-control boards become Unit485 actions but, unlike the
                                // motor types, keep the unit name unchanged.
                                unit.eActionType = Const.eScheduleActionType.Unit485;

                                switch (groupUnit.eUnitType)
                                {
                                    // RELAY_CONTROL always gets the four basic keys: ON, OFF,
                                    // BUTTON_ON and BUTTON_OFF.
                                    case Const.eUnitType.RELAY_CONTROL:
                                        relayActionCodes = relayActionCodes.Where(n =>
                                                    (n.Key == Const.eUnitRelayAction.ON.ToString() || n.Key == Const.eUnitRelayAction.OFF.ToString() ||
                                                    n.Key == Const.eUnitRelayAction.BUTTON_ON.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_OFF.ToString()
                                                    )).ToList();
                                        break;
                                    case Const.eUnitType.RM_30L:
                                        // RM_30L has three tiers. Below 1.01 it gets the same four
                                        // basic keys. From 1.01 up to but not including 1.06 it
                                        // gets up to eleven keys, adding second and minute button
                                        // timings and three ACTION_KEEP forms. From 1.06 it gets
                                        // the full set of up to twenty-seven keys.
                                        if (groupUnit.unitVersion_f < 1.01)
                                        {
                                            relayActionCodes = relayActionCodes.Where(n =>
                                                            (n.Key == Const.eUnitRelayAction.ON.ToString() || n.Key == Const.eUnitRelayAction.OFF.ToString() ||
                                                            n.Key == Const.eUnitRelayAction.BUTTON_ON.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_OFF.ToString()
                                                            )).ToList();
                                        }
                                        else if (groupUnit.unitVersion_f < 1.06)
                                        {
                                            relayActionCodes = relayActionCodes.Where(n =>
                                                            (n.Key == Const.eUnitRelayAction.ON.ToString() ||
                                                            n.Key == Const.eUnitRelayAction.BUTTON_ON.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_ON_SEC.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_ON_MIN.ToString() ||
                                                            n.Key == Const.eUnitRelayAction.OFF.ToString() ||
                                                            n.Key == Const.eUnitRelayAction.BUTTON_OFF.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_OFF_SEC.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_OFF_MIN.ToString() ||
                                                            n.Key == Const.eUnitRelayAction.ACTION_KEEP.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_100MS.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_MIN.ToString()
                                                            )).ToList();

                                        }
                                        else
                                        {
                                            // The full tier adds SETTING_ACTION, the 10SEC button
                                            // timings and four groups of four ACTION_KEEP keys,
                                            // one group each for the 100MS, SEC, MIN and 10SEC
                                            // forms.
                                            relayActionCodes = relayActionCodes.Where(n =>
                                                            (n.Key == Const.eUnitRelayAction.SETTING_ACTION.ToString() ||
                                                            n.Key == Const.eUnitRelayAction.ON.ToString() ||
                                                            n.Key == Const.eUnitRelayAction.BUTTON_ON.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_ON_SEC.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_ON_MIN.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_ON_10SEC.ToString() ||
                                                            n.Key == Const.eUnitRelayAction.OFF.ToString() ||
                                                            n.Key == Const.eUnitRelayAction.BUTTON_OFF.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_OFF_SEC.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_OFF_MIN.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_OFF_10SEC.ToString()
                                                            || n.Key == Const.eUnitRelayAction.ACTION_KEEP_100MS.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_100MS_SEC.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_100MS_MIN.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_100MS_10SEC.ToString()
                                                            || n.Key == Const.eUnitRelayAction.ACTION_KEEP.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_SEC_100MS.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_SEC_MIN.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_SEC_10SEC.ToString()
                                                            || n.Key == Const.eUnitRelayAction.ACTION_KEEP_MIN.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_MIN_100MS.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_MIN_SEC.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_MIN_10SEC.ToString()
                                                            || n.Key == Const.eUnitRelayAction.ACTION_KEEP_10SEC.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_10SEC_100MS.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_10SEC_SEC.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_10SEC_MIN.ToString()
                                                            )).ToList();
                                        }
                                        break;
                                    case Const.eUnitType.MC_220:
                                        // MC_220 follows the same three tiers with cut-offs of 1
                                        // and 1.04. A version of 1.03 therefore gets the
                                        // eleven-key middle set, and 1.04 gets the full set.
                                        if (groupUnit.unitVersion_f < 1)
                                        {
                                            relayActionCodes = relayActionCodes.Where(n =>
                                                            (n.Key == Const.eUnitRelayAction.ON.ToString() || n.Key == Const.eUnitRelayAction.OFF.ToString() ||
                                                            n.Key == Const.eUnitRelayAction.BUTTON_ON.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_OFF.ToString()
                                                            )).ToList();
                                        }
                                        else if (groupUnit.unitVersion_f < 1.04)
                                        {
                                            relayActionCodes = relayActionCodes.Where(n =>
                                                            (n.Key == Const.eUnitRelayAction.ON.ToString() ||
                                                            n.Key == Const.eUnitRelayAction.BUTTON_ON.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_ON_SEC.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_ON_MIN.ToString() ||
                                                            n.Key == Const.eUnitRelayAction.OFF.ToString() ||
                                                            n.Key == Const.eUnitRelayAction.BUTTON_OFF.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_OFF_SEC.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_OFF_MIN.ToString() ||
                                                            n.Key == Const.eUnitRelayAction.ACTION_KEEP.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_100MS.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_MIN.ToString()
                                                            )).ToList();

                                        }
                                        else
                                            relayActionCodes = relayActionCodes.Where(n =>
                                                            (n.Key == Const.eUnitRelayAction.SETTING_ACTION.ToString() ||
                                                            n.Key == Const.eUnitRelayAction.ON.ToString() ||
                                                            n.Key == Const.eUnitRelayAction.BUTTON_ON.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_ON_SEC.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_ON_MIN.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_ON_10SEC.ToString() ||
                                                            n.Key == Const.eUnitRelayAction.OFF.ToString() ||
                                                            n.Key == Const.eUnitRelayAction.BUTTON_OFF.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_OFF_SEC.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_OFF_MIN.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_OFF_10SEC.ToString()
                                                            || n.Key == Const.eUnitRelayAction.ACTION_KEEP_100MS.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_100MS_SEC.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_100MS_MIN.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_100MS_10SEC.ToString()
                                                            || n.Key == Const.eUnitRelayAction.ACTION_KEEP.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_SEC_100MS.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_SEC_MIN.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_SEC_10SEC.ToString()
                                                            || n.Key == Const.eUnitRelayAction.ACTION_KEEP_MIN.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_MIN_100MS.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_MIN_SEC.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_MIN_10SEC.ToString()
                                                            || n.Key == Const.eUnitRelayAction.ACTION_KEEP_10SEC.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_10SEC_100MS.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_10SEC_SEC.ToString() || n.Key == Const.eUnitRelayAction.ACTION_KEEP_10SEC_MIN.ToString()
                                                            )).ToList();
                                        break;
                                    case Const.eUnitType.RM_5C2:
                                        // The action set depends on the register start address.
                                        // Address 0x1 gets the paired two-channel states, and
                                        // 0x0100 or 0x0200 get single-channel actions. Any other
                                        // address leaves relayActionCodes unfiltered, so every
                                        // RELAY_ACTION_AUTO code is listed.
                                        switch (groupUnit.req_start_address)
                                        {
                                            case 0x1:
                                                relayActionCodes = relayActionCodes.Where(n =>
                                                            (n.Key == Const.eUnitRelayAction.OFFOFF.ToString() || n.Key == Const.eUnitRelayAction.ONOFF.ToString() || n.Key == Const.eUnitRelayAction.OFFON.ToString() || n.Key == Const.eUnitRelayAction.ONON.ToString() ||
                                                            n.Key == Const.eUnitRelayAction.BUTTON_ON.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_ON_SEC.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_ON_MIN.ToString() ||
                                                            n.Key == Const.eUnitRelayAction.BUTTON_OFF.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_OFF_SEC.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_OFF_MIN.ToString()
                                                            )).ToList();
                                                break;
                                            case 0x0100:
                                            case 0x0200:
                                                relayActionCodes = relayActionCodes.Where(n =>
                                                            (n.Key == Const.eUnitRelayAction.ON.ToString() ||
                                                            n.Key == Const.eUnitRelayAction.BUTTON_ON.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_ON_SEC.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_ON_MIN.ToString() ||
                                                            n.Key == Const.eUnitRelayAction.OFF.ToString() ||
                                                            n.Key == Const.eUnitRelayAction.BUTTON_OFF.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_OFF_SEC.ToString() || n.Key == Const.eUnitRelayAction.BUTTON_OFF_MIN.ToString()
                                                            )).ToList();
                                                break;
                                        }
                                        break;
                                }

                                // This drops the off/on pair from unit creation for every
                                // relay-control type, including an RM_5C2 whose address matched no
                                // case.
                                unit.StateListClear();

                                // States follow the order of the filtered code table. Each key is
                                // parsed into eUnitRelayAction, so the key text has to be an enum
                                // member name.
                                foreach (var item in relayActionCodes)
                                {
                                    Const.eUnitRelayAction eValue = ExternalMethod.ParseEnum<Const.eUnitRelayAction>(item.Key);
                                    // If the on and off texts are identical, for example both
                                    // "RUN", they are replaced with "ON" and "OFF" so that the ON
                                    // and OFF entries get different texts. The assignment writes
                                    // to the NodeUnit held in mListNodeGroupUnit, so the change
                                    // stays on that unit after this call returns.
                                    if (groupUnit.stateOnDesc == groupUnit.stateOffDesc)
                                    {
                                        groupUnit.stateOnDesc = "ON";
                                        groupUnit.stateOffDesc = "OFF";
                                    }

                                    // Each code is added inside its own try. If formatting or
                                    // adding one code throws, for example a FormatException from a
                                    // description with more placeholders than the arguments
                                    // supplied, the stack trace goes to the console and the loop
                                    // continues with the next code.
                                    try
                                    {
                                        switch (eValue)
                                        {
                                            case Const.eUnitRelayAction.ON:
                                                // ON and OFF are formatted with a single argument,
                                                // so their descriptions can only use {0}.
                                                unit.StateListAdd(eValue.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOnDesc), false);
                                                break;
                                            case Const.eUnitRelayAction.OFF:
                                                unit.StateListAdd(eValue.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOffDesc), false);
                                                break;
                                            // The paired states supply one text per half of the
                                            // key, in key order. ONON gives on, on. ONOFF gives
                                            // on, off. OFFON gives off, on. OFFOFF gives off, off.
                                            case Const.eUnitRelayAction.ONON:
                                                unit.StateListAdd(eValue.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOnDesc, groupUnit.stateOnDesc), false);
                                                break;
                                            case Const.eUnitRelayAction.ONOFF:
                                                unit.StateListAdd(eValue.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOnDesc, groupUnit.stateOffDesc), false);
                                                break;
                                            case Const.eUnitRelayAction.OFFON:
                                                unit.StateListAdd(eValue.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOffDesc, groupUnit.stateOnDesc), false);
                                                break;
                                            case Const.eUnitRelayAction.OFFOFF:
                                                unit.StateListAdd(eValue.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOffDesc, groupUnit.stateOffDesc), false);
                                                break;
                                            // The BUTTON_OFF timings pass on then off. The
                                            // BUTTON_ON timings below use the opposite order, off
                                            // then on.
                                            case Const.eUnitRelayAction.BUTTON_OFF:
                                            case Const.eUnitRelayAction.BUTTON_OFF_SEC:
                                            case Const.eUnitRelayAction.BUTTON_OFF_MIN:
                                            case Const.eUnitRelayAction.BUTTON_OFF_10SEC:
                                                unit.StateListAdd(eValue.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOnDesc, groupUnit.stateOffDesc), false);
                                                break;
                                            case Const.eUnitRelayAction.BUTTON_ON:
                                            case Const.eUnitRelayAction.BUTTON_ON_SEC:
                                            case Const.eUnitRelayAction.BUTTON_ON_MIN:
                                            case Const.eUnitRelayAction.BUTTON_ON_10SEC:
                                                unit.StateListAdd(eValue.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOffDesc, groupUnit.stateOnDesc), false);
                                                break;
                                            // All ACTION_KEEP variants, and SETTING_ACTION below,
                                            // pass on then off for {0} and {1}. A parsed key with
                                            // no case in this switch adds nothing. That can happen
                                            // when an RM_5C2 at an unmatched address lists every
                                            // code.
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
                                                unit.StateListAdd(eValue.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOnDesc, groupUnit.stateOffDesc), false);
                                                break;
                                            case Const.eUnitRelayAction.SETTING_ACTION:
                                                unit.StateListAdd(eValue.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOnDesc, groupUnit.stateOffDesc), false);
                                                break;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        System.Console.WriteLine(ex.StackTrace);
                                    }
                                }
                            }
                            break;
                        // WANGJO_RELAY8 takes its states from its own RELAY_ACTION_WJ_RELAY8 code
                        // table instead of the filtered relay list, and clears the creation-time
                        // pair first.
                        case Const.eUnitType.WANGJO_RELAY8:
                            {
                                unit.eActionType = Const.eScheduleActionType.Unit485;

                                List<NodeCode> relay8ActionCodes = FuncDictionary.InfoCodeList(Const.eCodeType.RELAY_ACTION_WJ_RELAY8);

                                unit.StateListClear();

                                foreach (var item in relay8ActionCodes)
                                {
                                    // Only codes whose codeValue is exactly "ON" or "OFF" are
                                    // used, labelled with the unit's on or off text. Any other
                                    // code in that table is ignored. These states use the
                                    // four-argument StateListAdd, which takes no enum-name key.
                                    if (item.codeValue == "ON")
                                    {
                                        unit.StateListAdd(item.codeValue, item.codeValue2, groupUnit.stateOnDesc, false);
                                    }
                                    else if (item.codeValue == "OFF")

                                    {
                                        unit.StateListAdd(item.codeValue, item.codeValue2, groupUnit.stateOffDesc, false);
                                    }
                                }
                            }
                            break;
                        // LSLV_G100 reads the inverter code table but filters it by
                        // eUnitRelayAction names, keeping only the codes keyed ON or OFF.
                        case Const.eUnitType.LSLV_G100:
                            {
                                unit.eActionType = Const.eScheduleActionType.Unit485;

                                inverterActionCodes = inverterActionCodes.Where(n =>
                                                    (n.Key == Const.eUnitRelayAction.ON.ToString() || n.Key == Const.eUnitRelayAction.OFF.ToString()
                                                    )).ToList();

                                unit.StateListClear();

                                // OFF is formatted with the off text in {0} and ON with the on
                                // text. No other key survives the filter above.
                                foreach (var item in inverterActionCodes)
                                {
                                    Const.eUnitRelayAction eValue = ExternalMethod.ParseEnum<Const.eUnitRelayAction>(item.Key);

                                    switch (eValue)
                                    {
                                        case Const.eUnitRelayAction.OFF:
                                            unit.StateListAdd(eValue.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOffDesc), false);
                                            break;
                                        case Const.eUnitRelayAction.ON:
                                            unit.StateListAdd(eValue.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOnDesc), false);
                                            break;
                                    }
                                }
                            }
                            break;
                        // The IR name combines the unit name with ir_action_name. The unit gets a
                        // single state and carries the IR code in unitNum.
                        case Const.eUnitType.IR:
                            unit.unitName = $"{groupUnit.unit_name} - {groupUnit.ir_action_name}(IR)";
                            unit.StateList("동작");
                            unit.eActionType = Const.eScheduleActionType.IR;
                            unit.unitNum = groupUnit.ir_code;
                            break;
                        // IR_1CH instead puts the IR code in actionNum and the unit id in
                        // actionValue. Because the final sort is by actionNum, the IR code decides
                        // where this entry lands.
                        case Const.eUnitType.IR_1CH:
                            unit.unitName = $"{groupUnit.unit_name} - {groupUnit.ir_action_name}(IR)";
                            unit.StateList("동작");
                            unit.eActionType = Const.eScheduleActionType.IR_485;
                            unit.actionNum = groupUnit.ir_code;
                            unit.actionValue = groupUnit.iUnit_id;
                            break;
                        case Const.eUnitType.V_485:
                        case Const.eUnitType.V_485_SAVE:
                            {
                                // Enum.Parse throws when the purpose code value is not an
                                // eUnitV485Action member name. That exception reaches the outer
                                // catch and ends the whole build, not just this unit.
                                Const.eUnitV485Action eValue = (Const.eUnitV485Action)Enum.Parse(typeof(Const.eUnitV485Action), unit.nodePurpose.codeValue);

                                unit.unitName = $"{groupUnit.unit_name} - {groupUnit.ir_action_name}(가상)";

                                // A virtual unit whose purpose is BUTTON keeps a simple off/on
                                // pair. Any other purpose gets one state per bit.
                                if (groupUnit.nodePurpose.codeValue == Const.eUnitV485Action.BUTTON.ToString())
                                {
                                    unit.StateList(groupUnit.stateOffDesc, groupUnit.stateOnDesc);
                                    unit.eActionType = Const.eScheduleActionType.Virtual485;
                                }
                                else
                                {
                                    unit.StateListClear();

                                    // The fifteen states map key k+1 to the value 2^k. k = 0 gives
                                    // key "1" with value "1", k = 3 gives key "4" with value "8",
                                    // and k = 14 gives key "15" with value "16384". Bit 15 is
                                    // never offered.
                                    for (int k = 0; k < 15; k++)
                                    {
                                        double nValue = Math.Pow(2, k);
                                        unit.StateListAdd((k + 1).ToString(), nValue.ToString(), string.Format("{0}/15 Bit", k + 1), false);
                                    }
                                    unit.eActionType = Const.eScheduleActionType.Virtual485;
                                }
                            }
                            break;
                        // These _2 virtual types offer 31 states: a "0" value labelled Set Bit
                        // Zero, fifteen single-bit values and fifteen negated ones.
                        case Const.eUnitType.V_485_2:
                        case Const.eUnitType.V_485_SAVE_2:
                            {
                                unit.unitName = $"{groupUnit.unit_name} - {groupUnit.ir_action_name}(가상)";
                                unit.StateListClear();
                                unit.StateListAdd("0", "0", string.Format("Set Bit Zero"), false);

                                // The ON states match the V_485 list (keys "1" to "15", values
                                // 2^k), but their labels are zero-padded, for example "03/15 Bit
                                // ON" for k = 2.
                                for (int k = 0; k < 15; k++)
                                {
                                    double nValue = Math.Pow(2, k);
                                    unit.StateListAdd((k + 1).ToString(), nValue.ToString(), string.Format("{0:D2}/15 Bit ON", k + 1), false);
                                }

                                for (int k = 0; k < 15; k++)
                                {
                                    // The negative power is narrowed to Int16 and then cast to
                                    // ushort, which in the default unchecked context keeps its
                                    // 16-bit two's-complement pattern. k = 0 gives -1 and then
                                    // 65535, k = 3 gives -8 and then 65528, and k = 14 gives
                                    // -16384 and then 49152. Each value has bits k through 15 set
                                    // and the bits below k clear.
                                    double nValueNeg = Math.Pow(2, k) * -1;
                                    int nValue = Convert.ToInt16(nValueNeg);
                                    ushort register = (ushort)nValue;

                                    // OFF keys run from "16" to "30" while labels run from "01/15
                                    // Bit OFF" to "15/15 Bit OFF", so key "16" pairs with label
                                    // "01".
                                    unit.StateListAdd((k + 16).ToString(), register.ToString(), string.Format("{0:D2}/15 Bit OFF", k + 1), false);
                                }

                                unit.eActionType = Const.eScheduleActionType.Virtual485;
                            }
                            break;
                        // Unit types without a case become null and are skipped below.
                        default:
                            unit = null;
                            break;
                    }

                    // Contains relies on NodeAutoModeUnit's equality, so an entry is skipped as a
                    // duplicate only when that type reports it equal to one already listed.
                    if (unit != null && !mListNodeUnitAction.Contains(unit))
                    {
                        mListNodeUnitAction.Add(unit);
                    }
                }
                // OrderBy is a stable sort, so entries with equal actionNum and actionRegAddr2Byte
                // keep the order in which the group units were visited. ToList assigns a new list
                // object, so a reference to the old list taken before this call still holds the
                // unsorted contents.
                mListNodeUnitAction = mListNodeUnitAction.OrderBy(i => i.actionNum).ThenBy(i => i.actionRegAddr2Byte).ToList();
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown. The caller returns normally with whatever
                // partial, unsorted list was built before the failure.
                FuncLog.LogWrite(e);
            }
        }
    }
}
