/*
 * Pairs a numeric firmware value with the name that ToString returns as its display text.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PelteLin.Common;

namespace PelteLin.Models
{
    /// <summary>
    /// 펌웨어 버전 (spinner 항목)
    /// </summary>
    public class NodeFirmwareVersion : Java.Lang.Object
    {
        public int FirmwareData { get; set; }
        public string FirmwareName { get; set; } = "";

        public override string ToString()
        {
            return FirmwareName;
        }
    }
}
