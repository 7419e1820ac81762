/*
 * Wraps the Group server calls. List queries are awaited through PostAsync and fall back to empty
 * lists on a null reply. The unit delete and reorder calls send units reduced by Keys to three
 * identifying fields.
 */
using PelteLin.Common;
using PelteLin.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PelteLin.REST
{
    /// <summary>
    /// 그룹(대시보드)과 그룹의 유닛, CCTV.
    /// </summary>
    public class DMLGroup
    {
        private const string AREA = "Group";

        public static async Task<List<NodeGroup>> GetListAsync(string pUserID)
        {
            return await FuncHttpUtilManager.PostAsync<List<NodeGroup>>(AREA, "GetListAsync", new { user_id = pUserID }) ?? new List<NodeGroup>();
        }

        public static async Task<List<NodeCCTV>> GetListCCTVAsync(string pGroupID)
        {
            return await FuncHttpUtilManager.PostAsync<List<NodeCCTV>>(AREA, "GetListCCTVAsync", new { group_id = pGroupID }) ?? new List<NodeCCTV>();
        }

        /// <summary>
        /// 사용자의 유닛 (그룹, 게이트웨이로 거름)
        /// </summary>
        public static async Task<List<NodeUnit>> GetViewListUnitAsync(string pGroupID = "", string pMacAddress = "", string p3 = "", string p4 = "", int p5 = 3, int p6 = 0)
        {
            return await FuncHttpUtilManager.PostAsync<List<NodeUnit>>(AREA, "GetViewListUnitAsync", new { group_id = pGroupID, mac_address = pMacAddress }) ?? new List<NodeUnit>();
        }

        public static async Task<List<NodeUnit>> GetViewListUnit2Async(string pGroupID, string pMacAddress, string p3, string p4, bool p5)
        {
            return await FuncHttpUtilManager.PostAsync<List<NodeUnit>>(AREA, "GetViewListUnit2Async", new { group_id = pGroupID, mac_address = pMacAddress }) ?? new List<NodeUnit>();
        }

        /// <summary>
        /// 그룹에서 삭제 표시한 유닛 제거
        /// </summary>
        public static async Task<bool> DelGroupUnitList(List<NodeUnit> pList)
        {
            // Sends only units whose card state is DELETE. With five cards and two marked, two key
            // triples are sent; with none marked, an empty list is still posted.
            return await FuncHttpUtilManager.PostAsync<bool>(AREA, "DelGroupUnitList", new { list = Keys(pList.FindAll(n => n.eCardViewState == Const.eCardViewState.DELETE)) });
        }

        /// <summary>
        /// 그룹의 유닛 순서 저장
        /// </summary>
        public static bool SetGroupUnitList(List<NodeUnit> pList)
        {
            // Sends every unit in list order, so the order of the sequence carries the new order.
            return FuncHttpUtilManager.Post<bool>(AREA, "SetGroupUnitList", new { list = Keys(pList) });
        }

        private static IEnumerable<object> Keys(List<NodeUnit> pList)
        {
            // A unit is identified by MAC address, unit ID and start address together; the delete
            // and reorder calls both use this same triple.
            return pList.Select(n => new { n.mac_address, n.unit_id, n.req_start_address });
        }
    }
}
