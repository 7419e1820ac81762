/*
 * Reads the server's code dictionary in the Info area, either for a whole code type or narrowed by
 * group and sub key. Both calls turn a null result into an empty list.
 */
using PelteLin.Common;
using PelteLin.Models;
using System.Collections.Generic;

namespace PelteLin.REST
{
    /// <summary>
    /// 코드 사전.
    /// </summary>
    public class DMLInfo
    {
        private const string AREA = "Info";

        public static List<NodeCode> CodeDictionary(string pCodeType, bool pAll)
        {
            // pAll is forwarded as the all field; how it filters is decided by the server.
            return FuncHttpUtilManager.Post<List<NodeCode>>(AREA, "CodeDictionary", new { code_type = pCodeType, all = pAll }) ?? new List<NodeCode>();
        }

        public static List<NodeCode> CodeDictionaryGroup(string pCodeType, string pGroupKey, string pSubKey, bool pAll)
        {
            return FuncHttpUtilManager.Post<List<NodeCode>>(AREA, "CodeDictionaryGroup",
                new { code_type = pCodeType, group_key = pGroupKey, sub_key = pSubKey, all = pAll }) ?? new List<NodeCode>();
        }
    }
}
