/*
 * Infrared remote settings of a unit. Product, maker and remocon each come as a pair of plain and
 * _value strings, plus the integer ir_code.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PelteLin.Common;

namespace PelteLin.Models
{
    /// <summary>
    /// 유닛의 적외선 리모컨 정보
    /// </summary>
    public class NodeIR
    {
        public string ir_product { get; set; } = "";
        public string ir_product_value { get; set; } = "";
        public string ir_maker { get; set; } = "";
        public string ir_maker_value { get; set; } = "";
        public string ir_remocon { get; set; } = "";
        public string ir_remocon_value { get; set; } = "";
        public int ir_code { get; set; }
    }
}
