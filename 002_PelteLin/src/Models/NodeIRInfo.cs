/*
 * One stored infrared signal, identified by ir_code and carrying product, maker and remocon
 * strings. ToString shows only comments, so an entry without a comment displays as empty text.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PelteLin.Common;

namespace PelteLin.Models
{
    /// <summary>
    /// 적외선 신호
    /// </summary>
    public class NodeIRInfo : Java.Lang.Object
    {
        public int ir_code { get; set; }
        public string comments { get; set; } = "";
        public string ir_product { get; set; } = "";
        public string ir_maker { get; set; } = "";
        public string ir_remocon { get; set; } = "";

        public override string ToString()
        {
            return comments;
        }
    }
}
