/*
 * Spinner item for one condition or action candidate of an automatic rule. It holds a unit's
 * address, name, type, register details and the list of states to choose from. The constructor
 * fills it from a unit, and the StateList helpers then set the choices a screen shows for that
 * unit. As a Java object it can sit in Android adapters, and ToString gives its label.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PelteLin.Common;

namespace PelteLin.Models
{
    /// <summary>
    /// 자동 규칙의 조건/동작 후보 하나 (spinner 항목): 유닛과 그 상태 목록
    /// </summary>
    public class NodeAutoModeUnit : Java.Lang.Object
    {
        /// <summary>
        /// String members start out empty, so they are not null until set.
        /// </summary>
        public string macAddress { get; set; } = "";
        public string unitName { get; set; } = "";
        public string unitType { get; set; } = "";
        public Const.eScheduleConditionType eConditionType { get; set; }
        public Const.eScheduleActionType eActionType { get; set; }
        public int unitNum { get; set; }
        public int actionNum { get; set; }
        public int actionValue { get; set; }
        public int function { get; set; }
        public int actionRegAddr2 { get; set; }
        public int actionRegAddr2Byte { get; set; }
        public int actionRegValue2Byte { get; set; }
        public int RegLength { get; set; }
        public int io_toggle_time { get; set; }
        public int unit_collection_value { get; set; }
        public string stateOnDesc { get; set; } = "";
        public string stateOffDesc { get; set; } = "";
        public string eventKey { get; set; } = "";
        public string eventGroupID { get; set; } = "";
        public string actionKey { get; set; } = "";
        public NodeCode nodePurpose { get; set; } = new NodeCode();
        public NodeCode nodePurposeNew { get; set; } = new NodeCode();
        public NodeUnit nodeUnit { get; set; }
        public List<NodeCode> lstState { get; set; } = new List<NodeCode>();

        /// <summary>
        /// Derived from unitType and left out of JSON. Text that is not an eUnitType name gives
        /// NONE.
        /// </summary>
        [JsonIgnore]
        public Const.eUnitType eUnitType
        {
            get { return Enum.TryParse(unitType, out Const.eUnitType e) ? e : Const.eUnitType.NONE; }
            set { unitType = value.ToString(); }
        }

        public NodeAutoModeUnit()
        {
        }

        public NodeAutoModeUnit(string pMacAddress, string pUnitName, string pUnitType, Const.eScheduleConditionType pConditionType, Const.eScheduleActionType pActionType,
            int pUnitNum, int pFunction, int pRegStartAddress, int pRegLength, NodeCode pNodePurpose, int pIoToggleTime, int pUnitCorrectionValue, NodeUnit pNodeUnit)
        {
            macAddress = pMacAddress;
            unitName = pUnitName;
            unitType = pUnitType;
            eConditionType = pConditionType;
            eActionType = pActionType;
            unitNum = pUnitNum;
            // The action number starts equal to the unit number.
            actionNum = pUnitNum;
            function = pFunction;
            actionRegAddr2 = pRegStartAddress;
            // Both register address members take the same start address.
            actionRegAddr2Byte = pRegStartAddress;
            RegLength = pRegLength;
            // A null purpose becomes an empty code, so nodePurpose starts out non-null.
            nodePurpose = pNodePurpose ?? new NodeCode();
            io_toggle_time = pIoToggleTime;
            unit_collection_value = pUnitCorrectionValue;
            nodeUnit = pNodeUnit;
            // The state texts come from the unit, or are empty when there is no unit.
            stateOnDesc = pNodeUnit?.stateOnDesc ?? "";
            stateOffDesc = pNodeUnit?.stateOffDesc ?? "";
        }

        #region "상태 목록"
        /// <summary>
        /// 상태 목록을 pDescriptions 로 바꾼다 (Key, codeValue 는 "0", "1", ...)
        /// </summary>
        public void StateList(params string[] pDescriptions)
        {
            // Replaces the whole list: StateList("끄기", "켜기") gives keys and values "0" and "1".
            StateListClear();
            for (int i = 0; i < pDescriptions.Length; i++)
            {
                StateListAdd(i.ToString(), i.ToString(), pDescriptions[i]);
            }
        }

        public void StateListAdd(string pKey, string pValue, string pDescription, bool pIsDefault = false)
        {
            // Appends at the end, after any earlier states.
            lstState.Add(new NodeCode { Key = pKey, codeValue = pValue, Description = pDescription });
        }

        public void StateListAdd(string pKey, string pValue, string pValue2, string pDescription, bool pIsDefault = false)
        {
            lstState.Add(new NodeCode { Key = pKey, codeValue = pValue, codeValue2 = pValue2, Description = pDescription });
        }

        public void StateListInsert(string pKey, string pValue, string pDescription)
        {
            // Puts the entry at index 0 so it comes first in the list.
            lstState.Insert(0, new NodeCode { Key = pKey, codeValue = pValue, Description = pDescription });
        }

        public void StateListClear()
        {
            lstState.Clear();
        }
        #endregion

        public override string ToString()
        {
            // The spinner shows the unit name.
            return unitName;
        }
    }
}
