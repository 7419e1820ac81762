/*
 * User area calls: list the users tied to the current phone, read one user's store permissions,
 * and log out. The phone-based calls send no body of their own.
 */
using PelteLin.Common;
using PelteLin.Models;
using System.Collections.Generic;

namespace PelteLin.REST
{
    /// <summary>
    /// 사용자와 권한.
    /// </summary>
    public class DMLUser
    {
        private const string AREA = "User";

        /// <summary>
        /// 이 휴대폰 번호의 사용자
        /// </summary>
        public static List<NodeUser> GetListUserFromPhone()
        {
            // A null body is posted; a null result becomes an empty list.
            return FuncHttpUtilManager.Post<List<NodeUser>>(AREA, "GetListUserFromPhone", null) ?? new List<NodeUser>();
        }

        public static NodeUserAuth GetListAuthStoreFromUserIDPhone(string pUserID)
        {
            // Returns null if the post does; callers must check before reading permissions.
            return FuncHttpUtilManager.Post<NodeUserAuth>(AREA, "GetListAuthStoreFromUserIDPhone", new { user_id = pUserID });
        }

        public static bool GetUserLogout()
        {
            // Posts with no body and returns the server's bool as is.
            return FuncHttpUtilManager.Post<bool>(AREA, "GetUserLogout", null);
        }
    }
}
