/*
 * Reads, adds, updates and deletes RS-485 units in the Unit485 area. Lookups go by MAC address,
 * plus unit id for a single unit. Add and Update each send the unit's full field set in one
 * request. Delete takes a NodeUnit and sends only the identifying fields copied from it. List
 * reads return an empty list instead of null; the single lookup returns null if the post does.
 */
using PelteLin.Common;
using PelteLin.Models;
using System.Collections.Generic;

namespace PelteLin.REST
{
    /// <summary>
    /// RS-485 유닛 조회, 등록, 수정, 삭제.
    /// </summary>
    public class DMLUnit485
    {
        private const string AREA = "Unit485";

        public static NodeUnit485 GetInformationUnitID(string pMacAddress, string pUnitID)
        {
            // Both the MAC address and the unit id are needed to pick one unit; the result may be
            // null.
            return FuncHttpUtilManager.Post<NodeUnit485>(AREA, "GetInformationUnitID", new { mac_address = pMacAddress, unit_id = pUnitID });
        }

        public static List<NodeUnit485> GetList(string p1, string p2, string p3, string pMacAddress)
        {
            // Filters only by MAC address; a null result becomes an empty list.
            return FuncHttpUtilManager.Post<List<NodeUnit485>>(AREA, "GetList", new { mac_address = pMacAddress }) ?? new List<NodeUnit485>();
        }

        public static bool Add(string pMacAddress, string pUnitSeq, string pCodeValue, string pCodeValue2, string pCodeValue3,
            string pUnitName, string pUnitGroup, string pUnitType, string pRelayType, string pStateDescKey, string pRelayActionTime,
            string pTurnOnTime, string pUseConfirm, string pUseFadeIn, string pRelayAction, string pRefMacAddress, string pDataMin,
            string pDataMax, object pRefInfo, object pRefCalc, int pMaxRetryCount, int pIRCode)
        {
            // Timing values such as relay_action_time and turn_on_time are strings here, while
            // max_retry_count and ir_code are ints. The server receives each in that type.
            return FuncHttpUtilManager.Post<bool>(AREA, "Add", new
            {
                mac_address = pMacAddress, unit_seq = pUnitSeq, code_value = pCodeValue, code_value2 = pCodeValue2, code_value3 = pCodeValue3,
                unit_name = pUnitName, unit_group = pUnitGroup, unit_type = pUnitType, relay_type = pRelayType, state_desc_key = pStateDescKey,
                relay_action_time = pRelayActionTime, turn_on_time = pTurnOnTime, use_confirm = pUseConfirm, use_fade_in = pUseFadeIn,
                relay_action = pRelayAction, ref_mac_address = pRefMacAddress, data_min = pDataMin, data_max = pDataMax,
                ref_info = pRefInfo, ref_calc = pRefCalc, max_retry_count = pMaxRetryCount, ir_code = pIRCode
            });
        }

        public static bool Update(string pUnitID, string pMacAddress, string pAddr, string pCodeValue, string pCodeValue2, string pCodeValue3,
            string pUnitName, string pUnitGroup, string pUnitType, string pRelayType, string pStateDescKey, string pRelayActionTime,
            string pMotorSpeed, string pUseConfirm, string pUseFadeIn, string pMotorDirection, string pRefMacAddress, string pDataMin,
            string pDataMax, object pRefInfo, object pRefCalc, int pRefValueMultiple, int pIRCode)
        {
            // The request is keyed by unit_id, so the unit must already exist; every other field
            // is overwritten with the values given.
            return FuncHttpUtilManager.Post<bool>(AREA, "Update", new
            {
                unit_id = pUnitID, mac_address = pMacAddress, addr = pAddr, code_value = pCodeValue, code_value2 = pCodeValue2,
                code_value3 = pCodeValue3, unit_name = pUnitName, unit_group = pUnitGroup, unit_type = pUnitType, relay_type = pRelayType,
                state_desc_key = pStateDescKey, relay_action_time = pRelayActionTime, motor_speed = pMotorSpeed, use_confirm = pUseConfirm,
                use_fade_in = pUseFadeIn, relay_action = pMotorDirection, ref_mac_address = pRefMacAddress, data_min = pDataMin,
                data_max = pDataMax, ref_info = pRefInfo, ref_calc = pRefCalc, ref_value_multiple = pRefValueMultiple, ir_code = pIRCode
            });
        }

        public static bool Delete(NodeUnit pNode)
        {
            // The unit is nested under a unit field holding mac_address, unit_id and
            // req_start_address from the node. A null pNode throws before posting.
            return FuncHttpUtilManager.Post<bool>(AREA, "Delete",
                new { unit = new { pNode.mac_address, pNode.unit_id, pNode.req_start_address } });
        }
    }
}
