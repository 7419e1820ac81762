/*
 * One entry of a code dictionary, created with every string empty, ViewFlag false and position
 * zero. ToString chooses its display text.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PelteLin.Common;

namespace PelteLin.Models
{
    /// <summary>
    /// 코드 사전의 코드 하나 (spinner 항목)
    /// </summary>
    public class NodeCode : Java.Lang.Object
    {
        public string codeType { get; set; } = "";
        public string Key { get; set; } = "";
        public string codeValue { get; set; } = "";
        public string codeValue2 { get; set; } = "";
        public string codeValue3 { get; set; } = "";
        public string subKey { get; set; } = "";
        public string subKeyAction { get; set; } = "";
        public string groupKey { get; set; } = "";
        public string groupType { get; set; } = "";
        public string subGroup { get; set; } = "";
        public string Description { get; set; } = "";
        public bool ViewFlag { get; set; }
        public int position { get; set; }

        public override string ToString()
        {
            // Uses Description when it has text and codeValue otherwise: Description "" with
            // codeValue "B" shows "B", and a null Description falls back the same way.
            return !string.IsNullOrEmpty(Description) ? Description : codeValue;
        }
    }
}
