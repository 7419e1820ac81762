/*
 * One relay port of a gateway, identified by MAC address and sequence number.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PelteLin.Common;

namespace PelteLin.Models
{
    /// <summary>
    /// 게이트웨이의 릴레이 포트
    /// </summary>
    public class NodeGatewayRelay : Java.Lang.Object
    {
        public string macAddress { get; set; } = "";
        public int relaySeq { get; set; }
        public int addr { get; set; }
        public int position { get; set; }
        public string unit_name { get; set; } = "";
        public string relayType { get; set; } = "";

        public override string ToString()
        {
            // Displays the sequence number alone, so relaySeq 3 shows as "3".
            return relaySeq.ToString();
        }
    }
}
