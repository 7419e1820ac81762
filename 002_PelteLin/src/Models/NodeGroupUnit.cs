/*
 * Links a unit ID to a group ID, with a position that gives the unit's order inside that group.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PelteLin.Common;

namespace PelteLin.Models
{
    /// <summary>
    /// 그룹의 유닛 순서
    /// </summary>
    public class NodeGroupUnit
    {
        public string groupID { get; set; } = "";
        public string unit_id { get; set; } = "";
        public int position { get; set; }
    }
}
