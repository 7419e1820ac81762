/*
 * Notice area calls: an async fetch of the notice list, with null turned into an empty list, and a
 * blocking call that marks one notice read.
 */
using PelteLin.Common;
using PelteLin.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PelteLin.REST
{
    /// <summary>
    /// 공지사항.
    /// </summary>
    public class DMLNotice
    {
        private const string AREA = "Notice";

        public static async Task<List<NodeNotice>> GetNoticeListAsync()
        {
            return await FuncHttpUtilManager.PostAsync<List<NodeNotice>>(AREA, "GetNoticeListAsync", null) ?? new List<NodeNotice>();
        }

        public static bool NoticeRead(string pNoticeDTTM)
        {
            // The notice is identified by its timestamp string, sent as noticeDTTM.
            return FuncHttpUtilManager.Post<bool>(AREA, "NoticeRead", new { noticeDTTM = pNoticeDTTM });
        }
    }
}
