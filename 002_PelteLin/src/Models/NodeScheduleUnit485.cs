/*
 * One RS-485 schedule of a gateway, keyed by ScheduleKey and macAddress. It carries a comment,
 * day-of-week and action-time strings, a manager flag and a list position.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PelteLin.Common;

namespace PelteLin.Models
{
    /// <summary>
    /// RS-485 예약
    /// </summary>
    public class NodeScheduleUnit485 : Java.Lang.Object
    {
        public string ScheduleKey { get; set; } = "";
        public string macAddress { get; set; } = "";
        public string Comment { get; set; } = "";
        public string DayOfWeek { get; set; } = "";
        public string ActionTime { get; set; } = "";
        public bool useManager { get; set; }
        public int position { get; set; }
    }
}
