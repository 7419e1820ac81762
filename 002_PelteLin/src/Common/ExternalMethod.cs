/*
 * Extension helpers that turn strings into numbers without throwing, map strings or integers to
 * enum members, and reorder list items in place. The number helpers trim and parse with the
 * invariant culture, and Move builds on Swap so the other items keep their order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace PelteLin.Common
{
    /// <summary>
    /// 문자열 변환, Enum 변환, 목록 항목 교환 확장 메서드
    /// </summary>
    public static class ExternalMethod
    {
        #region "숫자 변환"
        /// <summary>
        /// 정수로 바꾼다. 숫자가 아니거나 비어 있으면 0
        /// </summary>
        public static int ToInt(this string pValue)
        {
            // Tries a whole number first, then a real number truncated toward zero: "42" gives 42,
            // " 3.9 " gives 3, "-2.5" gives -2, "1e3" gives 1000, and "3,5", null or "" give 0.
            int result;
            if (int.TryParse((pValue ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            double d;
            if (double.TryParse((pValue ?? "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                return (int)d;
            }
            return 0;
        }

        /// <summary>
        /// 실수로 바꾼다. 숫자가 아니거나 비어 있으면 0
        /// </summary>
        public static double ToDouble(this string pValue)
        {
            // The invariant culture makes "." the decimal point on every device locale, so "3,5"
            // fails and gives 0.
            double result;
            if (double.TryParse((pValue ?? "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return 0;
        }
        #endregion

        #region "Enum 변환"
        public static T ParseEnum<T>(this string pValue) where T : struct
        {
            // Enum.Parse is case-sensitive here and throws on null or an unknown name instead of
            // returning a default.
            return (T)Enum.Parse(typeof(T), pValue);
        }

        public static T ParseEnum<T>(int pValue) where T : struct
        {
            // Enum.ToObject accepts any integer, so a number with no matching member still yields
            // a value of T.
            return (T)Enum.ToObject(typeof(T), pValue);
        }
        #endregion

        #region "목록"
        public static void Swap<T>(this IList<T> pList, int pIndexA, int pIndexB)
        {
            T tmp = pList[pIndexA];
            pList[pIndexA] = pList[pIndexB];
            pList[pIndexB] = tmp;
        }

        /// <summary>
        /// 끌어서 옮기기: 한 칸씩 바꿔 나머지 항목의 순서를 지킨다.
        /// </summary>
        public static void Move<T>(this IList<T> pList, int pFrom, int pTo)
        {
            // At most one loop runs: Move(0,2) on [a,b,c,d] gives [b,c,a,d], Move(3,1) gives
            // [a,d,b,c], and equal indexes change nothing.
            for (int i = pFrom; i < pTo; i++)
                Swap(pList, i, i + 1);
            for (int i = pFrom; i > pTo; i--)
                Swap(pList, i, i - 1);
        }
        #endregion
    }
}
