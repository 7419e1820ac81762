/*
 * Describes one gateway. Firmware type and version are stored as strings, and the JsonIgnore
 * properties only convert them, so JSON carries just the two strings. isDelete is local selection
 * state that DMLGateway.DeleteControllerList reads.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PelteLin.Common;

namespace PelteLin.Models
{
    /// <summary>
    /// 게이트웨이(컨트롤러)
    /// </summary>
    public class NodeGateway : Java.Lang.Object
    {
        public string mac_address { get; set; } = "";
        public string controllerName { get; set; } = "";
        public string deviceModel { get; set; } = "";
        public string addr { get; set; } = "";
        public string firm_ver { get; set; } = "";
        public string firm_ver_type { get; set; } = "";
        public Const.eFirmUpdateFlag eUpdate_flag { get; set; }
        public int update_percent { get; set; }
        public int networkType { get; set; }
        public string tempHumiType { get; set; } = "";
        public bool isConnectionState { get; set; }
        public int position { get; set; }

        /// <summary>
        /// 삭제 모드에서 선택 (Gateway.List)
        /// </summary>
        [JsonIgnore]
        public bool isDelete { get; set; }

        [JsonIgnore]
        public Const.eFirmwareType eFirmwareVersionType
        {
            // An empty or unmatched firm_ver_type yields NONE. The setter writes the member name
            // back, so the enum and the string stay in step.
            get { return Enum.TryParse(firm_ver_type, out Const.eFirmwareType e) ? e : Const.eFirmwareType.NONE; }
            set { firm_ver_type = value.ToString(); }
        }

        [JsonIgnore]
        public double firm_verF
        {
            get { return firm_ver.ToDouble(); }
            // Invariant culture keeps a dot as the decimal separator, so 8.71 is stored as "8.71"
            // even where the device locale uses a comma.
            set { firm_ver = value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public override string ToString()
        {
            // controllerName "Hall" with mac_address "X1" gives "Hall (X1)"; with no MAC address
            // the result is just "Hall".
            return string.IsNullOrEmpty(mac_address) ? controllerName : string.Format("{0} ({1})", controllerName, mac_address);
        }
    }
}
