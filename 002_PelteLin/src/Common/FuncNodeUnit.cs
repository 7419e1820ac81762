using System;
using System.Collections.Generic;
using System.Linq;
using PelteLin.Models;

namespace PelteLin.Common
{
    /// <summary>
    /// 참조 유닛(ref_mac_address)과 참조 값 변환
    /// </summary>
    public static class FuncNodeUnit
    {
        /// <summary>
        /// 참조로 고를 수 있는 유닛: 맨 앞 "없음", 그 뒤 유닛들
        /// </summary>
        public static List<NodeUnit> GetRefMac(List<NodeUnit> pList)
        {
            List<NodeUnit> list = new List<NodeUnit>
            {
                new NodeUnit { unit_name = "없음", eUnitType = Const.eUnitType.NONE },
            };
            if (pList != null)
            {
                list.AddRange(pList);
            }
            return list;
        }

        /// <summary>
        /// 입력한 참조 값 × 10^(참조 유닛의 소수점 자리수)
        /// </summary>
        public static int GetRefValueaMultiple(NodeUnit pRefUnit, string pValue)
        {
            try
            {
                return (int)Math.Round(pValue.ToDouble() * Math.Pow(10, DecimalPoint(pRefUnit)));
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
                return 0;
            }
        }

        /// <summary>
        /// 저장된 참조 값 ÷ 10^(참조 유닛의 소수점 자리수)
        /// </summary>
        public static double GetRefValueDivide(int pRefValue, NodeUnit pRefUnit)
        {
            try
            {
                return pRefValue / Math.Pow(10, DecimalPoint(pRefUnit));
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
                return 0;
            }
        }

        private static int DecimalPoint(NodeUnit pRefUnit)
        {
            return pRefUnit == null ? 0 : Math.Max(0, pRefUnit.unit_correction_value);
        }
    }
}
