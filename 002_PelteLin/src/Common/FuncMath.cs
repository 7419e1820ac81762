/*
 * Lenient number conversions that give 0 instead of throwing, plus rounding that moves halves away
 * from zero.
 */
using System;
using System.Globalization;

namespace PelteLin.Common
{
    /// <summary>
    /// 숫자 변환과 반올림
    /// </summary>
    public static class FuncMath
    {
        /// <summary>
        /// 값(글, 숫자, View.Tag)을 정수로. 숫자가 아니면 0
        /// </summary>
        public static int Vali(object pValue)
        {
            try
            {
                // A Java object, such as a View.Tag, is unwrapped to its .NET value first.
                if (pValue is Java.Lang.Object jo)
                {
                    pValue = Java.Lang.Object.Unwrap(jo);
                }
                if (pValue == null)
                {
                    return 0;
                }
                if (pValue is string s)
                {
                    // Strings go through ValDouble, and the cast truncates: "3.7" gives 3 and
                    // "-2.5" gives -2.
                    return (int)ValDouble(s);
                }
                return Convert.ToInt32(pValue, CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                // A conversion failure, such as an overflow, ends here and gives 0.
                FuncLog.LogWrite(ex);
                return 0;
            }
        }

        /// <summary>
        /// 글을 실수로. 숫자가 아니면 0
        /// </summary>
        public static double ValDouble(string pValue)
        {
            double result;
            // Uses invariant culture with no thousands separator: "1.5" gives 1.5, while "1,5"
            // fails to parse and gives 0.
            if (double.TryParse((pValue ?? "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return 0;
        }

        /// <summary>
        /// 반올림 (0.5 는 올림)
        /// </summary>
        public static int Round(float pValue)
        {
            // 2.5 gives 3 and -2.5 gives -3.
            return (int)Math.Round(pValue, MidpointRounding.AwayFromZero);
        }
    }
}
