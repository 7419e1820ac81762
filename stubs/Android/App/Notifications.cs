// Stand-in for Android.App.Notification/NotificationManager/NotificationChannel/PendingIntent (Mono.Android):
// a posted notification is shown on the console, and `open ID` taps it (its PendingIntent is sent).
using System;
using Android.Content;

namespace Android.App
{
    [Flags] public enum PendingIntentFlags { OneShot = 0x40000000, NoCreate = 0x20000000, CancelCurrent = 0x10000000, UpdateCurrent = 0x8000000, Immutable = 0x4000000 }
    public enum NotificationImportance { None = 0, Min = 1, Low = 2, Default = 3, High = 4, Max = 5 }
    public enum NotificationVisibility { Secret = -1, Private = 0, Public = 1 }

    public partial class PendingIntent : Java.Lang.Object
    {
        PendingIntent(Intent intent, int requestCode) { Intent = intent; RequestCode = requestCode; }
        public Intent Intent { get; }
        public int RequestCode { get; }
        /// <summary>
        /// The flags are ignored, so NoCreate, UpdateCurrent and CancelCurrent do nothing. Each
        /// call makes a new PendingIntent holding a copy of the intent, where Android returns or
        /// updates a matching one, and returns null under NoCreate when there is none.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(new Intent(intent), requestCode);
        public void Send() => Host.Phone.Current?.StartActivity(null, new Intent(Intent), -1);
    }

    public partial class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; Name = name; Importance = importance; }
        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
        public long[] VibrationPattern { get; private set; }
        public Android.Net.Uri Sound { get; private set; }
        public void SetVibrationPattern(long[] pattern) => VibrationPattern = pattern;
        /// <summary>
        /// The audio attributes are ignored; only the sound URI is kept.
        /// </summary>
        public void SetSound(Android.Net.Uri sound, Android.Media.AudioAttributes attributes) => Sound = sound;
    }

    public partial class NotificationManager : Java.Lang.Object
    {
        readonly Host.Phone phone;
        public NotificationManager(Host.Phone phone) { this.phone = phone; }
        /// <summary>As Android: a channel keeps the settings it was first created with.</summary>
        public void CreateNotificationChannel(NotificationChannel channel) { if (!phone.NotificationChannels.ContainsKey(channel.Id)) phone.NotificationChannels[channel.Id] = channel; }
    }

    public partial class Notification : Java.Lang.Object
    {
        public string ChannelId { get; internal set; }
        public string Title { get; internal set; }
        public string Text { get; internal set; }
        public string BigTitle { get; internal set; }
        public string BigText { get; internal set; }
        public string SummaryText { get; internal set; }
        public Android.Graphics.Bitmap Picture { get; internal set; }
        public string Group { get; internal set; }
        public bool GroupSummary { get; internal set; }
        public PendingIntent ContentIntent { get; internal set; }
        public Android.Net.Uri Sound { get; internal set; }
        public long[] Vibrate { get; internal set; }
        public int SmallIcon { get; internal set; }
        public string Ticker { get; internal set; }
        public int Visibility { get; internal set; }
        public bool AutoCancel { get; internal set; }
    }
}

namespace Host
{
    public static partial class SystemServices
    {
        static void RegisterNotification() => Register(Android.Content.Context.NotificationService, p => new Android.App.NotificationManager(p));
    }
}
