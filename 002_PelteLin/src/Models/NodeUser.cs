/*
 * A user ID and name with a list position.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PelteLin.Common;

namespace PelteLin.Models
{
    /// <summary>
    /// 사용자
    /// </summary>
    public class NodeUser : Java.Lang.Object
    {
        public string userID { get; set; } = "";
        public string userName { get; set; } = "";
        public int position { get; set; }

        public override string ToString()
        {
            // userName "Admin" with userID "a1" shows "Admin (a1)"; with no name, only the ID is
            // shown.
            return string.IsNullOrEmpty(userName) ? userID : string.Format("{0} ({1})", userName, userID);
        }
    }
}
