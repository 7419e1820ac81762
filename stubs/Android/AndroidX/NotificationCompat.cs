// Stand-in for AndroidX.Core.App.NotificationCompat/NotificationManagerCompat: builds the notification
// the phone shows (see App/Notifications.cs and Host/Notifications.cs).
using Android.App;
using Android.Content;

namespace AndroidX.Core.App
{
    public partial class NotificationCompat
    {
        public partial class Builder : Java.Lang.Object
        {
            internal readonly Notification n = new Notification();
            public Builder(Context context, string channelId) { n.ChannelId = channelId; }
            public Builder SetContentTitle(string title) { n.Title = title; return this; }
            public Builder SetContentText(string text) { n.Text = text; return this; }
            public Builder SetContentIntent(PendingIntent intent) { n.ContentIntent = intent; return this; }
            public Builder SetGroup(string group) { n.Group = group; return this; }
            public Builder SetGroupSummary(bool summary) { n.GroupSummary = summary; return this; }
            public Builder SetSound(Android.Net.Uri sound) { n.Sound = sound; return this; }
            public Builder SetVibrate(long[] pattern) { n.Vibrate = pattern; return this; }
            public Builder SetSmallIcon(int icon) { n.SmallIcon = icon; return this; }
            public Builder SetTicker(string ticker) { n.Ticker = ticker; return this; }
            public Builder SetVisibility(int visibility) { n.Visibility = visibility; return this; }
            /// <summary>
            /// Build returns the builder's single notification, so setter calls after Build change
            /// what was already built; NotificationCompat.Builder makes a new Notification on each
            /// Build.
            /// </summary>
            public Notification Build() => n;
        }

        public abstract partial class Style : Java.Lang.Object
        {
            protected readonly Builder builder;
            protected Style(Builder builder) { this.builder = builder; }
        }

        public partial class BigTextStyle : Style
        {
            public BigTextStyle(Builder builder) : base(builder) { }
            /// <summary>
            /// Style setters write straight into that notification at once, whereas AndroidX keeps
            /// them in the style and applies them at Build.
            /// </summary>
            public BigTextStyle SetBigContentTitle(string title) { builder.n.BigTitle = title; return this; }
            public BigTextStyle SetSummaryText(string text) { builder.n.SummaryText = text; return this; }
            public BigTextStyle BigText(string text) { builder.n.BigText = text; return this; }
        }

        public partial class BigPictureStyle : Style
        {
            public BigPictureStyle(Builder builder) : base(builder) { }
            public BigPictureStyle BigPicture(Android.Graphics.Bitmap picture) { builder.n.Picture = picture; return this; }
            public BigPictureStyle SetSummaryText(string text) { builder.n.SummaryText = text; return this; }
        }
    }

    public partial class NotificationManagerCompat : Java.Lang.Object
    {
        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();
        public void Notify(int id, Notification notification) => Host.Phone.Current?.Notify(id, notification);
    }
}
