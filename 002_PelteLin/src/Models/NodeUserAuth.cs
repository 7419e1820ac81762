/*
 * Permission flags that one user has for one store: operation, manager, automatic alarm, siren and
 * setup. Each is a separate bool that defaults to false.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PelteLin.Common;

namespace PelteLin.Models
{
    /// <summary>
    /// 사용자의 매장 권한
    /// </summary>
    public class NodeUserAuth
    {
        public string store_id { get; set; } = "";
        public bool Operation { get; set; }
        public bool Manager { get; set; }
        public bool IsAutoAlarm { get; set; }
        public bool IsSiren { get; set; }
        public bool Setup { get; set; }
    }
}
