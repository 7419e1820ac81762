/*
 * A group with its ID, display name and list position. ToString returns the name for display.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PelteLin.Common;

namespace PelteLin.Models
{
    /// <summary>
    /// 그룹
    /// </summary>
    public class NodeGroup : Java.Lang.Object
    {
        public string groupID { get; set; } = "";
        public string groupName { get; set; } = "";
        public int position { get; set; }

        public override string ToString()
        {
            return groupName;
        }
    }
}
