/*
 * Sends control commands for devices (IR, relay, RS-485 units, external boards, schedules and
 * automatic-rule flags) through FuncCommand and DMLAutoMode. After a command it can start a timed
 * background wait that shows a blocking progress dialog and raises ControlComplete when it ends.
 * Most public methods follow one pattern: call one FuncCommand method, then call WaitProcess only
 * if that call returned true and a positive wait was given. WaitProcess returns at once, and the
 * wait runs on a new thread that posts the dialog's show and dismiss work to the UI context.
 * Exceptions are logged with FuncLog and become a false result, so callers see only true or false.
 */
using Android.App;
using Android.Content;
using PelteLin.Common;
using PelteLin.REST;
using System;
using System.Threading;

namespace PelteLin.Process;

/// <summary>
/// Holds one context and one progress dialog that every wait it starts shares. The dialog is built
/// from the context given to the constructor, so that context must be able to host a dialog.
/// </summary>
public class DeviceControl
{
    /// <summary>
    /// Context used to rebuild the progress dialog after a finished wait has set mProgress to null.
    /// </summary>
    public Context mContext;
    /// <summary>
    /// Shared progress dialog. A finished wait dismisses it and sets it to null, and the next wait
    /// with a progress bar builds a fresh one on the UI thread.
    /// </summary>
    private ProgressDialog mProgress;
    /// <summary>
    /// Reference to the most recent wait thread. Each WaitProcess call replaces it, and earlier
    /// threads keep running to their own end.
    /// </summary>
    private Thread mThread;
    /// <summary>
    /// Set by ProcessEventUseFlag and ProcessEventUseFlagGroup to the rule they updated, so
    /// ControlComplete handlers can read from the sender which rule changed.
    /// </summary>
    public object Tag;

    /// <summary>
    /// Raised on the UI thread with true after a wait whose refresh flag was set. It is not raised
    /// when the command call failed, because no wait is started then.
    /// </summary>
    public event EventHandler<bool> ControlComplete;

    /// <summary>
    /// Builds the shared dialog at once, so the Context must already be able to create a dialog at
    /// construction time.
    /// </summary>
    public DeviceControl(Context context)
    {
        mContext = context;
        // The first dialog is built here with only a message. Dialogs rebuilt later in
        // threadRefreshList also disable cancelling.
        mProgress = new(mContext);
        mProgress.SetMessage("처리 중입니다.");
    }

    /// <summary>
    /// Sends the node's IR command. With the default of 1000 ms, a successful send is followed by a
    /// one-second refreshed wait with the dialog.
    /// </summary>
    public bool ProcessIR(Models.NodeUnit pNode, int pWaitMiliseconds = 1000, bool pRefresh = true,
        bool pProgressBar = true, Context pContext = null)
    {
        var result = false;

        try
        {
            result = FuncCommand.IRControl(pNode, pContext);
            // A false result, or a wait of zero or less, skips WaitProcess, so no dialog shows and
            // ControlComplete is not raised.
            if (result && pWaitMiliseconds > 0) WaitProcess(pWaitMiliseconds, pRefresh, pProgressBar);
        }
        catch (Exception ex)
        {
            // Any exception from the command leaves result false.
            FuncLog.LogWrite(ex);
        }

        return result;
    }

    /// <summary>
    /// Sends a relay command for the node. The default wait of 0 means no dialog or refresh unless
    /// the caller asks for one.
    /// </summary>
    public bool ProcessPower(Models.NodeUnit pNode, int pWaitMiliseconds = 0, bool pRefresh = true,
        bool pProgressBar = true, Context pContext = null)
    {
        var result = false;

        try
        {
            // The whole node is passed to RelayControl; this wrapper adds only logging and the
            // optional wait.
            result = FuncCommand.RelayControl(pNode, pContext);
            if (result && pWaitMiliseconds > 0) WaitProcess(pWaitMiliseconds, pRefresh, pProgressBar);
        }
        catch (Exception ex)
        {
            FuncLog.LogWrite(ex);
        }

        return result;
    }

    /// <summary>
    /// Forwards only the node's MAC address, together with the controller command kind, number and
    /// value; the rest of the node is not passed on.
    /// </summary>
    public bool CommandControlller(Models.NodeUnit pNode, Const.eCMDPowerController eCMDPowerController, int pCmdNum,
        int pCmdValue, int pWaitMiliseconds = 0, bool pRefresh = true,
        bool pProgressBar = true, Context pContext = null)
    {
        var result = false;

        try
        {
            // A null pNode throws here before anything is sent, and the catch turns that into
            // false.
            result = FuncCommand.CommandControl(pNode.mac_address, eCMDPowerController, pCmdNum, pCmdValue, pContext);
            if (result && pWaitMiliseconds > 0) WaitProcess(pWaitMiliseconds, pRefresh, pProgressBar);
        }
        catch (Exception ex)
        {
            FuncLog.LogWrite(ex);
        }

        return result;
    }

    /// <summary>
    /// Sends an RS-485 command by MAC address and unit number. Unlike the other wrappers, it starts
    /// the wait before the send, and whether or not the send succeeds.
    /// </summary>
    public bool CommandControl485(string pMacAddress, int pUnitAddress, string pCmdNum, string pCmdValue, int pWaitTime = 0,
        int pRefreshWaitMiliseconds = 2000, bool pRefresh = true, bool pProgressBar = true, Context pContext = null)
    {
        var result = false;

        try
        {
            // WaitProcess returns as soon as its thread starts, so the command below goes out
            // while the dialog is showing, not after the wait.
            if (pRefreshWaitMiliseconds > 0) WaitProcess(pRefreshWaitMiliseconds, pRefresh, pProgressBar);

            // pWaitTime goes to FuncCommand as its own wait argument and is separate from the
            // refresh wait; no node is passed here.
            result = FuncCommand.CommandControl485(pMacAddress, pUnitAddress, pCmdNum, pCmdValue, pWaitTime, pContext, null);
        }
        catch (Exception ex)
        {
            FuncLog.LogWrite(ex);
        }

        return result;
    }

    /// <summary>
    /// Only boards whose name is HUGEN, in any letter case, get a command. Any other board name
    /// leaves result false and starts no wait.
    /// </summary>
    public bool ProcessExt(Models.NodeUnit pNode, int pWaitMiliseconds = 0, bool pRefresh = true,
        bool pProgressBar = true, Context pContext = null)
    {
        var result = false;

        try
        {
            // ToUpper makes the match case-insensitive, so "Hugen" matches. A null board_name
            // throws and ends in the catch with false.
            if (pNode.board_name.ToUpper() == "HUGEN")
            {
                result = FuncCommand.HugenControl(pNode, pContext);
            }
            if (result && pWaitMiliseconds > 0) WaitProcess(pWaitMiliseconds, pRefresh, pProgressBar);
        }
        catch (Exception ex)
        {
            FuncLog.LogWrite(ex);
        }

        return result;
    }

    /// <summary>
    /// Sends the node's relay schedule. The default wait of 2000 ms refreshes the list once the
    /// send succeeds.
    /// </summary>
    public bool ProcessPowerSchedule(Models.NodeUnit pNode, int pWaitMiliseconds = 2000,
        bool pRefresh = true, bool pProgressBar = true, Context pContext = null)
    {
        var result = false;
        try
        {
            result = FuncCommand.CommandScheduleRelay(pNode, pContext);

            if (result && pWaitMiliseconds > 0) WaitProcess(pWaitMiliseconds, pRefresh, pProgressBar);
        }
        catch (Exception ex)
        {
            FuncLog.LogWrite(ex);
            // Returning false here gives the same result as falling through, because result is
            // still false when the call threw.
            return false;
        }

        return result;
    }

    /// <summary>
    /// Same flow as ProcessPowerSchedule, for the IR schedule.
    /// </summary>
    public bool ProcessIRSchedule(Models.NodeUnit pNode, int pWaitMiliseconds = 2000,
        bool pRefresh = true, bool pProgressBar = true, Context pContext = null)
    {
        var result = false;
        try
        {
            result = FuncCommand.CommandScheduleIR(pNode, pContext);

            if (result && pWaitMiliseconds > 0) WaitProcess(pWaitMiliseconds, pRefresh, pProgressBar);
        }
        catch (Exception ex)
        {
            FuncLog.LogWrite(ex);
            return false;
        }

        return result;
    }

    /// <summary>
    /// Same flow as ProcessPowerSchedule, for an RS-485 unit's schedule.
    /// </summary>
    public bool ProcessUnit485Schedule(Models.NodeUnit pNode, int pWaitMiliseconds = 2000,
        bool pRefresh = true, bool pProgressBar = true, Context pContext = null)
    {
        var result = false;
        try
        {
            result = FuncCommand.CommandScheduleUnit485(pNode, pContext);

            if (result && pWaitMiliseconds > 0) WaitProcess(pWaitMiliseconds, pRefresh, pProgressBar);
        }
        catch (Exception ex)
        {
            FuncLog.LogWrite(ex);
            return false;
        }

        return result;
    }

    /// <summary>
    /// Picks a command code for an RS-485 relay unit from the code dictionary and sends it. The
    /// branch depends on io_toggle_time. Zero or less sends a plain switch that flips the current
    /// state. More than zero sends a timed or button action taken from nodePurpose.
    /// </summary>
    public bool ProcessUnit485Relay(Models.NodeUnit pNode, int pWaitMiliseconds = 0, bool pRefresh = true,
        bool pProgressBar = true, Context pContext = null)
    {
        var result = false;

        try
        {
            // Entries in this list are matched below on subKey, subKeyAction or codeValue3. The
            // chosen entry's codeValue and codeValue2 become the command number and value sent to
            // the unit.
            var arrListNode = FuncDictionary.InfoCodeGroupList(Const.eCodeType.CTRL_485_TYPE, pNode.eUnitType.ToString(),
                Const.eCodeTypeGroup.COMMAND);

            // The wait starts before the code is chosen and before the send, and it runs even if
            // the send later fails.
            if (pWaitMiliseconds > 0) WaitProcess(pWaitMiliseconds, pRefresh, pProgressBar);

            // Plain switch branch: the code chosen is the opposite of isRelayState. A relay that
            // reads on gets the OFF code, and one that reads off gets the ON code.
            if (pNode.io_toggle_time <= 0)
            {
                // Both start as empty NodeCode objects. A Find that matches nothing assigns null,
                // and reading codeValue from null at the send throws, which the catch turns into
                // false.
                var nodeCode = new Models.NodeCode();
                var nodeCode2 = new Models.NodeCode();

                switch (pNode.eUnitType)
                {
                    // Entries must have codeValue3 equal to the start address as text; for
                    // example, req_start_address 3 matches codeValue3 "3".
                    case Const.eUnitType.WANGJO_RELAY8:
                        if (pNode.isRelayState)
                        {
                            nodeCode = arrListNode.Find(i =>
                                i.subKey == Const.eUnitRelayAction.OFF.ToString() &&
                                i.codeValue3 == pNode.req_start_address.ToString());
                            nodeCode2 = arrListNode.Find(i =>
                                i.subKey == Const.eUnitRelayAction.ON.ToString() &&
                                i.codeValue3 == pNode.req_start_address.ToString());
                        }
                        else
                        {
                            nodeCode = arrListNode.Find(i =>
                                i.subKey == Const.eUnitRelayAction.ON.ToString() &&
                                i.codeValue3 == pNode.req_start_address.ToString());
                            nodeCode2 = arrListNode.Find(i =>
                                i.subKey == Const.eUnitRelayAction.OFF.ToString() &&
                                i.codeValue3 == pNode.req_start_address.ToString());
                        }

                        break;
                    // The start address is compared with the numeric values of
                    // eSubKeyActionUnitRelay to pick the channel. An address equal to none of
                    // RELAY12, RELAY1 or RELAY2 leaves nodeCode as the empty object built above.
                    case Const.eUnitType.RM_5C2:
                        switch (pNode.req_start_address)
                        {
                            // The RELAY12 entry uses the ONON and OFFOFF codes instead of ON and
                            // OFF, and matches on subKeyAction rather than on an address.
                            case (int)Const.eSubKeyActionUnitRelay.RELAY12:
                                if (pNode.isRelayState)
                                {
                                    nodeCode = arrListNode.Find(i =>
                                        i.subKey == Const.eUnitRelayAction.OFFOFF.ToString() &&
                                        i.subKeyAction == Const.eSubKeyActionUnitRelay.RELAY12.ToString());
                                    nodeCode2 = arrListNode.Find(i =>
                                        i.subKey == Const.eUnitRelayAction.ONON.ToString() &&
                                        i.subKeyAction == Const.eSubKeyActionUnitRelay.RELAY12.ToString());
                                }
                                else
                                {
                                    nodeCode = arrListNode.Find(i =>
                                        i.subKey == Const.eUnitRelayAction.ONON.ToString() &&
                                        i.subKeyAction == Const.eSubKeyActionUnitRelay.RELAY12.ToString());
                                    nodeCode2 = arrListNode.Find(i =>
                                        i.subKey == Const.eUnitRelayAction.OFFOFF.ToString() &&
                                        i.subKeyAction == Const.eSubKeyActionUnitRelay.RELAY12.ToString());
                                }

                                break;
                            case (int)Const.eSubKeyActionUnitRelay.RELAY1:
                                if (pNode.isRelayState)
                                {
                                    nodeCode = arrListNode.Find(i =>
                                        i.subKey == Const.eUnitRelayAction.OFF.ToString() &&
                                        i.subKeyAction == Const.eSubKeyActionUnitRelay.RELAY1.ToString());
                                    nodeCode2 = arrListNode.Find(i =>
                                        i.subKey == Const.eUnitRelayAction.ON.ToString() &&
                                        i.subKeyAction == Const.eSubKeyActionUnitRelay.RELAY1.ToString());
                                }
                                else
                                {
                                    nodeCode = arrListNode.Find(i =>
                                        i.subKey == Const.eUnitRelayAction.ON.ToString() &&
                                        i.subKeyAction == Const.eSubKeyActionUnitRelay.RELAY1.ToString());
                                    nodeCode2 = arrListNode.Find(i =>
                                        i.subKey == Const.eUnitRelayAction.OFF.ToString() &&
                                        i.subKeyAction == Const.eSubKeyActionUnitRelay.RELAY1.ToString());
                                }

                                break;
                            case (int)Const.eSubKeyActionUnitRelay.RELAY2:
                                if (pNode.isRelayState)
                                {
                                    nodeCode = arrListNode.Find(i =>
                                        i.subKey == Const.eUnitRelayAction.OFF.ToString() &&
                                        i.subKeyAction == Const.eSubKeyActionUnitRelay.RELAY2.ToString());
                                    nodeCode2 = arrListNode.Find(i =>
                                        i.subKey == Const.eUnitRelayAction.ON.ToString() &&
                                        i.subKeyAction == Const.eSubKeyActionUnitRelay.RELAY2.ToString());
                                }
                                else
                                {
                                    nodeCode = arrListNode.Find(i =>
                                        i.subKey == Const.eUnitRelayAction.ON.ToString() &&
                                        i.subKeyAction == Const.eSubKeyActionUnitRelay.RELAY2.ToString());
                                    nodeCode2 = arrListNode.Find(i =>
                                        i.subKey == Const.eUnitRelayAction.OFF.ToString() &&
                                        i.subKeyAction == Const.eSubKeyActionUnitRelay.RELAY2.ToString());
                                }

                                break;
                        }

                        break;
                    // No address match here, so the first ON or OFF entry in the list is taken.
                    case Const.eUnitType.LSLV_G100:
                        if (pNode.isRelayState)
                        {
                            nodeCode = arrListNode.Find(i =>
                                i.subKey == Const.eUnitRelayAction.OFF.ToString());
                            nodeCode2 = arrListNode.Find(i =>
                                i.subKey == Const.eUnitRelayAction.ON.ToString());
                        }
                        else
                        {
                            nodeCode = arrListNode.Find(i =>
                                i.subKey == Const.eUnitRelayAction.ON.ToString());
                            nodeCode2 = arrListNode.Find(i =>
                                i.subKey == Const.eUnitRelayAction.OFF.ToString());
                        }

                        break;

                    // Other unit types take the first ON or OFF entry; a firmware check below can
                    // then override both picks.
                    default:
                        if (pNode.isRelayState)
                        {
                            nodeCode = arrListNode.Find(i =>
                                i.subKey == Const.eUnitRelayAction.OFF.ToString());
                            nodeCode2 = arrListNode.Find(i =>
                                i.subKey == Const.eUnitRelayAction.ON.ToString());
                        }
                        else
                        {
                            nodeCode = arrListNode.Find(i =>
                                i.subKey == Const.eUnitRelayAction.ON.ToString());
                            nodeCode2 = arrListNode.Find(i =>
                                i.subKey == Const.eUnitRelayAction.OFF.ToString());
                        }

                        // && binds tighter than ||, so this reads as (RM_30L and version at least
                        // 1.06) or (MC_220 and version at least 1.05). For example, RM_30L at 1.05
                        // keeps the ON/OFF pick, while 1.06 uses SETTING_ACTION whatever the relay
                        // state.
                        if (pNode.eUnitType == Const.eUnitType.RM_30L && pNode.unitVersion_f >= 1.06 ||
                            pNode.eUnitType == Const.eUnitType.MC_220 && pNode.unitVersion_f >= 1.05)
                        {
                            nodeCode =
                                arrListNode.Find(i =>
                                    i.subKey == Const.eUnitRelayAction.SETTING_ACTION.ToString());
                            nodeCode2 =
                                arrListNode.Find(i =>
                                    i.subKey == Const.eUnitRelayAction.SETTING_ACTION.ToString());
                        }

                        break;
                }

                // Only nodeCode is sent, with its codeValue2 unchanged and a device wait of 0. The
                // unit number comes from unit_id through ExternalMethod.ToInt.
                result = FuncCommand.CommandControl485(pNode.mac_address, ExternalMethod.ToInt(pNode.unit_id),
                    nodeCode.codeValue, nodeCode.codeValue2, 0, pContext, pNode);
            }
            else
            {
                // Timed branch: the choice mostly follows nodePurpose.codeValue, and codeValue2 is
                // used as a format template filled with io_toggle_time.
                var nodeCode = new Models.NodeCode();

                switch (pNode.eUnitType)
                {
                    // Same address-matched ON/OFF choice as in the plain branch; nodePurpose is
                    // ignored for this type.
                    case Const.eUnitType.WANGJO_RELAY8:
                        if (pNode.isRelayState)
                            nodeCode = arrListNode.Find(i =>
                                i.subKey == Const.eUnitRelayAction.OFF.ToString() &&
                                i.codeValue3 == pNode.req_start_address.ToString());
                        else
                            nodeCode = arrListNode.Find(i =>
                                i.subKey == Const.eUnitRelayAction.ON.ToString() &&
                                i.codeValue3 == pNode.req_start_address.ToString());
                        break;
                    case Const.eUnitType.RM_5C2:
                        switch (pNode.req_start_address)
                        {
                            // No code is chosen for the combined channel, so nodeCode stays the
                            // empty object here.
                            case (int)Const.eSubKeyActionUnitRelay.RELAY12:
                                break;
                            case (int)Const.eSubKeyActionUnitRelay.RELAY1:
                                // If the relay is on and the purpose is BUTTON_OFF_SEC or
                                // BUTTON_OFF_MIN, a plain OFF is sent for this channel instead of
                                // the timed purpose. Otherwise the purpose's own code for this
                                // channel is sent.
                                if (pNode.isRelayState)
                                {
                                    if (pNode.nodePurpose.codeValue ==
                                        Const.eUnitRelayAction.BUTTON_OFF_SEC.ToString() ||
                                        pNode.nodePurpose.codeValue == Const.eUnitRelayAction.BUTTON_OFF_MIN.ToString())
                                        nodeCode = arrListNode.Find(i =>
                                            i.subKey == Const.eUnitRelayAction.OFF.ToString() &&
                                            i.subKeyAction == Const.eSubKeyActionUnitRelay.RELAY1.ToString());
                                    else
                                        nodeCode = arrListNode.Find(i =>
                                            i.subKey == pNode.nodePurpose.codeValue &&
                                            i.subKeyAction == Const.eSubKeyActionUnitRelay.RELAY1.ToString());
                                }
                                else
                                {
                                    nodeCode = arrListNode.Find(i =>
                                        i.subKey == pNode.nodePurpose.codeValue &&
                                        i.subKeyAction == Const.eSubKeyActionUnitRelay.RELAY1.ToString());
                                }

                                break;
                            // Same rule as RELAY1, applied to the second channel.
                            case (int)Const.eSubKeyActionUnitRelay.RELAY2:
                                if (pNode.isRelayState)
                                {
                                    if (pNode.nodePurpose.codeValue ==
                                        Const.eUnitRelayAction.BUTTON_OFF_SEC.ToString() ||
                                        pNode.nodePurpose.codeValue == Const.eUnitRelayAction.BUTTON_OFF_MIN.ToString())
                                        nodeCode = arrListNode.Find(i =>
                                            i.subKey == Const.eUnitRelayAction.OFF.ToString() &&
                                            i.subKeyAction == Const.eSubKeyActionUnitRelay.RELAY2.ToString());
                                    else
                                        nodeCode = arrListNode.Find(i =>
                                            i.subKey == pNode.nodePurpose.codeValue &&
                                            i.subKeyAction == Const.eSubKeyActionUnitRelay.RELAY2.ToString());
                                }
                                else
                                {
                                    nodeCode = arrListNode.Find(i =>
                                        i.subKey == pNode.nodePurpose.codeValue &&
                                        i.subKeyAction == Const.eSubKeyActionUnitRelay.RELAY2.ToString());
                                }

                                break;
                        }

                        break;
                    // For the ACTION_KEEP family listed here, a relay that is on is turned off
                    // with the plain OFF code, and a relay that is off gets the keep action's own
                    // code. Other purposes follow the button rules below.
                    case Const.eUnitType.RM_30L:
                        if (pNode.nodePurpose.codeValue == Const.eRelayActinoRM30L.ACTION_KEEP.ToString() ||
                            pNode.nodePurpose.codeValue ==
                            Const.eRelayActinoRM30L.ACTION_KEEP_SEC_100MS.ToString() ||
                            pNode.nodePurpose.codeValue ==
                            Const.eRelayActinoRM30L.ACTION_KEEP_SEC_MIN.ToString() ||
                            pNode.nodePurpose.codeValue ==
                            Const.eRelayActinoRM30L.ACTION_KEEP_SEC_10SEC.ToString() ||
                            pNode.nodePurpose.codeValue ==
                            Const.eRelayActinoRM30L.ACTION_KEEP_100MS.ToString() ||
                            pNode.nodePurpose.codeValue ==
                            Const.eRelayActinoRM30L.ACTION_KEEP_100MS_SEC.ToString() ||
                            pNode.nodePurpose.codeValue ==
                            Const.eRelayActinoRM30L.ACTION_KEEP_100MS_MIN.ToString() ||
                            pNode.nodePurpose.codeValue ==
                            Const.eRelayActinoRM30L.ACTION_KEEP_100MS_10SEC.ToString() ||
                            pNode.nodePurpose.codeValue ==
                            Const.eRelayActinoRM30L.ACTION_KEEP_MIN.ToString() ||
                            pNode.nodePurpose.codeValue ==
                            Const.eRelayActinoRM30L.ACTION_KEEP_MIN_SEC.ToString() ||
                            pNode.nodePurpose.codeValue ==
                            Const.eRelayActinoRM30L.ACTION_KEEP_MIN_100MS.ToString() ||
                            pNode.nodePurpose.codeValue ==
                            Const.eRelayActinoRM30L.ACTION_KEEP_MIN_10SEC.ToString() ||
                            pNode.nodePurpose.codeValue ==
                            Const.eRelayActinoRM30L.ACTION_KEEP_10SEC.ToString() ||
                            pNode.nodePurpose.codeValue ==
                            Const.eRelayActinoRM30L.ACTION_KEEP_10SEC_SEC.ToString() ||
                            pNode.nodePurpose.codeValue ==
                            Const.eRelayActinoRM30L.ACTION_KEEP_10SEC_100MS.ToString() ||
                            pNode.nodePurpose.codeValue ==
                            Const.eRelayActinoRM30L.ACTION_KEEP_10SEC_MIN.ToString()
                           )
                        {
                            if (pNode.isRelayState)
                                nodeCode = arrListNode.Find(i =>
                                    i.subKey == Const.eUnitRelayAction.OFF.ToString());
                            else
                                nodeCode = arrListNode.Find(i => i.subKey == pNode.nodePurpose.codeValue);
                        }
                        else
                        {
                            // A timed ON purpose on a relay that is off sends plain ON. Plain
                            // BUTTON_ON, or a timed ON on a relay already on, sends the purpose
                            // code. For example, BUTTON_ON_SEC with the relay off picks the ON
                            // entry.
                            if (pNode.nodePurpose.codeValue == Const.eUnitRelayAction.BUTTON_ON.ToString() ||
                                pNode.nodePurpose.codeValue == Const.eUnitRelayAction.BUTTON_ON_SEC.ToString() ||
                                pNode.nodePurpose.codeValue ==
                                Const.eUnitRelayAction.BUTTON_ON_MIN.ToString() ||
                                pNode.nodePurpose.codeValue == Const.eUnitRelayAction.BUTTON_ON_10SEC.ToString()
                               )
                            {
                                if (!pNode.isRelayState
                                    && (pNode.nodePurpose.codeValue ==
                                        Const.eUnitRelayAction.BUTTON_ON_SEC.ToString() ||
                                        pNode.nodePurpose.codeValue ==
                                        Const.eUnitRelayAction.BUTTON_ON_MIN.ToString() ||
                                        pNode.nodePurpose.codeValue ==
                                        Const.eUnitRelayAction.BUTTON_ON_10SEC.ToString())
                                   )
                                    nodeCode =
                                        arrListNode.Find(i => i.subKey == Const.eUnitRelayAction.ON.ToString());
                                else
                                    nodeCode = arrListNode.Find(i => i.subKey == pNode.nodePurpose.codeValue);
                            }
                            else if (pNode.nodePurpose.codeValue == Const.eUnitRelayAction.BUTTON_OFF.ToString() ||
                                     pNode.nodePurpose.codeValue == Const.eUnitRelayAction.BUTTON_OFF_SEC.ToString() ||
                                     pNode.nodePurpose.codeValue ==
                                     Const.eUnitRelayAction.BUTTON_OFF_MIN.ToString() ||
                                     pNode.nodePurpose.codeValue == Const.eUnitRelayAction.BUTTON_OFF_10SEC.ToString()
                                    )
                            {
                                // Mirror of the ON rule: a timed OFF purpose on a relay that is on
                                // sends plain OFF, and anything else in this group sends the
                                // purpose code.
                                if (pNode.isRelayState
                                    && (pNode.nodePurpose.codeValue
                                        == Const.eUnitRelayAction.BUTTON_OFF_SEC.ToString() ||
                                        pNode.nodePurpose.codeValue ==
                                        Const.eUnitRelayAction.BUTTON_OFF_MIN.ToString() ||
                                        pNode.nodePurpose.codeValue ==
                                        Const.eUnitRelayAction.BUTTON_OFF_10SEC.ToString())
                                   )
                                    nodeCode =
                                        arrListNode.Find(i => i.subKey == Const.eUnitRelayAction.OFF.ToString());
                                else
                                    nodeCode = arrListNode.Find(i => i.subKey == pNode.nodePurpose.codeValue);
                            }
                            else
                                nodeCode = arrListNode.Find(i => i.subKey == pNode.nodePurpose.codeValue);
                        }

                        break;
                    // In this branch, LSLV_G100 entries must also match the start address through
                    // codeValue3, unlike in the plain branch.
                    case Const.eUnitType.LSLV_G100:
                        if (pNode.isRelayState)
                            nodeCode = arrListNode.Find(i =>
                                i.subKey == Const.eUnitRelayAction.OFF.ToString() &&
                                i.codeValue3 == pNode.req_start_address.ToString());
                        else
                            nodeCode = arrListNode.Find(i =>
                                i.subKey == Const.eUnitRelayAction.ON.ToString() &&
                                i.codeValue3 == pNode.req_start_address.ToString());
                        break;

                    // Other unit types use the same button rules as RM_30L, without the
                    // keep-action check.
                    default:
                        if (pNode.nodePurpose.codeValue == Const.eUnitRelayAction.BUTTON_ON.ToString() ||
                            pNode.nodePurpose.codeValue == Const.eUnitRelayAction.BUTTON_ON_SEC.ToString() ||
                            pNode.nodePurpose.codeValue == Const.eUnitRelayAction.BUTTON_ON_MIN.ToString() ||
                            pNode.nodePurpose.codeValue == Const.eUnitRelayAction.BUTTON_ON_10SEC.ToString()
                           )
                        {
                            if (!pNode.isRelayState
                                && (pNode.nodePurpose.codeValue == Const.eUnitRelayAction.BUTTON_ON_SEC.ToString()
                                    || pNode.nodePurpose.codeValue == Const.eUnitRelayAction.BUTTON_ON_MIN.ToString() ||
                                    pNode.nodePurpose.codeValue == Const.eUnitRelayAction.BUTTON_ON_10SEC.ToString())
                               )
                                nodeCode =
                                    arrListNode.Find(i => i.subKey == Const.eUnitRelayAction.ON.ToString());
                            else
                                nodeCode = arrListNode.Find(i => i.subKey == pNode.nodePurpose.codeValue);
                        }
                        else if (pNode.nodePurpose.codeValue == Const.eUnitRelayAction.BUTTON_OFF.ToString() ||
                                 pNode.nodePurpose.codeValue == Const.eUnitRelayAction.BUTTON_OFF_SEC.ToString() ||
                                 pNode.nodePurpose.codeValue ==
                                 Const.eUnitRelayAction.BUTTON_OFF_MIN.ToString() ||
                                 pNode.nodePurpose.codeValue == Const.eUnitRelayAction.BUTTON_OFF_10SEC.ToString()
                                )
                        {
                            if (pNode.isRelayState
                                &&
                                (pNode.nodePurpose.codeValue == Const.eUnitRelayAction.BUTTON_OFF_SEC.ToString() ||
                                 pNode.nodePurpose.codeValue == Const.eUnitRelayAction.BUTTON_OFF_MIN.ToString() ||
                                 pNode.nodePurpose.codeValue == Const.eUnitRelayAction.BUTTON_OFF_10SEC.ToString())
                               )
                                nodeCode =
                                    arrListNode.Find(i => i.subKey == Const.eUnitRelayAction.OFF.ToString());
                            else
                                nodeCode = arrListNode.Find(i => i.subKey == pNode.nodePurpose.codeValue);
                        }
                        else
                        {
                            nodeCode = arrListNode.Find(i => i.subKey == pNode.nodePurpose.codeValue);
                        }

                        break;
                }

                // Keep actions fill the template with two values: {0} is io_toggle_time and {1} is
                // unit_correction_value. Every other purpose gets only io_toggle_time. On the
                // single-value path, a template that uses {1} makes string.Format throw
                // FormatException, which ends in false. string.Format ignores arguments the
                // template does not use, so a code without placeholders is sent unchanged.
                if (pNode.nodePurpose.codeValue == Const.eRelayActinoRM30L.ACTION_KEEP.ToString() ||
                    pNode.nodePurpose.codeValue == Const.eRelayActinoRM30L.ACTION_KEEP_SEC_100MS.ToString() ||
                    pNode.nodePurpose.codeValue == Const.eRelayActinoRM30L.ACTION_KEEP_SEC_MIN.ToString() ||
                    pNode.nodePurpose.codeValue == Const.eRelayActinoRM30L.ACTION_KEEP_SEC_10SEC.ToString() ||
                    pNode.nodePurpose.codeValue == Const.eRelayActinoRM30L.ACTION_KEEP_100MS.ToString() ||
                    pNode.nodePurpose.codeValue == Const.eRelayActinoRM30L.ACTION_KEEP_100MS_SEC.ToString() ||
                    pNode.nodePurpose.codeValue == Const.eRelayActinoRM30L.ACTION_KEEP_100MS_MIN.ToString() ||
                    pNode.nodePurpose.codeValue == Const.eRelayActinoRM30L.ACTION_KEEP_100MS_10SEC.ToString() ||
                    pNode.nodePurpose.codeValue == Const.eRelayActinoRM30L.ACTION_KEEP_MIN.ToString() ||
                    pNode.nodePurpose.codeValue == Const.eRelayActinoRM30L.ACTION_KEEP_MIN_SEC.ToString() ||
                    pNode.nodePurpose.codeValue == Const.eRelayActinoRM30L.ACTION_KEEP_MIN_100MS.ToString() ||
                    pNode.nodePurpose.codeValue == Const.eRelayActinoRM30L.ACTION_KEEP_MIN_10SEC.ToString() ||
                    pNode.nodePurpose.codeValue == Const.eRelayActinoRM30L.ACTION_KEEP_10SEC.ToString() ||
                    pNode.nodePurpose.codeValue == Const.eRelayActinoRM30L.ACTION_KEEP_10SEC_SEC.ToString() ||
                    pNode.nodePurpose.codeValue == Const.eRelayActinoRM30L.ACTION_KEEP_10SEC_100MS.ToString() ||
                    pNode.nodePurpose.codeValue == Const.eRelayActinoRM30L.ACTION_KEEP_10SEC_MIN.ToString()
                   )
                    result = FuncCommand.CommandControl485(pNode.mac_address,
                        ExternalMethod.ToInt(pNode.unit_id), nodeCode.codeValue,
                        string.Format(nodeCode.codeValue2, pNode.io_toggle_time, pNode.unit_correction_value), 0,
                        pContext, pNode);
                else
                    result = FuncCommand.CommandControl485(pNode.mac_address,
                        ExternalMethod.ToInt(pNode.unit_id), nodeCode.codeValue,
                        string.Format(nodeCode.codeValue2, pNode.io_toggle_time), 0, pContext, pNode);
            }
        }
        catch (Exception ex)
        {
            // Any exception while picking or sending, including a missing code entry, ends here
            // and the method returns false.
            FuncLog.LogWrite(ex);
        }

        return result;
    }


    /// <summary>
    /// Sends the purpose's code with its template filled by pICToggleTime instead of the node's
    /// io_toggle_time. The wait never raises ControlComplete, because refresh is passed as false.
    /// </summary>
    public bool ProcessUnit485Relay_Toggle(Models.NodeUnit pNode, int pICToggleTime, bool pProgressBar = true,
        Context pContext = null)
    {
        var result = false;

        try
        {
            var arrListNode = FuncDictionary.InfoCodeGroupList(Const.eCodeType.CTRL_485_TYPE, pNode.eUnitType.ToString(),
                Const.eCodeTypeGroup.COMMAND);

            // The dialog wait is at least one second; otherwise it is pICToggleTime times 100 ms.
            // For example, 5 gives 1000 ms and 25 gives 2500 ms. With pProgressBar false, no wait
            // thread starts at all.
            if (pProgressBar)
            {
                if (pICToggleTime < 10)
                    WaitProcess(1000, false, true);
                else
                    WaitProcess(pICToggleTime * 100, false, true);
            }

            // A purpose with no matching entry gives null here, and the next line then throws into
            // the catch, so the method returns false.
            var nodeCode = arrListNode.Find(i => i.subKey == pNode.nodePurpose.codeValue);

            result = FuncCommand.CommandControl485(pNode.mac_address, ExternalMethod.ToInt(pNode.unit_id), nodeCode.codeValue,
                string.Format(nodeCode.codeValue2, pICToggleTime), 0, pContext, pNode);
        }
        catch (Exception ex)
        {
            FuncLog.LogWrite(ex);
        }

        return result;
    }

    /// <summary>
    /// Sends the code the caller chose in pNodeCode, and passes the node's io_toggle_time as the
    /// device wait argument.
    /// </summary>
    public bool ProcessUnit485Motor(Models.NodeUnit pNode, Models.NodeCode pNodeCode, int pWaitMiliseconds = 0,
        bool pRefresh = true,
        bool pProgressBar = true, Context pContext = null)
    {
        var result = false;

        try
        {
            var arrListNode = FuncDictionary.InfoCodeGroupList(Const.eCodeType.CTRL_485_TYPE, pNode.eUnitType.ToString(),
                Const.eCodeTypeGroup.COMMAND);

            // A failing send starts no wait.
            result = FuncCommand.CommandControl485(pNode.mac_address, ExternalMethod.ToInt(pNode.unit_id),
                pNodeCode.codeValue, pNodeCode.codeValue2, pNode.io_toggle_time, pContext, pNode);

            if (result && pWaitMiliseconds > 0) WaitProcess(pWaitMiliseconds, pRefresh, pProgressBar);
        }
        catch (Exception ex)
        {
            FuncLog.LogWrite(ex);
        }

        return result;
    }

    /// <summary>
    /// Same flow as ProcessIR, for the unit's first IR channel, but with no wait by default.
    /// </summary>
    public bool ProcessUnitIR_CH1(Models.NodeUnit pNode, int pWaitMiliseconds = 0, bool pRefresh = true,
        bool pProgressBar = true, Context pContext = null)
    {
        var result = false;

        try
        {
            result = FuncCommand.IRControlCH1(pNode, pContext);
            if (result && pWaitMiliseconds > 0) WaitProcess(pWaitMiliseconds, pRefresh, pProgressBar);
        }
        catch (Exception ex)
        {
            FuncLog.LogWrite(ex);
        }

        return result;
    }

    /// <summary>
    /// Switches an automatic rule on or off. It returns false when the update threw, and otherwise
    /// waits with refresh and dialog for pRefreshWait ms.
    /// </summary>
    public bool ProcessEventUseFlag(Models.NodeModeSetting pNode, int pRefreshWait = 2500)
    {
        try
        {
            // Tag is set before the update, so it holds this rule even when the update throws.
            Tag = pNode;
            // Gateways with the LORA_GW, GW_PC or NONE firmware type use the newer update calls;
            // any other firmware type uses the older UpdateFlag.
            if (pNode.nodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW ||
                pNode.nodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC ||
                pNode.nodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE)
            {
                // For example, firmware 8.71 or above takes the NO_RECONNECT call, and 8.70 takes
                // UpdateFlag_New.
                if (pNode.nodeGateway.firm_verF >= 8.71)
                    DMLAutoMode.UpdateFlag_New_NO_RECONNECT(pNode);
                else
                    DMLAutoMode.UpdateFlag_New(pNode);
            }
            else
            {
                DMLAutoMode.UpdateFlag(pNode);
            }

            // Uses the default refresh and dialog flags. The method returns true once the wait
            // thread has started, not when the wait ends.
            WaitProcess(pRefreshWait);
        }
        catch (Exception ex)
        {
            FuncLog.LogWrite(ex);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Group form of ProcessEventUseFlag: it sets Tag the same way and uses the same firmware-type
    /// split, but has no firmware-version check, then starts the same wait.
    /// </summary>
    public bool ProcessEventUseFlagGroup(Models.NodeModeSetting pNode, int pRefreshWait = 2500)
    {
        try
        {
            Tag = pNode;
            if (pNode.nodeGateway.eFirmwareVersionType == Const.eFirmwareType.LORA_GW ||
                pNode.nodeGateway.eFirmwareVersionType == Const.eFirmwareType.GW_PC ||
                pNode.nodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE)
            {
                DMLAutoMode.UpdateFlag_New_Group(pNode);
            }
            else
            {
                DMLAutoMode.UpdateFlag_Group(pNode);
            }

            WaitProcess(pRefreshWait);
        }
        catch (Exception ex)
        {
            FuncLog.LogWrite(ex);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Packs the three settings into an object array for the thread start and returns at once, so
    /// callers never block for the wait itself.
    /// </summary>
    private void WaitProcess(int pWaitMiliseconds, bool pRefresh = true, bool pProgressBar = true)
    {
        try
        {
            // threadRefreshList reads these values back by index in this order.
            var obj = new object[]
            {
                pWaitMiliseconds,
                pRefresh,
                pProgressBar
            };

            // A thread that cannot be created or started is logged, and the caller's result does
            // not change.
            mThread = new(threadRefreshList);
            mThread.Start(obj);
        }
        catch (Exception ex)
        {
            FuncLog.LogWrite(ex);
        }
    }

    /// <summary>
    /// Runs on the wait thread. It shows the dialog if asked, sleeps for about waitMiliseconds,
    /// then on the UI thread raises ControlComplete if asked and closes the dialog.
    /// </summary>
    private void threadRefreshList(object args)
    {
        // The three slots must match WaitProcess: wait ms as int, refresh flag, progress flag, in
        // that order, or the unboxing casts below throw.
        Array arr = (Array)args;

        try
        {
            var waitMiliseconds = (int)arr.GetValue(0);
            var refresh = (bool)arr.GetValue(1);
            var progressbar = (bool)arr.GetValue(2);

            var cnt = 0;

            // Android views may only be touched on the UI thread, so the dialog is created and
            // shown through the application's synchronization context rather than on this thread.
            if (progressbar)
                Application.SynchronizationContext.Post(_ =>
                {
                    // A null field means an earlier wait dismissed and cleared the dialog, so a
                    // new one is built from mContext.
                    if (mProgress == null)
                    {
                        mProgress = new(mContext);
                        mProgress.SetCancelable(false);
                        mProgress.SetMessage("처리 중입니다.");
                    }

                    try
                    {
                        // If Show fails, the error is written to the console and the wait still
                        // goes on.
                        mProgress.Show();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.StackTrace);
                    }
                }, null);

            // Counts one step per pass and sleeps 1 ms in finally, so the wait lasts at least
            // waitMiliseconds milliseconds. Sleep(1) can take longer than 1 ms, so 2500 usually
            // means somewhat more than 2.5 s.
            while (true)
                try
                {
                    cnt++;
                    // The loop breaks on the pass where cnt first exceeds waitMiliseconds. For
                    // example, 2500 gives 2501 increments, and 2501 sleeps of 1 ms, because
                    // finally still runs on the pass that breaks.
                    if (cnt > waitMiliseconds) break;
                }
                catch (ThreadAbortException ex)
                {
                    // An abort stops the count early; other exceptions are printed and counting
                    // continues.
                    Console.WriteLine(ex.StackTrace);
                    break;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                }
                finally
                {
                    Thread.Sleep(1);
                }

            // Posted to the same context after the show, so the close runs after it.
            // ControlComplete is raised first. The dialog is dismissed only if it is showing; one
            // that is not showing stays in mProgress for the next wait.
            Application.SynchronizationContext.Post(_ =>
            {
                // Handlers run while the dialog is still on screen, because the dismissal comes
                // after this call.
                if (refresh) ControlComplete?.Invoke(this, true);

                if (mProgress != null && mProgress.IsShowing)
                {
                    mProgress.Dismiss();
                    mProgress = null;
                }
            }, null);
        }
        catch (Exception ex)
        {
            // Reached when args do not unpack as expected or a post fails. It closes any showing
            // dialog directly from this worker thread and clears the field.
            Console.WriteLine(ex.StackTrace);
            {
                if (mProgress != null && mProgress.IsShowing)
                {
                    mProgress.Dismiss();
                    mProgress = null;
                }
            }
        }
    }
}
