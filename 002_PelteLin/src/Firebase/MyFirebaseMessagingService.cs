/*
 * Turns each incoming push message's data into a local notification by passing ten of its fields
 * to FuncSystem.SendNotificationNew.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Firebase.Messaging;
using PelteLin.Common;

namespace PelteLin.Firebase
{
    /// <summary>
    /// 푸시 메시지 수신: 메시지의 데이터로 알림을 띄운다 (FuncSystem.SendNotificationNew).
    /// </summary>
    [Service(Exported = false)]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MyFirebaseMessagingService : FirebaseMessagingService
    {
        public override void OnMessageReceived(RemoteMessage message)
        {
            try
            {
                IDictionary<string, string> data = message.Data;
                // A missing key or a null value becomes an empty string, so the notification call
                // gets no nulls.
                string Value(string key) => data.TryGetValue(key, out string value) && value != null ? value : string.Empty;

                FuncSystem.SendNotificationNew(this, Value("title"), Value("body"), Value("user_id"), Value("store_id"), Value("kind_id"),
                    Value("group_id"), Value("cctv_id"), Value("controller_id"), Value("image_url"), Value("alarm"));
            }
            catch (Exception ex)
            {
                // Any failure is logged and not thrown out of the service.
                FuncLog.LogWrite(ex);
            }
        }
    }
}
