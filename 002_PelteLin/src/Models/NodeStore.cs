/*
 * Identifies a store by its ID string only.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PelteLin.Common;

namespace PelteLin.Models
{
    /// <summary>
    /// 매장
    /// </summary>
    public class NodeStore
    {
        public string store_id { get; set; } = "";
    }
}
