/*
 * Carries one automatic rule through the DMLAutoMode calls, which post the whole object as their
 * node field. The regions group the rule's identity, its active time span, the triggering
 * condition, the action to run and the alarm flags. Unlike most models here it is a plain class,
 * and the nested nodeGateway and nodeUnitAction are public properties that go with it.
 */
using System;
using System.Collections.Generic;
using PelteLin.Common;

namespace PelteLin.Models
{
    /// <summary>
    /// 자동(이벤트/알림) 규칙 하나: 조건, 동작, 시간, 알림 대상
    /// </summary>
    public class NodeModeSetting
    {
        #region "규칙"
        public string macAddress { get; set; } = "";
        public string eventKey { get; set; } = "";
        public string eventGroupID { get; set; } = "";
        public string eventGroupSection { get; set; } = "";
        public string groupID { get; set; } = "";
        public string actionName { get; set; } = "";
        public string comment { get; set; } = "";
        public bool isUse { get; set; }
        public int position { get; set; }
        /// <summary>
        /// Has no initializer, so unlike most reference properties here it stays null until
        /// assigned.
        /// </summary>
        public NodeGateway nodeGateway { get; set; }
        #endregion

        #region "시간"
        public string startTime { get; set; } = "";
        public string endTime { get; set; } = "";
        public string dayOfWeekBin { get; set; } = "";
        public int cycleMinute { get; set; }
        #endregion

        #region "조건"
        public Const.eScheduleConditionType eConditionType { get; set; }
        public Const.eUnitDivision eConditionUnitDivision { get; set; }
        public int orderNum { get; set; }
        public int orderValue { get; set; }
        public int orderRegValue { get; set; }
        public int newOrderRegValue { get; set; }
        public int newOrderRegLength { get; set; }
        public int orderRegAddr2Byte { get; set; }
        public Const.eComparisonCondtion inequaltySign { get; set; }
        public int orderKeepSecond { get; set; }
        #endregion

        #region "동작"
        public Const.eScheduleActionType eActionType { get; set; }
        /// <summary>
        /// Starts as an empty NodeAutoModeUnit, so a newly built rule already has an action unit.
        /// </summary>
        public NodeAutoModeUnit nodeUnitAction { get; set; } = new NodeAutoModeUnit();
        public string actionKey { get; set; } = "";
        public int actionNum { get; set; }
        public int actionValue { get; set; }
        public int actionValue2 { get; set; }
        public int newActionRegLength { get; set; }
        public int actionRegAddr1 { get; set; }
        /// <summary> 유닛의 시작 주소: 2바이트 주소(actionRegAddr2Byte)도 같이 정한다 </summary>
        public int actionRegAddr2 { get { return mActionRegAddr2; } set { mActionRegAddr2 = value; actionRegAddr2Byte = value; } }
        private int mActionRegAddr2;
        public int actionRegValue1 { get; set; }
        public int actionRegValue2 { get; set; }
        /// <summary>
        /// The actionRegAddr2 setter also writes this property, so whichever of the two is assigned
        /// last wins. During deserialization that follows the JSON field order. To keep a different
        /// 2-byte address, set this after actionRegAddr2.
        /// </summary>
        public int actionRegAddr2Byte { get; set; }
        public int actionRegValue2Byte { get; set; }
        #endregion

        #region "알림"
        public bool isAlarm { get; set; }
        public bool isAlarmOnly { get; set; }
        public bool isSiren { get; set; }
        public bool isManager { get; set; }
        public bool isSetup { get; set; }
        public string alarmTarget { get; set; } = "";
        public string cctvID { get; set; } = "";
        #endregion
    }
}
