// Part of the Android stand-in: the notification shade. A posted notification is logged with its sound
// and vibration; `open ID` taps notification ID (as the app numbered it), sending its content intent.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;

namespace Host
{
    public partial class Phone
    {
        public readonly Dictionary<string, NotificationChannel> NotificationChannels = new Dictionary<string, NotificationChannel>();
        public readonly SortedDictionary<int, Notification> Notifications = new SortedDictionary<int, Notification>();

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void RegisterOpen() => ExtraCommands["open"] = (phone, parts, rest) => phone.OpenNotification(int.Parse(parts[1]));

        public void Notify(int id, Notification n)
        {
            Notifications[id] = n;
            NotificationChannels.TryGetValue(n.ChannelId ?? "", out var channel);
            var sound = channel?.Sound ?? n.Sound;
            var vibrate = channel?.VibrationPattern ?? n.Vibrate;
            Log("알림 [" + id + "]" + (n.GroupSummary ? " (묶음)" : "") + ": " + n.Title + (string.IsNullOrEmpty(n.Text) ? "" : " - " + n.Text)
                + (n.Picture != null ? " (사진)" : "") + (sound != null ? " (소리 " + sound + ")" : "") + (vibrate != null ? " (진동 " + vibrate.Length / 2 + "회)" : ""));
        }

        public void OpenNotification(int id)
        {
            if (!Notifications.TryGetValue(id, out var n)) { Log("(알림이 없습니다: " + id + ")"); return; }
            if (n.AutoCancel) Notifications.Remove(id);
            if (n.ContentIntent == null) { Log("(누를 곳이 없는 알림)"); return; }
            n.ContentIntent.Send();
        }
    }
}
