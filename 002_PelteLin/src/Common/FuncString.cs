/*
 * Static string helpers: whole-string regex checks, a counter for Hangul-range characters, string
 * reversal, a random lowercase letter, and Base64 conversion through a chosen text encoding. The
 * only shared state is one Random instance.
 */
using System;

namespace PelteLin.Common
{
    public class FuncString
    {
        /// <summary>
        /// One instance is shared by every caller, so successive calls draw from one sequence
        /// instead of reseeding each time.
        /// </summary>
        public static System.Random random = new System.Random(); //Random 선언

        #region "Text 관련"
        public static bool isPossibleSSID(string pData)
        {
            // The whole input must be 1 to 100 characters from Hangul syllables, ASCII letters,
            // digits and the listed punctuation, with no spaces, so "My_Wifi" passes and "My Wifi"
            // fails; a null argument makes IsMatch throw.
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"^[가-힣0-9a-zA-Z\|\'\+\~\`\!\@\#\$%\^&\*\(\)\-_\{\}\[\];\<\>\.\?/]{1,100}$");
            bool isMatch = reg.IsMatch(pData);

            if (isMatch == false)
            {
                return false;
            }
            return true;
        }

        public static bool isAlphabetNumeric(string pData)
        {
            // Only ASCII letters and digits, 1 to 100 of them: "abc123" passes, while "" and "a-b"
            // fail.
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"^[0-9a-zA-Z]{1,100}$");
            bool isMatch = reg.IsMatch(pData);

            if (isMatch == false)
            {
                return false;
            }
            return true;
        }
        /**
        * 문자열에서 한글 갯수 Count
        * @param pData
        * @return
        */
        public static System.Int32 getCountHangul(System.String pData)
        {
            // Each match is one character whose code lies in the range from ㄱ through 힣, so the
            // count equals the number of such characters.
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("[ㄱ-힣]");
            return reg.Matches(pData).Count;
        }

        /**
         * 문자열 뒤집기
         * @param pData
         * @return
         */
        public static System.String getReserve(System.String pData)
        {
            System.String szRevers = System.String.Empty;
            foreach (char ch in pData)
            {
                // Each character is put in front of the text built so far, so "abc" becomes "a",
                // then "ba", then "cba".
                szRevers = ch + szRevers;
            }

            return szRevers;
        }

        /**
         * 영문자 하나를 랜덤으로 리턴
         * @return 영문자 하나
         */
        public static char getRandomLetter()
        {
            int next = random.Next(0, 26);
            // Next(0, 26) yields 0 to 25, and adding 97 gives 'a' to 'z'; for example 2 gives 99,
            // which is 'c'.
            return (char)(97 + next);
        }
        #endregion
        #region "Base64"
        /// <summary>
        /// 인코딩
        /// </summary>
        /// <param name="EncodingText">문자</param>
        /// <param name="oEncoding">인코딩 타입 - 기본값 UTF8</param>
        /// <returns></returns>
        public static string Base64Encoding(string EncodingText, System.Text.Encoding oEncoding = null)
        {
            if (oEncoding == null)
                oEncoding = System.Text.Encoding.UTF8;

            // Text becomes bytes in the chosen encoding before Base64, so "hi" in UTF-8 gives
            // "aGk=".
            byte[] encByte = oEncoding.GetBytes(EncodingText);
            return System.Convert.ToBase64String(encByte);
        }
        /// <summary>
        /// 디코딩
        /// </summary>
        /// <param name="DecodingText">문자</param>
        /// <param name="oEncoding">인코딩 타입 - 기본값 UTF8</param>
        /// <returns></returns>
        public static string Base64Decoding(string DecodingText, System.Text.Encoding oEncoding = null)
        {
            if (oEncoding == null)
                oEncoding = System.Text.Encoding.UTF8;
            // Invalid Base64 input makes FromBase64String throw FormatException, and the bytes
            // must be decoded with the encoding that was used to encode them.
            byte[] decByte = System.Convert.FromBase64String(DecodingText);
            return oEncoding.GetString(decByte);
        }
        #endregion
    }
}
