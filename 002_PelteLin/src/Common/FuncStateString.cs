/*
 * Turns stored schedule and sensor values into Korean display text for the screens: weekday masks,
 * rule times, rule conditions and actions, and wind directions. Each public method stands alone
 * and works from its arguments and the fixed name tables. The weekday and rule methods catch any
 * exception, log it and return an empty string, so a bad row still draws.
 */
using System;
using System.Collections.Generic;
using PelteLin.Models;

namespace PelteLin.Common
{
    /// <summary>
    /// 상태/설정 값을 보여 줄 글로 바꾼다.
    /// </summary>
    public static class FuncStateString
    {
        /// <summary>
        /// Index 0 is Sunday, matching the first character of the weekday mask.
        /// </summary>
        private static readonly string[] mDayOfWeek = { "일", "월", "화", "수", "목", "금", "토" };
        /// <summary>
        /// Runs clockwise from north in equal steps; the array index is the direction number.
        /// </summary>
        private static readonly string[] mDirection16 = { "북", "북북동", "북동", "동북동", "동", "동남동", "남동", "남남동", "남", "남남서", "남서", "서남서", "서", "서북서", "북서", "북북서" };
        private static readonly string[] mDirection8 = { "북", "북동", "동", "남동", "남", "남서", "서", "북서" };

        #region "요일 / 시간"
        /// <summary>
        /// "0111110" (일요일부터) → "월,화,수,목,금", 모두 1 이면 "매일"
        /// </summary>
        public static string DayOfWeekStringFromBinary(string pBinary)
        {
            try
            {
                // Only the exact seven-ones string is shown as every day.
                if (pBinary == "1111111")
                {
                    return "매일";
                }
                List<string> days = new List<string>();
                // Stops at the shorter of the mask and the table, so a null or short mask reads
                // only the characters it has. For example, "0111110" gives "월,화,수,목,금".
                for (int i = 0; i < mDayOfWeek.Length && pBinary != null && i < pBinary.Length; i++)
                {
                    if (pBinary[i] == '1')
                    {
                        days.Add(mDayOfWeek[i]);
                    }
                }
                return string.Join(",", days);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// 규칙의 시간: "HH:mm ~ HH:mm, N분 주기" (cycleMinute 10000 은 지정 시간 "HH:mm")
        /// </summary>
        public static string StartEndTimeCycle(NodeModeSetting pNode)
        {
            try
            {
                // The value 10000 marks a fixed time, so only the start time is shown.
                if (pNode.cycleMinute == 10000)
                {
                    return string.Format("{0} 지정 시간", TimeText(pNode.startTime));
                }
                // For example, start 600, end 1800 and a 30-minute cycle give "06:00 ~ 18:00, 30분
                // 주기". A null node throws here and the method returns "".
                return string.Format("{0} ~ {1}, {2}분 주기", TimeText(pNode.startTime), TimeText(pNode.endTime), pNode.cycleMinute);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
                return string.Empty;
            }
        }

        private static string TimeText(string pTime)
        {
            // The time is read as an integer in HHmm form: 930 splits into 9 and 30 and shows as
            // "09:30".
            int t = pTime.ToInt();
            return string.Format("{0:00}:{1:00}", t / 100, t % 100);
        }
        #endregion

        #region "자동 규칙"
        /// <summary>
        /// 조건 글: "유닛 값 이상/이하/상태"
        /// </summary>
        public static string EventUnitCondition(NodeModeSetting pNode, NodeUnit pUnit)
        {
            try
            {
                if (pNode == null || pNode.eConditionType == Const.eScheduleConditionType.None || pUnit == null)
                {
                    return "조건 없음";
                }
                string sign;
                // Sign 1 shows 이하, sign 2 shows 이상, and any other value shows 상태.
                switch ((int)pNode.inequaltySign)
                {
                    case 1:
                        sign = "이하";
                        break;
                    case 2:
                        sign = "이상";
                        break;
                    default:
                        sign = "상태";
                        break;
                }
                // 485 conditions (Unit485, and every type from v485Start onward in enum order)
                // show the register value; all other types show the plain order value. For
                // example, unit 온도 with orderValue 25 and sign 2 gives "온도 25 이상".
                int value = (pNode.eConditionType == Const.eScheduleConditionType.Unit485 || pNode.eConditionType >= Const.eScheduleConditionType.v485Start) ? pNode.orderRegValue : pNode.orderValue;
                return string.Format("{0} {1} {2}", pUnit.unit_name, value, sign);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// 동작 글: "유닛 동작"
        /// </summary>
        public static string EventUnitAction(NodeModeSetting pNode, NodeUnit pUnit)
        {
            try
            {
                if (pNode == null || pNode.eActionType == Const.eScheduleActionType.None || pUnit == null)
                {
                    return string.Empty;
                }
                // The action's own purpose text is used first. Only when it is missing does
                // actionValue decide: nonzero gives 켜기 and zero gives 끄기.
                string action = pNode.nodeUnitAction?.nodePurposeNew?.Description;
                if (string.IsNullOrEmpty(action))
                {
                    action = pNode.actionValue != 0 ? "켜기" : "끄기";
                }
                return string.Format("{0} {1}", pUnit.unit_name, action);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
                return string.Empty;
            }
        }
        #endregion

        #region "풍향"
        /// <summary>
        /// 16방위 (pWindDirection 0~15)
        /// </summary>
        public static string UnitWindDirection(string pUnitTypeKey, int pUnitValue, int pWindDirection)
        {
            return Direction(mDirection16, pWindDirection);
        }

        /// <summary>
        /// TX-R4-16: 값이 16방위 번호 (0~15)
        /// </summary>
        public static string UnitWindDirectionTX_R4_16(string pUnitTypeKey, int pUnitValue, int pWindDirection)
        {
            return Direction(mDirection16, pWindDirection);
        }

        /// <summary>
        /// PR-3000-FXJT-N01: 값이 8방위 번호 (0~7)
        /// </summary>
        public static string UnitWindDirectionPR_3000_FXJT_N01(string pUnitTypeKey, int pUnitValue, int pWindDirection)
        {
            return Direction(mDirection8, pWindDirection);
        }

        private static string Direction(string[] pNames, int pIndex)
        {
            int n = pNames.Length;
            // The double modulo wraps any integer into range, negatives included: 16 gives 북 and
            // -1 gives 북북서. With the 8-point table, 9 gives 북동.
            return pNames[((pIndex % n) + n) % n];
        }
        #endregion
    }
}
