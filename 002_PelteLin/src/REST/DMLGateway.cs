/*
 * Wraps the Gateway server calls as static methods, each posting an anonymous object of snake_case
 * fields through FuncHttpUtilManager.Post or PostAsync. List queries turn a null reply into an
 * empty list. The QR calls turn it into an empty NodeResult or a failed Result. GetInformation,
 * GetViewListCurrent and the bool methods return the reply as it comes. DeleteControllerList and
 * SetGatewayList reduce gateways to their MAC addresses before sending.
 */
using PelteLin.Common;
using PelteLin.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PelteLin.REST
{
    /// <summary>
    /// 게이트웨이(컨트롤러) 조회, 등록, 삭제와 게이트웨이에 보내는 명령.
    /// </summary>
    public class DMLGateway
    {
        /// <summary>
        /// First argument of every call here. The second argument, the action name, equals the name
        /// of the calling method.
        /// </summary>
        private const string AREA = "Gateway";

        #region "조회"
        public static List<NodeGateway> GetList(string pStoreID = "", string pMacAddress = "")
        {
            // Both filters default to empty strings. A null reply becomes an empty list, so the
            // caller sees "no gateways" and "failed call" the same way.
            return FuncHttpUtilManager.Post<List<NodeGateway>>(AREA, "GetList", new { store_id = pStoreID, mac_address = pMacAddress }) ?? new List<NodeGateway>();
        }

        public static async Task<List<NodeGateway>> GetListAsync(string pStoreID = "", string pMacAddress = "")
        {
            // await binds tighter than ??, so the awaited reply, not the task, is checked for
            // null.
            return await FuncHttpUtilManager.PostAsync<List<NodeGateway>>(AREA, "GetListAsync", new { store_id = pStoreID, mac_address = pMacAddress }) ?? new List<NodeGateway>();
        }

        public static NodeGateway GetInformation(string pMacAddress)
        {
            // No fallback here: a null reply reaches the caller.
            return FuncHttpUtilManager.Post<NodeGateway>(AREA, "GetInformation", new { mac_address = pMacAddress });
        }

        /// <summary>
        /// 게이트웨이의 현재 유닛 값 (null: 실패)
        /// </summary>
        public static List<NodeUnit> GetViewListCurrent(string pMacAddress, string p2 = "", string p3 = "", string p4 = "", string p5 = "")
        {
            return FuncHttpUtilManager.Post<List<NodeUnit>>(AREA, "GetViewListCurrent", new { mac_address = pMacAddress });
        }

        public static async Task<List<NodeGateway>> GetSearchControllerAsync(string pMacAddress)
        {
            return await FuncHttpUtilManager.PostAsync<List<NodeGateway>>(AREA, "GetSearchControllerAsync", new { mac_address = pMacAddress }) ?? new List<NodeGateway>();
        }

        public static async Task<NodeResult> GetQRCodeInformation(string pRegCode)
        {
            // The fallback NodeResult has a null dataTable, so callers must check dataTable even
            // though the result itself is never null.
            return await FuncHttpUtilManager.PostAsync<NodeResult>(AREA, "GetQRCodeInformation", new { reg_code = pRegCode }) ?? new NodeResult();
        }
        #endregion

        #region "등록, 수정, 삭제"
        public static bool AddController(string pMacAddress, string pControllerAddr, string pControllerName, string pStoreID,
            string pSSID, string pPassword, int pFirmwareType, Const.eNetworkType pNetworkType)
        {
            // All eight arguments go in one body. The network type is passed as the enum value,
            // not turned into a string here as the command is in CommandController.
            return FuncHttpUtilManager.Post<bool>(AREA, "AddController", new
            {
                mac_address = pMacAddress, controller_addr = pControllerAddr, controller_name = pControllerName, store_id = pStoreID,
                ssid = pSSID, password = pPassword, firmware_type = pFirmwareType, network_type = pNetworkType
            });
        }

        public static async Task<Const.Result> AddControllerQRCodeAsync(string pRegCode, string pGroupName, string pGroupName2, string pStoreID)
        {
            // A null reply becomes a failed Result with a fixed connection-error message, so
            // callers can show message without a null check.
            return await FuncHttpUtilManager.PostAsync<Const.Result>(AREA, "AddControllerQRCodeAsync",
                new { reg_code = pRegCode, group_name = pGroupName, group_name2 = pGroupName2, store_id = pStoreID })
                ?? new Const.Result() { result = false, message = "서버에 연결할 수 없습니다." };
        }

        public static bool QRCodeAdd(string pSerial, string pMacAddress, string pControllerName, string pGroupName, string pSrcMacAddress,
            string pGroupID, string pRegDate, string pKind)
        {
            return FuncHttpUtilManager.Post<bool>(AREA, "QRCodeAdd", new
            {
                serial = pSerial, mac_address = pMacAddress, controller_name = pControllerName, group_name = pGroupName,
                src_mac_address = pSrcMacAddress, group_id = pGroupID, reg_date = pRegDate, kind = pKind
            });
        }

        public static bool DeleteControllerList(List<NodeGateway> pList)
        {
            // Sends only gateways whose isDelete is true, each reduced to its MAC address. With
            // three gateways and only the second marked, the list holds one entry. With none
            // marked, an empty list is still posted.
            return FuncHttpUtilManager.Post<bool>(AREA, "DeleteControllerList", new { list = pList.Where(n => n.isDelete).Select(n => new { n.mac_address }) });
        }

        /// <summary>
        /// 목록 순서 저장
        /// </summary>
        public static bool SetGatewayList(List<NodeGateway> pList)
        {
            // Sends every gateway in list order as MAC addresses only. position is not included,
            // so the order of the sequence itself carries the new order.
            return FuncHttpUtilManager.Post<bool>(AREA, "SetGatewayList", new { list = pList.Select(n => new { n.mac_address }) });
        }

        public static bool Update_Firmware_State(string pMacAddress)
        {
            return FuncHttpUtilManager.Post<bool>(AREA, "Update_Firmware_State", new { mac_address = pMacAddress });
        }

        public static bool UpdatePowerOnCheckValue(string pMacAddress, int pValue)
        {
            return FuncHttpUtilManager.Post<bool>(AREA, "UpdatePowerOnCheckValue", new { mac_address = pMacAddress, value = pValue });
        }

        public static bool UpdateContollerTempHumiType(string pMacAddress, string pTempHumiType)
        {
            return FuncHttpUtilManager.Post<bool>(AREA, "UpdateContollerTempHumiType", new { mac_address = pMacAddress, temp_humi_type = pTempHumiType });
        }
        #endregion

        #region "명령"
        /// <summary>
        /// 게이트웨이 명령 (서버가 받으면 true)
        /// </summary>
        public static bool CommandController(string pMacAddress, Const.eCMDPowerController pCommand, int pCmdNum, int pCmdValue, string pEtc = "")
        {
            // The command is sent as the enum member's name via ToString, so renaming a
            // Const.eCMDPowerController member changes what is sent.
            return FuncHttpUtilManager.Post<bool>(AREA, "CommandController",
                new { mac_address = pMacAddress, command = pCommand.ToString(), cmd_num = pCmdNum, cmd_value = pCmdValue, etc = pEtc });
        }

        public static bool CommandControllerCustom(string pMacAddress, string pCommand)
        {
            // Unlike CommandController, sends the command text exactly as given, with no number or
            // value.
            return FuncHttpUtilManager.Post<bool>(AREA, "CommandControllerCustom", new { mac_address = pMacAddress, command = pCommand });
        }

        /// <summary>
        /// RS-485 기기 명령
        /// </summary>
        public static bool CommandController485(string pMacAddress, int pUnitAddress, string pCmd, string pValue, int pWaitTime)
        {
            // Sends the value as text and the wait time as an int, together with the RS-485 unit
            // address.
            return FuncHttpUtilManager.Post<bool>(AREA, "CommandController485",
                new { mac_address = pMacAddress, unit_address = pUnitAddress, cmd = pCmd, value = pValue, wait_time = pWaitTime });
        }

        /// <summary>
        /// 스케줄 즉시 실행
        /// </summary>
        public static bool CommandSchedule(string pMacAddress, string pScheduleKey, string pUnitType)
        {
            // Identifies the schedule by MAC address and key, with the unit type given as a
            // string.
            return FuncHttpUtilManager.Post<bool>(AREA, "CommandSchedule",
                new { mac_address = pMacAddress, schedule_key = pScheduleKey, unit_type = pUnitType });
        }
        #endregion
    }
}
