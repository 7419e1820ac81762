/*
 * RS-485 group schedule calls in the Schedule area: read a store's schedules, save the use flags
 * and order of a list in one request, and delete one schedule by key.
 */
using PelteLin.Common;
using PelteLin.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PelteLin.REST
{
    /// <summary>
    /// RS-485 그룹 스케줄.
    /// </summary>
    public class DMLSchedule
    {
        private const string AREA = "Schedule";

        /// <summary>
        /// null: 실패
        /// </summary>
        public static List<NodeScheduleUnit485> GetUnit485Schedule(string pStoreID, string p2, string p3, string p4)
        {
            // Unlike the list calls elsewhere, this one has no empty-list fallback, so a null
            // result reaches the caller unchanged.
            return FuncHttpUtilManager.Post<List<NodeScheduleUnit485>>(AREA, "GetUnit485Schedule", new { store_id = pStoreID });
        }

        /// <summary>
        /// 사용 여부와 순서 저장
        /// </summary>
        public static async Task<bool> Unit485UpdateFlagListAsync(List<NodeScheduleUnit485> pList)
        {
            // Only ScheduleKey, macAddress and useManager of each item are sent, keeping their C#
            // member names. A null pList throws from Select before any request is made.
            return await FuncHttpUtilManager.PostAsync<bool>(AREA, "Unit485UpdateFlagListAsync",
                new { list = pList.Select(n => new { n.ScheduleKey, n.macAddress, n.useManager }) });
        }

        public static bool DeleteUnit485(string pScheduleKey)
        {
            return FuncHttpUtilManager.Post<bool>(AREA, "DeleteUnit485", new { schedule_key = pScheduleKey });
        }
    }
}
