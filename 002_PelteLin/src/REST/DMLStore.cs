/*
 * Async fetch of a store's current unit values, filtered by group id and MAC address, with null
 * turned into an empty list.
 */
using PelteLin.Common;
using PelteLin.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PelteLin.REST
{
    /// <summary>
    /// 매장(농장)의 유닛 현재 값.
    /// </summary>
    public class DMLStore
    {
        private const string AREA = "Store";

        public static async Task<List<NodeUnit>> GetListUnitAsync(string pGroupID, string pMacAddress, string p3, string p4, int p5, int p6 = 0)
        {
            // Only group_id and mac_address go into the request.
            return await FuncHttpUtilManager.PostAsync<List<NodeUnit>>(AREA, "GetListUnitAsync", new { group_id = pGroupID, mac_address = pMacAddress }) ?? new List<NodeUnit>();
        }
    }
}
