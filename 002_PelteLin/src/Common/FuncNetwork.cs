using System;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Content;
using Xamarin.Essentials;

namespace PelteLin.Common
{
    /// <summary>
    /// 네트워크 상태
    /// </summary>
    public static class FuncNetwork
    {
        private static readonly HttpClient mHttpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        /// <summary>
        /// 서버 시간 (서버 응답의 Date). 서버에 닿지 않으면 false
        /// </summary>
        public static async Task<bool> isGetDateTimeAsync()
        {
            try
            {
                using (HttpResponseMessage response = await mHttpClient.GetAsync(FuncHttpUtilManager.url_prex))
                {
                    return response.Headers.Date.HasValue;
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
                return false;
            }
        }

        /// <summary>
        /// 휴대폰 인터넷 접속 상태
        /// </summary>
        public static NetworkAccess isNetworkState(Context c = null)
        {
            try
            {
                return Connectivity.NetworkAccess;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
                return NetworkAccess.Unknown;
            }
        }

        /// <summary>
        /// 컨트롤러 등록 중 휴대폰이 인터넷에 다시 붙었는지
        /// </summary>
        public static bool isNetworkAvailableRegister(Context c)
        {
            return isNetworkState(c) == NetworkAccess.Internet;
        }
    }
}
