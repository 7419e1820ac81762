/*
 * Wraps each device command in a DMLGateway call, choosing which unit field carries the code,
 * channel or toggle time. Every outcome goes through Result, so the caller gets the raw success
 * flag back. The async 485 variant moves the blocking call to the thread pool, and the schedule
 * methods only choose the key and unit type to send.
 */
using Android.Content;
using PelteLin.Models;
using PelteLin.REST;
using System;
using System.Threading.Tasks;

namespace PelteLin.Common
{
    /// <summary>
    /// Device commands, sent to the unit's gateway through the server. Each gives whether the server
    /// took the command; with a context a refused command is also told with a toast.
    /// </summary>
    public class FuncCommand
    {
        #region "IR"
        public static bool IRControl(NodeUnit pNode, Context pContext)
        {
            // Sends the IR code with channel 1 fixed, whereas IRControlCH1 sends the unit's own
            // iUnit_id.
            return Result(DMLGateway.CommandController(pNode.mac_address, Const.eCMDPowerController.SEND_IR, pNode.ir_code, 1, ""), pContext);
        }

        /// <summary>
        /// 1채널 IR (RS-485 IR 기기)
        /// </summary>
        public static bool IRControlCH1(NodeUnit pNode, Context pContext)
        {
            return Result(DMLGateway.CommandController(pNode.mac_address, Const.eCMDPowerController.SEND_485_IR, pNode.ir_code, pNode.iUnit_id, ""), pContext);
        }
        #endregion

        #region "릴레이, 외부 장치"
        /// <summary>
        /// 릴레이 켜기/끄기. io_toggle_time 이 있으면 그 시간만큼 신호만 주고 상태는 그대로.
        /// </summary>
        public static bool RelayControl(NodeUnit pNode, Context pContext)
        {
            // A positive toggle time sends value 1 with the time as text and leaves isRelayState
            // untouched; e.g. io_toggle_time 5 sends (iUnit_id, 1, "5").
            if (pNode.io_toggle_time > 0)
                return Result(DMLGateway.CommandController(pNode.mac_address, Const.eCMDPowerController.SET_IO, pNode.iUnit_id, 1, pNode.io_toggle_time.ToString()), pContext);

            // Sends the opposite of the cached state (on gives 0, off gives 1) and flips
            // isRelayState only when the server accepted, so a refused command leaves the cache as
            // it was.
            bool result = DMLGateway.CommandController(pNode.mac_address, Const.eCMDPowerController.SET_IO, pNode.iUnit_id, pNode.isRelayState ? 0 : 1, "");
            if (result)
                pNode.isRelayState = !pNode.isRelayState;
            return Result(result, pContext);
        }

        /// <summary>
        /// HUGEN 외부 장치 신호
        /// </summary>
        public static bool HugenControl(NodeUnit pNode, Context pContext)
        {
            // Uses the same SEND_IR command as IRControl, but with the unit's own number and
            // board_name as the extra text.
            return Result(DMLGateway.CommandController(pNode.mac_address, Const.eCMDPowerController.SEND_IR, pNode.ir_code, pNode.iUnit_id, pNode.board_name), pContext);
        }

        public static bool CommandControl(string pMacAddress, Const.eCMDPowerController pCommand, int pCmdNum, int pCmdValue, Context pContext)
        {
            return Result(DMLGateway.CommandController(pMacAddress, pCommand, pCmdNum, pCmdValue, ""), pContext);
        }
        #endregion

        #region "RS-485"
        public static bool CommandControl485(string pMacAddress, int pUnitAddress, string pCmd, string pValue, int pWaitTime, Context pContext, NodeUnit pNode)
        {
            return Result(DMLGateway.CommandController485(pMacAddress, pUnitAddress, pCmd, pValue, pWaitTime), pContext);
        }

        public static async Task<bool> CommandControl485Async(string pMacAddress, int pUnitAddress, string pCmd, string pValue, int pWaitTime, Context pContext)
        {
            // The synchronous gateway call runs on the thread pool, so an awaiting UI caller is
            // not blocked. When awaited from the UI thread, the toast in Result runs after the
            // await resumes there.
            bool result = await Task.Run(() => DMLGateway.CommandController485(pMacAddress, pUnitAddress, pCmd, pValue, pWaitTime));
            return Result(result, pContext);
        }
        #endregion

        #region "스케줄 즉시 실행"
        public static bool CommandScheduleRelay(NodeUnit pNode, Context pContext)
        {
            return Result(DMLGateway.CommandSchedule(pNode.mac_address, pNode.unit_id, pNode.unit_type), pContext);
        }

        public static bool CommandScheduleIR(NodeUnit pNode, Context pContext)
        {
            return Result(DMLGateway.CommandSchedule(pNode.mac_address, pNode.unit_id, pNode.unit_type), pContext);
        }

        public static bool CommandScheduleUnit485(NodeUnit pNode, Context pContext)
        {
            return Result(DMLGateway.CommandSchedule(pNode.mac_address, pNode.unit_id, pNode.unit_type), pContext);
        }

        public static bool CommandScheduleUnit485(NodeScheduleUnit485 pNode, Context pContext)
        {
            // Schedule rows send their ScheduleKey as the unit ID and the SCHEDULE_UNIT485 name as
            // the unit type.
            return Result(DMLGateway.CommandSchedule(pNode.macAddress, pNode.ScheduleKey, Const.eUnitType.SCHEDULE_UNIT485.ToString()), pContext);
        }
        #endregion

        private static bool Result(bool pResult, Context pContext)
        {
            try
            {
                // A failure while showing the toast is logged and swallowed, so the caller still
                // gets the command result.
                if (!pResult && pContext != null)
                    FuncLog.ToastShort(pContext, "명령을 전달하지 못했습니다.");
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
            return pResult;
        }
    }
}
