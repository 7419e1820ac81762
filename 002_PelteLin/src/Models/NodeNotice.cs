/*
 * One notice entry: a timestamp string, title, link and two flags for read and alarm state.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PelteLin.Common;

namespace PelteLin.Models
{
    /// <summary>
    /// 공지
    /// </summary>
    public class NodeNotice
    {
        public string noticeDTTM { get; set; } = "";
        public string title { get; set; } = "";
        public string url { get; set; } = "";
        public bool readYN { get; set; }
        public bool alarmYN { get; set; }
    }
}
