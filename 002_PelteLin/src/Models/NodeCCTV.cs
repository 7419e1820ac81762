/*
 * Holds one camera as the server returns it: its name, group, two address strings, login pair, a
 * type code and one command string per direction, zoom and stop action. Every string starts empty
 * and the type code starts as a new NodeCode. An adapter fills viewHolder2, and JSON skips it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PelteLin.Common;

namespace PelteLin.Models
{
    /// <summary>
    /// CCTV 카메라
    /// </summary>
    public class NodeCCTV : Java.Lang.Object
    {
        public string cctvCRTime { get; set; } = "";
        public string cctvName { get; set; } = "";
        public string groupID { get; set; } = "";
        public string cctvAddressMain { get; set; } = "";
        public string cctvAddressSub { get; set; } = "";
        public string cctvUserID { get; set; } = "";
        public string cctvUserPassword { get; set; } = "";
        public NodeCode cctvTypeNode { get; set; } = new NodeCode();
        public string commandUp { get; set; } = "";
        public string commandDown { get; set; } = "";
        public string commandLeft { get; set; } = "";
        public string commandRight { get; set; } = "";
        public string commandZoomIn { get; set; } = "";
        public string commandZoomOut { get; set; } = "";
        public string commandStop { get; set; } = "";
        public string commandRightStop { get; set; } = "";

        /// <summary>
        /// 이 카메라를 보여 주는 화면 칸 (어댑터가 넣는다)
        /// </summary>
        [JsonIgnore]
        public PelteLin.Adapters.ListCCTVAdaper2.DeviceViewHolder viewHolder2 { get; set; }

        public override string ToString()
        {
            // Returns the name alone, so an empty cctvName gives empty display text.
            return cctvName;
        }
    }
}
