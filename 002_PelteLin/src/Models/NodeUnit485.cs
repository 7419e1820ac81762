/*
 * One unit on a gateway's RS-485 line, with its address, type key and current value.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PelteLin.Common;

namespace PelteLin.Models
{
    /// <summary>
    /// RS-485 주소의 유닛
    /// </summary>
    public class NodeUnit485 : Java.Lang.Object
    {
        public string macAddress { get; set; } = "";
        public string addr { get; set; } = "";
        public int unitAddress { get; set; }
        public string unitTypeKey { get; set; } = "";
        public int unitValue { get; set; }

        [JsonIgnore]
        public Const.eUnitType eUnitType
        {
            // An empty or unmatched unitTypeKey reads as NONE. Setting the enum stores its member
            // name in unitTypeKey.
            get { return Enum.TryParse(unitTypeKey, out Const.eUnitType e) ? e : Const.eUnitType.NONE; }
            set { unitTypeKey = value.ToString(); }
        }

        public override string ToString()
        {
            // Shows the numeric unit address, so 5 displays as "5".
            return unitAddress.ToString();
        }
    }
}
