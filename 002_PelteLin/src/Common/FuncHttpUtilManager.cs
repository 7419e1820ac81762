using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace PelteLin.Common
{
    /// <summary>
    /// HTTP access to the RemoteShop server. Every DML call posts its parameters as JSON to
    /// {url_prex}/{Area}/{Method} and reads the answer as JSON of what the method returns. A failed
    /// call is logged and gives null, which each DML method turns into its own failure value.
    /// </summary>
    public class FuncHttpUtilManager
    {
        /// <summary>
        /// Server address prefix, e.g. http://127.0.0.1:5080/RemoteShop/RemoteShop2_v1. It starts
        /// from the PELTELIN_SERVER setting; when that is missing it stays empty and the callers'
        /// own fallbacks apply.
        /// </summary>
        public static string url_prex = Environment.GetEnvironmentVariable("PELTELIN_SERVER") ?? string.Empty;

        private static readonly HttpClient mClient = new HttpClient() { Timeout = TimeSpan.FromSeconds(15) };

        private static readonly JsonSerializerSettings mSettings = new JsonSerializerSettings()
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            ContractResolver = new ModelContractResolver()
        };

        #region "REST"
        /// <summary>
        /// Builds the request body: the method's parameters plus who is asking (the signed-in user
        /// and the phone number), as the server keys its data by them.
        /// </summary>
        private static StringContent Body(object pParam)
        {
            JObject body = pParam == null ? new JObject() : JObject.FromObject(pParam, JsonSerializer.Create(mSettings));
            body["login_user_id"] = BeanFactory.User?.UserID ?? string.Empty;
            body["login_phone"] = BeanFactory.PhoneInfo?.PhoneNumber ?? string.Empty;
            return new StringContent(body.ToString(Formatting.None), Encoding.UTF8, "application/json");
        }

        private static string Url(string pArea, string pMethod)
        {
            return string.Format("{0}/{1}/{2}", url_prex, pArea, pMethod);
        }

        public static T Post<T>(string pArea, string pMethod, object pParam)
        {
            try
            {
                using (HttpResponseMessage res = mClient.PostAsync(Url(pArea, pMethod), Body(pParam)).GetAwaiter().GetResult())
                {
                    res.EnsureSuccessStatusCode();
                    return JsonConvert.DeserializeObject<T>(res.Content.ReadAsStringAsync().GetAwaiter().GetResult(), mSettings);
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
                return default(T);
            }
        }

        public static async Task<T> PostAsync<T>(string pArea, string pMethod, object pParam)
        {
            try
            {
                using (HttpResponseMessage res = await mClient.PostAsync(Url(pArea, pMethod), Body(pParam)))
                {
                    res.EnsureSuccessStatusCode();
                    return JsonConvert.DeserializeObject<T>(await res.Content.ReadAsStringAsync(), mSettings);
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
                return default(T);
            }
        }
        #endregion

        #region "Web"
        /// <summary>
        /// Plain GET (camera PTZ addresses). Gives the answer's text, or null when it fails.
        /// </summary>
        public static string GetWebRequst(string pUrl, int pTimeoutMiliseconds)
        {
            try
            {
                using (HttpClient client = new HttpClient() { Timeout = TimeSpan.FromMilliseconds(pTimeoutMiliseconds) })
                {
                    return client.GetStringAsync(pUrl).GetAwaiter().GetResult();
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
                return null;
            }
        }

        public static Android.Graphics.Bitmap GetImageBitmapFromUrl(string pUrl)
        {
            Android.Graphics.Bitmap imageBitmap = null;
            try
            {
                byte[] imageBytes = mClient.GetByteArrayAsync(pUrl).GetAwaiter().GetResult();
                if (imageBytes != null && imageBytes.Length > 0)
                {
                    imageBitmap = Android.Graphics.BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
            return imageBitmap;
        }
        #endregion

        /// <summary>
        /// Sends the models' data only: views, holders and contexts they keep for the screen stay out.
        /// </summary>
        private class ModelContractResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                Type type = property.PropertyType;
                if (typeof(Android.Views.View).IsAssignableFrom(type) || typeof(Android.Content.Context).IsAssignableFrom(type) ||
                    typeof(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder).IsAssignableFrom(type))
                {
                    property.ShouldSerialize = o => false;
                }
                return property;
            }
        }
    }
}
