/*
 * Builds the list of action targets shown on this screen of the partial AutoAdd2 activity, with
 * one NodeAutoModeUnit per entry of mListNodeGroupUnit, and binds it to recyclerViewAction. Each
 * unit's type decides the action type and which state options the node offers, and for several
 * types so does its firmware version or start address. Option labels come from code-table
 * descriptions filled with the unit's own on and off texts. Units of unhandled types are dropped,
 * and the rest are sorted and handed to a new AutoModeAdd2ActionAdapter. Saved ACTION settings
 * from mlstAutoModeUnit, or failing those mNodeEventSetting, are then copied onto the matching
 * nodes, so earlier choices reappear before the adapter is told to refresh.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using PelteLin.Adapters;
using PelteLin.Common;
using PelteLin.Models;
using PelteLin.Simple;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelteLin.SubActivity.Mode
{
    public partial class AutoAdd2 : Activity, IOnLongClickListener, IOnClickListener
    {
        /// <summary>
        /// Rebuilds mListNodeUnitAction and its adapter from scratch on each call, so
        /// mListNodeGroupUnit, mlstAutoModeUnit and mNodeEventSetting must already hold their data.
        /// The whole body runs inside one try block. An exception at any step is only logged, which
        /// can leave the list partly filled and recyclerViewAction still bound to whatever adapter
        /// it had before.
        /// </summary>
        void getUnitActionList(bool pConditionExclude = false)
        {
            try
            {

                // Emptied first so a repeated call does not add the same units twice.
                mListNodeUnitAction.Clear();

                foreach (var groupUnit in mListNodeGroupUnit)
                {

                    // Every node starts with no condition type and the Relay action type. The
                    // switch below sets the action type again for each handled unit type, and the
                    // RELAY case sets Relay once more.
                    var newnode = new NodeAutoModeUnit(groupUnit.mac_address
                                                       , groupUnit.unit_name
                                                       , groupUnit.unit_type
                                                       , Const.eScheduleConditionType.None
                                                       , Const.eScheduleActionType.Relay
                                                       , groupUnit.unit_id.ToInt()
                                                       , groupUnit.function
                                                       , groupUnit.req_start_address
                                                       , groupUnit.req_length
                                                       , groupUnit.nodePurpose
                                                       , groupUnit.io_toggle_time
                                                       , groupUnit.unit_correction_value
                                                       , groupUnit);

                    // Default off/on pair. The motor, relay-control without toggle time, WANGJO,
                    // inverter and virtual branches call StateListClear before adding options. The
                    // RELAY branch with a toggle time, the relay-control branch with a toggle time
                    // but no correction value, and the IR branch call only StateListAdd after this
                    // pair was set.
                    newnode.StateList(new string[] { groupUnit.stateOffDesc, groupUnit.stateOnDesc });


                    // Filled only in the WANGJO_RELAY8 branch.
                    var lstRelay8 = new List<NodeCode>();

                    // The three code lists are fetched afresh for every unit, so narrowing them
                    // with Where for one unit never changes the options of the next unit. Where
                    // keeps the source order, so options appear in code-table order, not in the
                    // order the keys are written in the filters.
                    var lstRelay = FuncDictionary.InfoCodeList(Const.eCodeType.RELAY_ACTION_AUTO, false).ToList();
                    var lstMotor = FuncDictionary.InfoCodeList(Const.eCodeType.MOTOR_ACTION_AUTO, false).ToList();
                    var lstInverter = FuncDictionary.InfoCodeList(Const.eCodeType.INVETER_ACTION_AUTO, false).ToList();


                    // Decides action type, display name and state options by unit type. A type
                    // with no case falls to default and the unit is left out.
                    switch (groupUnit.eUnitType)
                    {
                        case Common.Const.eUnitType.RELAY:
                            // A positive toggle time gives one timed entry keyed by the unit's
                            // purpose code, with the toggle time as its value and a fixed label.
                            // Zero or a negative time keeps the plain off/on pair.
                            if (groupUnit.io_toggle_time > 0)
                            {
                                newnode.StateListAdd(groupUnit.nodePurpose.Key, groupUnit.io_toggle_time.ToString(), "동작",true);                              
                            }
                            else
                            {
                                // Same off/on pair as the default, set again for a RELAY without a
                                // toggle time.
                                newnode.StateList(new string[] { groupUnit.stateOffDesc, groupUnit.stateOnDesc });
                            }
                            newnode.eActionType = Common.Const.eScheduleActionType.Relay;
                            break;
                        // All seven motor unit types share the Unit485 action type and a suffix on
                        // the shown name. The nested switch then narrows the motor code list per
                        // type.
                        case Common.Const.eUnitType.MOTOR_CONTROL:
                        case Common.Const.eUnitType.MOTOR_MTC485_DC:
                        case Common.Const.eUnitType.MOTOR_MTC485_AC:
                        case Common.Const.eUnitType.MT_5AC:
                        case Common.Const.eUnitType.MT_5DC:
                        case Common.Const.eUnitType.MT_FDC:
                        case Common.Const.eUnitType.MT_8DC:
                            newnode.eActionType = Common.Const.eScheduleActionType.Unit485;
                            newnode.unitName = string.Format("{0}(모터)", groupUnit.unit_name);

                            switch (groupUnit.eUnitType)
                            {
                                // MOTOR_CONTROL offers only UP, DOWN and STOP, without any of the
                                // stop-after-move variants.
                                case Common.Const.eUnitType.MOTOR_CONTROL:
                                    lstMotor = lstMotor.Where(n => n.Key == Const.eUnitMotorAction.UP.ToString() ||
                                                                  n.Key == Const.eUnitMotorAction.DOWN.ToString() ||
                                                                  n.Key == Const.eUnitMotorAction.STOP.ToString()).ToList();

                                    break;
                                // Both MTC485 units get the five basic keys UP, UP_STOP, DOWN,
                                // DOWN_STOP and STOP.
                                case Common.Const.eUnitType.MOTOR_MTC485_DC:
                                case Common.Const.eUnitType.MOTOR_MTC485_AC:
                                    lstMotor = lstMotor.Where(n => n.Key == Const.eUnitMotorAction.UP.ToString() ||
                                                                  n.Key == Const.eUnitMotorAction.UP_STOP.ToString() ||
                                                                  n.Key == Const.eUnitMotorAction.DOWN.ToString() ||
                                                                  n.Key == Const.eUnitMotorAction.DOWN_STOP.ToString() ||
                                                                  n.Key == Const.eUnitMotorAction.STOP.ToString()).ToList();

                                    break;
                                case Common.Const.eUnitType.MT_5AC:
                                    // Firmware below 0.08 gets the five basic keys. 0.08 and later
                                    // adds the _S and _M variants for nine keys. For example,
                                    // unitVersion_f 0.07 yields five options and 0.08 yields nine.
                                    if (groupUnit.unitVersion_f < 0.08)
                                    {
                                        lstMotor = lstMotor.Where(n => n.Key == Const.eUnitMotorAction.UP.ToString() ||
                                                               n.Key == Const.eUnitMotorAction.UP_STOP.ToString() ||
                                                               n.Key == Const.eUnitMotorAction.DOWN.ToString() ||
                                                               n.Key == Const.eUnitMotorAction.DOWN_STOP.ToString() ||
                                                               n.Key == Const.eUnitMotorAction.STOP.ToString()).ToList();
                                    }
                                    else
                                    {
                                        lstMotor = lstMotor.Where(n => n.Key == Const.eUnitMotorAction.UP.ToString() ||
                                                                       n.Key == Const.eUnitMotorAction.UP_STOP.ToString() ||
                                                                       n.Key == Const.eUnitMotorAction.UP_STOP_S.ToString() ||
                                                                       n.Key == Const.eUnitMotorAction.UP_STOP_M.ToString() ||
                                                                       n.Key == Const.eUnitMotorAction.DOWN.ToString() ||
                                                                       n.Key == Const.eUnitMotorAction.DOWN_STOP.ToString() ||
                                                                       n.Key == Const.eUnitMotorAction.DOWN_STOP_S.ToString() ||
                                                                       n.Key == Const.eUnitMotorAction.DOWN_STOP_M.ToString() ||
                                                                       n.Key == Const.eUnitMotorAction.STOP.ToString()).ToList();

                                    }

                                    break;

                                case Common.Const.eUnitType.MT_5DC:
                                    // Same split as MT_5AC but with the cut at 0.07. An MT_5DC at
                                    // 0.07 already gets all nine keys, while an MT_5AC at 0.07
                                    // gets five.
                                    if (groupUnit.unitVersion_f < 0.07)
                                    {
                                        lstMotor = lstMotor.Where(n => n.Key == Const.eUnitMotorAction.UP.ToString() ||
                                                               n.Key == Const.eUnitMotorAction.UP_STOP.ToString() ||
                                                               n.Key == Const.eUnitMotorAction.DOWN.ToString() ||
                                                               n.Key == Const.eUnitMotorAction.DOWN_STOP.ToString() ||
                                                               n.Key == Const.eUnitMotorAction.STOP.ToString()).ToList();
                                    }
                                    else
                                    {
                                        lstMotor = lstMotor.Where(n => n.Key == Const.eUnitMotorAction.UP.ToString() ||
                                                                       n.Key == Const.eUnitMotorAction.UP_STOP.ToString() ||
                                                                       n.Key == Const.eUnitMotorAction.UP_STOP_S.ToString() ||
                                                                       n.Key == Const.eUnitMotorAction.UP_STOP_M.ToString() ||
                                                                       n.Key == Const.eUnitMotorAction.DOWN.ToString() ||
                                                                       n.Key == Const.eUnitMotorAction.DOWN_STOP.ToString() ||
                                                                       n.Key == Const.eUnitMotorAction.DOWN_STOP_S.ToString() ||
                                                                       n.Key == Const.eUnitMotorAction.DOWN_STOP_M.ToString() ||
                                                                       n.Key == Const.eUnitMotorAction.STOP.ToString()).ToList();

                                    }
                                    break;

                                // MT_FDC and MT_8DC get the nine-key set with no version check.
                                case Common.Const.eUnitType.MT_FDC:
                                case Common.Const.eUnitType.MT_8DC:
                                    lstMotor = lstMotor.Where(n => n.Key == Const.eUnitMotorAction.UP.ToString() ||
                                                                   n.Key == Const.eUnitMotorAction.UP_STOP.ToString() ||
                                                                   n.Key == Const.eUnitMotorAction.UP_STOP_S.ToString() ||
                                                                   n.Key == Const.eUnitMotorAction.UP_STOP_M.ToString() ||
                                                                   n.Key == Const.eUnitMotorAction.DOWN.ToString() ||
                                                                   n.Key == Const.eUnitMotorAction.DOWN_STOP.ToString() ||
                                                                   n.Key == Const.eUnitMotorAction.DOWN_STOP_S.ToString() ||
                                                                   n.Key == Const.eUnitMotorAction.DOWN_STOP_M.ToString() ||
                                                                   n.Key == Const.eUnitMotorAction.STOP.ToString()).ToList();

                                    break;
                            }

                            // Called before the loop so the motor options are built on an emptied
                            // state list.
                            newnode.StateListClear();

                            foreach (var item in lstMotor)
                            {
                                // Each key is parsed back into eUnitMotorAction. Every key kept by
                                // the filters above has a case below, so each remaining item adds
                                // exactly one option.
                                var eAction = item.Key.ParseEnum<Const.eUnitMotorAction>();

                                switch (eAction)
                                {
                                    case Const.eUnitMotorAction.UP:
                                    case Const.eUnitMotorAction.UP_STOP:
                                    case Const.eUnitMotorAction.UP_STOP_S:
                                    case Const.eUnitMotorAction.UP_STOP_M:
                                        // UP keys fill {0} with the on text and {1} with the off
                                        // text, and the DOWN cases swap them. With stateOnDesc
                                        // "Open", stateOffDesc "Close" and a description "{0} then
                                        // {1}", UP reads "Open then Close" and DOWN reads "Close
                                        // then Open".
                                        newnode.StateListAdd(eAction.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOnDesc, groupUnit.stateOffDesc));
                                        break;

                                    case Const.eUnitMotorAction.DOWN:
                                    case Const.eUnitMotorAction.DOWN_STOP:
                                    case Const.eUnitMotorAction.DOWN_STOP_S:
                                    case Const.eUnitMotorAction.DOWN_STOP_M:
                                        newnode.StateListAdd(eAction.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOffDesc, groupUnit.stateOnDesc));
                                        break;

                                    case Const.eUnitMotorAction.STOP:
                                        // STOP's description is used unformatted, so any
                                        // placeholder in it stays as written.
                                        newnode.StateListAdd(eAction.ToString(), item.codeValue, item.codeValue2, item.Description);
                                        break;


                                }
                            }



                            break;

                        // These relay-control units all use Unit485. With a toggle time they get a
                        // timed purpose-code entry. Otherwise they get an on/off option set
                        // filtered by type, version or start address.
                        case Common.Const.eUnitType.RELAY_CONTROL:
                        case Common.Const.eUnitType.RM_30L:
                        case Common.Const.eUnitType.MC_220:
                        case Common.Const.eUnitType.RM_5C2:
                            newnode.eActionType = Common.Const.eScheduleActionType.Unit485;

                            if (groupUnit.io_toggle_time > 0)
                            {
                                // With a positive correction value, the node gets the off text as
                                // a plain state, followed by a purpose-code entry carrying
                                // codeValue2 and codeValue3 and labelled with the on text.
                                if (groupUnit.unit_correction_value > 0)
                                {
                                    newnode.StateList(new string[] { groupUnit.stateOffDesc});
                                    newnode.StateListAdd(groupUnit.nodePurpose.Key, groupUnit.nodePurpose.codeValue2,groupUnit.nodePurpose.codeValue3, groupUnit.stateOnDesc);
                                }
                                else{
                                    // Without a correction value, only the purpose-code entry is
                                    // added. It is labelled with the unit's own text when its on
                                    // and off texts are equal, and with a fixed label otherwise.
                                    if(groupUnit.stateOnDesc == groupUnit.stateOffDesc){
                                        newnode.StateListAdd(groupUnit.nodePurpose.Key, groupUnit.nodePurpose.codeValue2, groupUnit.nodePurpose.codeValue3, groupUnit.stateOnDesc,true);
                                    }
                                    else{
                                        newnode.StateListAdd(groupUnit.nodePurpose.Key, groupUnit.nodePurpose.codeValue2, groupUnit.nodePurpose.codeValue3, "동작",true);
                                    }
                                    
                                }
                            }
                            else
                            {
                                switch (groupUnit.eUnitType)
                                {
                                    case Common.Const.eUnitType.RELAY_CONTROL:
                                        // RELAY_CONTROL always gets the four basic keys ON, OFF,
                                        // BUTTON_ON and BUTTON_OFF.
                                        lstRelay = lstRelay.Where(n => n.Key == Const.eUnitRelayAction.ON.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.OFF.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.BUTTON_ON.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.BUTTON_OFF.ToString()).ToList();
                                        break;

                                    case Common.Const.eUnitType.RM_30L:
                                        // RM_30L below 1.01 gets the four basic keys. 1.01 and
                                        // later adds the _SEC and _MIN button variants for eight.
                                        // For example, version 1.0 yields four options and 1.01
                                        // yields eight.
                                        if(groupUnit.unitVersion_f < 1.01)
                                        {
                                            lstRelay = lstRelay.Where(n => n.Key == Const.eUnitRelayAction.ON.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.OFF.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.BUTTON_ON.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.BUTTON_OFF.ToString()).ToList();
                                        }
                                        else
                                        {
                                            lstRelay = lstRelay.Where(n => n.Key == Const.eUnitRelayAction.ON.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.BUTTON_ON.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.BUTTON_ON_SEC.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.BUTTON_ON_MIN.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.OFF.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.BUTTON_OFF.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.BUTTON_OFF_SEC.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.BUTTON_OFF_MIN.ToString()).ToList();
                                        }
                                        break;
                                    case Common.Const.eUnitType.MC_220:
                                        // MC_220 splits at 1, so version 0.9 gets four keys and
                                        // 1.0 gets eight.
                                        if(groupUnit.unitVersion_f < 1)
                                        {
                                            lstRelay = lstRelay.Where(n => n.Key == Const.eUnitRelayAction.ON.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.OFF.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.BUTTON_ON.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.BUTTON_OFF.ToString()).ToList();
                                        }
                                        else
                                        {
                                            lstRelay = lstRelay.Where(n => n.Key == Const.eUnitRelayAction.ON.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.BUTTON_ON.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.BUTTON_ON_SEC.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.BUTTON_ON_MIN.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.OFF.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.BUTTON_OFF.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.BUTTON_OFF_SEC.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.BUTTON_OFF_MIN.ToString()).ToList();
                                        }
                                        break;

                                    case Common.Const.eUnitType.RM_5C2:
                                        // RM_5C2 options depend on the register start address
                                        // rather than on a version.
                                        switch (groupUnit.req_start_address)
                                        {
                                            // Start address 1 gives the four two-channel
                                            // combinations OFFOFF, OFFON, ONOFF and ONON.
                                            case 1:
                                                lstRelay = lstRelay.Where(n => n.Key == Const.eUnitRelayAction.OFFOFF.ToString() ||
                                                                               n.Key == Const.eUnitRelayAction.OFFON.ToString() ||
                                                                               n.Key == Const.eUnitRelayAction.ONOFF.ToString() ||
                                                                               n.Key == Const.eUnitRelayAction.ONON.ToString()).ToList();
                                                break;
                                            // Addresses 0x0100 (256) and 0x0200 (512) give the
                                            // eight single-channel keys. Any other address leaves
                                            // lstRelay unfiltered, so every key of the relay code
                                            // list reaches the loop below, and only keys with a
                                            // case there add an option.
                                            case 0x0100:
                                            case 0x0200:
                                                lstRelay = lstRelay.Where(n => n.Key == Const.eUnitRelayAction.ON.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.BUTTON_ON.ToString() ||
                                                                     n.Key == Const.eUnitRelayAction.BUTTON_ON_SEC.ToString() ||
                                                                     n.Key == Const.eUnitRelayAction.BUTTON_ON_MIN.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.OFF.ToString() ||
                                                                       n.Key == Const.eUnitRelayAction.BUTTON_OFF.ToString() ||
                                                                     n.Key == Const.eUnitRelayAction.BUTTON_OFF_SEC.ToString() ||
                                                                     n.Key == Const.eUnitRelayAction.BUTTON_OFF_MIN.ToString()).ToList();
                                                break;
                                        }

                                        break;
                                }

                                newnode.StateListClear();

                                foreach (var item in lstRelay)
                                {
                                    // Keys are parsed back into eUnitRelayAction to choose how
                                    // each description is filled.
                                    var eAction = item.Key.ParseEnum<Const.eUnitRelayAction>();

                                    switch (eAction)
                                    {
                                        // ON and OFF fill their single placeholder with the on
                                        // text and the off text respectively.
                                        case Const.eUnitRelayAction.ON:
                                            newnode.StateListAdd(eAction.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOnDesc));
                                            break;

                                        case Const.eUnitRelayAction.OFF:
                                            newnode.StateListAdd(eAction.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOffDesc));
                                            break;

                                        // Button-off keys pass the on text then the off text, and
                                        // button-on keys pass them the other way round, so the two
                                        // label sets mirror each other.
                                        case Const.eUnitRelayAction.BUTTON_OFF:
                                        case Const.eUnitRelayAction.BUTTON_OFF_SEC:
                                        case Const.eUnitRelayAction.BUTTON_OFF_MIN:
                                            newnode.StateListAdd(eAction.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOnDesc, groupUnit.stateOffDesc));
                                            break;

                                        case Const.eUnitRelayAction.BUTTON_ON:
                                        case Const.eUnitRelayAction.BUTTON_ON_SEC:
                                        case Const.eUnitRelayAction.BUTTON_ON_MIN:
                                            newnode.StateListAdd(eAction.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOffDesc, groupUnit.stateOnDesc));
                                            break;

                                        // Each combination passes one text per channel in the
                                        // order its name spells. OFFON gives (off, on) and ONOFF
                                        // gives (on, off), while OFFOFF and ONON repeat one text.
                                        case Const.eUnitRelayAction.OFFOFF:
                                            newnode.StateListAdd(eAction.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOffDesc, groupUnit.stateOffDesc));
                                            break;

                                        case Const.eUnitRelayAction.OFFON:
                                            newnode.StateListAdd(eAction.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOffDesc, groupUnit.stateOnDesc));
                                            break;

                                        case Const.eUnitRelayAction.ONOFF:
                                            newnode.StateListAdd(eAction.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOnDesc, groupUnit.stateOffDesc));
                                            break;

                                        case Const.eUnitRelayAction.ONON:
                                            newnode.StateListAdd(eAction.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOnDesc, groupUnit.stateOnDesc));
                                            break;

                                    }
                                }
                            }

                            break;

                        // WANGJO_RELAY8 reads its own code list instead of the shared relay list,
                        // and it is not filtered.
                        case Common.Const.eUnitType.WANGJO_RELAY8:
                            newnode.eActionType = Common.Const.eScheduleActionType.Unit485;
                            lstRelay8 = FuncDictionary.InfoCodeList(Const.eCodeType.RELAY_ACTION_WJ_RELAY8, false).ToList();
                            newnode.StateListClear();
                            foreach (var item in lstRelay8)
                            {
                                // Only entries whose codeValue is exactly "ON" or "OFF" become
                                // states, and any other code is skipped. The == comparison is
                                // ordinal and case-sensitive. These use the three-argument
                                // StateListAdd, with codeValue as key, codeValue2 as value and the
                                // unit's on or off text as label.
                                if (item.codeValue == "ON")
                                {
                                    newnode.StateListAdd(item.codeValue, item.codeValue2, groupUnit.stateOnDesc);
                                }
                                else if (item.codeValue == "OFF")
                                {
                                    newnode.StateListAdd(item.codeValue, item.codeValue2, groupUnit.stateOffDesc);
                                }
                            }
                            break;

                        // The inverter list is filtered by eUnitRelayAction names, so only its ON
                        // and OFF entries remain, and each is labelled with the matching on or off
                        // text.
                        case Common.Const.eUnitType.LSLV_G100:
                            newnode.eActionType = Common.Const.eScheduleActionType.Unit485;
                            lstInverter = lstInverter.Where(n => n.Key == Const.eUnitRelayAction.ON.ToString() ||
                                                           n.Key == Const.eUnitRelayAction.OFF.ToString()).ToList();

                            newnode.StateListClear();
                            foreach (var item in lstInverter)
                            {
                                var eAction = item.Key.ParseEnum<Const.eUnitRelayAction>();

                                switch (eAction)
                                {
                                    case Const.eUnitRelayAction.ON:
                                        newnode.StateListAdd(eAction.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOnDesc));
                                        break;

                                    case Const.eUnitRelayAction.OFF:
                                        newnode.StateListAdd(eAction.ToString(), item.codeValue, item.codeValue2, string.Format(item.Description, groupUnit.stateOffDesc));
                                        break;


                                }
                            }

                            break;

                        // The shown name combines the unit name and its IR action name. The single
                        // timed state is both keyed and valued by ir_code.
                        case Common.Const.eUnitType.IR:
                            newnode.unitName = string.Format("{0} - {1}(IR)", groupUnit.unit_name, groupUnit.ir_action_name);
                            newnode.StateListAdd(groupUnit.ir_code.ToString(), groupUnit.ir_code.ToString(), "동작", true);
                            newnode.eActionType = Common.Const.eScheduleActionType.IR;
                            // unitNum is overwritten with ir_code. The restore step further down
                            // matches IR nodes by comparing unitNum with the saved actionNum, so
                            // this assignment is what lets a saved IR choice be found.
                            newnode.unitNum = groupUnit.ir_code;
                            break;


                        // Plain virtual units get 15 bit options keyed "1" to "15", with values
                        // 2^0 to 2^14, that is 1 up to 16384.
                        case Common.Const.eUnitType.V_485:
                        case Common.Const.eUnitType.V_485_SAVE:
                            newnode.unitName = string.Format("{0}(가상)", groupUnit.unit_name);
                            newnode.StateListClear();
                            for (int i = 0; i < 15; i++)
                            {
                                double bit_value = Math.Pow(2, i);
                                // The {0,2:D2} format pads to two digits, so i = 0 gives the label
                                // "01/15 Bit" and i = 14 gives "15/15 Bit".
                                newnode.StateListAdd((i + 1).ToString(), bit_value.ToString(), string.Format("{0,2:D2}/15 Bit", i + 1));
                            }
                            newnode.eActionType = Common.Const.eScheduleActionType.Virtual485;
                            break;
                        // Second-generation virtual units get 31 options: key "0" with value 0,
                        // keys "1" to "15" holding the powers of two, and keys "16" to "30"
                        // labelled as bit-off options.
                        case Common.Const.eUnitType.V_485_2:
                        case Common.Const.eUnitType.V_485_SAVE_2:
                            newnode.unitName = string.Format("{0}(가상)",  groupUnit.unit_name);
                            newnode.StateListClear();
                            // The first option writes 0 and is labelled as setting the bits to
                            // zero.
                            newnode.StateListAdd("0", "0", string.Format($"Set Bit Zero"));

                            for (int i = 0; i < 15; i++)
                            {
                                double bit_value = Math.Pow(2, i);
                                newnode.StateListAdd((i + 1).ToString(), bit_value.ToString(), string.Format("{0,2:D2}/15 Bit ON", i + 1));
                            }

                            for (int i = 0; i < 15; i++)
                            {
                                // The negated power of two is converted to Int16 and reinterpreted
                                // as UInt16, which gives its 16-bit two's-complement pattern. For
                                // i = 0, -1 becomes 65535. For i = 14, -16384 becomes 49152, so
                                // key "30" carries 49152.
                                double bit_value = Math.Pow(2, i) * -1;
                                // unchecked lets the cast wrap instead of throwing in a checked
                                // build. Convert.ToInt16 accepts every value here because the most
                                // negative one, -16384, lies inside Int16's range.
                                UInt16 value = unchecked((UInt16)Convert.ToInt16(bit_value));
                                newnode.StateListAdd((i + 16).ToString(), value.ToString(), string.Format("{0,2:D2}/15 Bit OFF", i + 1));
                            }

                            newnode.eActionType = Common.Const.eScheduleActionType.Virtual485;
                            break;

                        default:
                            // Unhandled unit types are marked null here and never reach the list.
                            newnode = null;
                            break;

                    }

                    if(newnode != null)
                    {
                        // Every kept node also gets a NONE entry with an empty value and label
                        // through StateListInsert before it is added.
                        newnode.StateListInsert(Const.eCodeTypeSubKey.NONE.ToString(), "", "");
                        mListNodeUnitAction.Add(newnode);
                    }
                    

                }


                // Sorted by actionNum, then actionRegAddr2Byte. OrderBy is stable, so nodes equal
                // on both keys keep their loop order. ToList makes a new list, so the field and
                // the adapter below use the sorted copy.
                mListNodeUnitAction = mListNodeUnitAction.OrderBy(i => i.actionNum).ThenBy(i => i.actionRegAddr2Byte).ToList();

                // A grid with a single column, so rows stack as one vertical list.
                GridLayoutManager gridLayoutForAction = new GridLayoutManager(this, 1);

                recyclerViewAction.SetLayoutManager(gridLayoutForAction);
                // A new adapter is created on every call. mMode is copied onto it before
                // SetAdapter attaches it.
                mAutoModeAdd2ActionAdapter = new AutoModeAdd2ActionAdapter(mListNodeUnitAction, this);
                mAutoModeAdd2ActionAdapter.mMode = mMode;
                recyclerViewAction.SetAdapter(mAutoModeAdd2ActionAdapter);

                // Matches on the string name of the ACTION section, so saved entries of any other
                // section are ignored.
                var lstGroupAction = (from setting in mlstAutoModeUnit where setting.eventGroupSection == Const.eEventGroupIDSection.ACTION.ToString() select setting).ToList();
                // Saved ACTION entries of the event group take priority. mNodeEventSetting is used
                // only when the group has none.
                if (lstGroupAction.Count > 0)
                {
                    foreach (var nodeModeSetting in lstGroupAction)
                    {
                        // && binds tighter than ||, so a node matches in two cases. Either both
                        // actionNum and actionRegAddr2 equal the saved values, or it is an IR node
                        // whose unitNum equals the saved actionNum. Find takes the first match
                        // only, and a saved entry with no match changes nothing. If several saved
                        // entries hit the same node, the last one wins.
                        var actionItem = mAutoModeAdd2ActionAdapter.mListUnitData.Find((n) => n.actionNum == nodeModeSetting.actionNum && n.actionRegAddr2 == nodeModeSetting.actionRegAddr2 || (n.eActionType == Const.eScheduleActionType.IR && n.unitNum == nodeModeSetting.actionNum));
                        if (actionItem != null)
                        {
                            actionItem.eventKey = nodeModeSetting.eventKey;
                            actionItem.eventGroupID = nodeModeSetting.eventGroupID;
                            actionItem.actionKey = nodeModeSetting.actionKey;
                            actionItem.actionRegValue2Byte = nodeModeSetting.actionRegValue2Byte;
                            // The saved actionRegValue2 overwrites the toggle time the node was
                            // built with.
                            actionItem.io_toggle_time = nodeModeSetting.actionRegValue2;
                        }
                    }
                }
                else
                {
                    // With no ACTION entries and no fallback setting, every node keeps the values
                    // it was built with.
                    if (mNodeEventSetting != null)
                    {
                        // The single fallback setting is matched like the group entries above,
                        // an IR node by its IR code.
                        var actionItem = mAutoModeAdd2ActionAdapter.mListUnitData.Find((n) => n.actionNum == mNodeEventSetting.actionNum && n.actionRegAddr2 == mNodeEventSetting.actionRegAddr2 || (n.eActionType == Const.eScheduleActionType.IR && n.unitNum == mNodeEventSetting.actionNum));
                        // The same five fields as in the loop above are copied from the fallback
                        // setting.
                        if (actionItem != null)
                        {
                            actionItem.eventKey = mNodeEventSetting.eventKey;
                            actionItem.eventGroupID = mNodeEventSetting.eventGroupID;
                            actionItem.actionKey = mNodeEventSetting.actionKey;
                            actionItem.actionRegValue2Byte = mNodeEventSetting.actionRegValue2Byte;
                            actionItem.io_toggle_time = mNodeEventSetting.actionRegValue2;
                        }
                    }
                }






                // Called after the restore, so the rows bound to the adapter show the copied
                // values.
                mAutoModeAdd2ActionAdapter.NotifyDataSetChanged();
            }
            catch (Exception ex)
            {
                // LogWrite records the error and the method then returns normally, so the caller
                // gets no sign that the list or adapter was not fully built.
                ex.LogWrite();
            }
        }



    }
}
