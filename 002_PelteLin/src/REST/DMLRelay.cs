/*
 * Reads and writes gateway relays in the Relay area. GetList filters by MAC address and an
 * optional use flag and returns an empty list instead of null. Update sends the full set of relay
 * settings in one request, so every field has to be supplied, not just the ones being changed.
 */
using PelteLin.Common;
using PelteLin.Models;
using System.Collections.Generic;

namespace PelteLin.REST
{
    /// <summary>
    /// 게이트웨이 릴레이(IO) 조회와 설정.
    /// </summary>
    public class DMLRelay
    {
        private const string AREA = "Relay";

        /// <summary>
        /// pUseFlag: "N" 이면 아직 쓰지 않는 릴레이만
        /// </summary>
        public static List<NodeGatewayRelay> GetList(string p1, string p2, string pMacAddress, string pUseFlag = "")
        {
            // The default empty use flag is sent as is. Per the summary, "N" asks only for relays
            // not yet in use.
            return FuncHttpUtilManager.Post<List<NodeGatewayRelay>>(AREA, "GetList", new { mac_address = pMacAddress, use_flag = pUseFlag }) ?? new List<NodeGatewayRelay>();
        }

        public static bool Update(string pMacAddress, string pRelaySeq, string pAddr, string pUnitName, string pRelayType, int pRelayActionTime,
            int pFunction, string pStateDescKey, string pMacAddress2, string pUseFlag, string pUseConfirm, string pUseFadeIn, string pUnitGroup,
            string pUnitType, string pRelayAction, string pRefMacAddress, object pRefInfo, object pRefCalc, int pRefValueMultiple)
        {
            // ref_info and ref_calc are passed as plain objects and go out in whatever shape the
            // caller built. The other values go out as given.
            return FuncHttpUtilManager.Post<bool>(AREA, "Update", new
            {
                mac_address = pMacAddress, relay_seq = pRelaySeq, addr = pAddr, unit_name = pUnitName, relay_type = pRelayType,
                relay_action_time = pRelayActionTime, function = pFunction, state_desc_key = pStateDescKey, use_flag = pUseFlag,
                use_confirm = pUseConfirm, use_fade_in = pUseFadeIn, unit_group = pUnitGroup, unit_type = pUnitType, relay_action = pRelayAction,
                ref_mac_address = pRefMacAddress, ref_info = pRefInfo, ref_calc = pRefCalc, ref_value_multiple = pRefValueMultiple
            });
        }
    }
}
