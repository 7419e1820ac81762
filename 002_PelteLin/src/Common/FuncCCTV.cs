/*
 * Sends a camera PTZ command as an HTTP GET on a background task, adding Basic authentication when
 * the node has a user ID; errors and timeouts are logged, not returned.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using PelteLin.Models;

namespace PelteLin.Common
{
    /// <summary>
    /// CCTV PTZ 명령
    /// </summary>
    public static class FuncCCTV
    {
        /// <summary>
        /// One client is shared by all calls; a request running past three seconds is canceled, and
        /// its exception is logged in the catch below.
        /// </summary>
        private static readonly HttpClient mHttpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(3) };

        /// <summary>
        /// 카메라에 PTZ 명령(pCommand = 명령 주소)을 보낸다. UI 를 막지 않도록 기다리지 않는다.
        /// </summary>
        public static void CCTVPtz(NodeCCTV pNode, string pCommand)
        {
            if (string.IsNullOrEmpty(pCommand))
            {
                return;
            }
            Task.Run(async () =>
            {
                try
                {
                    using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, pCommand))
                    {
                        if (!string.IsNullOrEmpty(pNode?.cctvUserID))
                        {
                            // User ID and password are joined by ":", encoded as UTF-8 and then
                            // Base64; a null password leaves nothing after the colon.
                            string auth = Convert.ToBase64String(Encoding.UTF8.GetBytes(pNode.cctvUserID + ":" + pNode.cctvUserPassword));
                            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", auth);
                        }
                        // The response is disposed without being read, so neither the caller nor
                        // the log learns the HTTP status.
                        using (HttpResponseMessage response = await mHttpClient.SendAsync(request))
                        {
                        }
                    }
                }
                catch (Exception ex)
                {
                    FuncLog.LogWrite(ex);
                }
            });
        }
    }
}
