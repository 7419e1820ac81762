/*
 * Checks typed input against the last four characters of the stored phone number, returning false
 * rather than throwing on short or missing data.
 */
using System;

namespace PelteLin.Common
{
    /// <summary>
    /// 사용자 확인
    /// </summary>
    public static class FuncAuth
    {
        /// <summary>
        /// 입력이 휴대폰 번호 끝 4자리와 같은지
        /// </summary>
        public static bool CheckPhoneLastNumber(string pInput)
        {
            try
            {
                string phone = BeanFactory.PhoneInfo.PhoneNumber ?? "";
                // This guard keeps the Substring start below from going negative.
                if (phone.Length < 4 || string.IsNullOrEmpty(pInput))
                {
                    return false;
                }
                // Only the input is trimmed; e.g. stored "5551234" and input " 1234" match.
                return pInput.Trim() == phone.Substring(phone.Length - 4);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
                return false;
            }
        }
    }
}
