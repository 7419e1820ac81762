// Stand-in for Android.Media.AudioAttributes (Mono.Android): the attributes a notification sound is
// given (kept, not played: the console shows the sound's uri).
namespace Android.Media
{
    public enum AudioContentType { Unknown = 0, Speech = 1, Music = 2, Movie = 3, Sonification = 4 }
    public enum AudioUsageKind { Unknown = 0, Media = 1, Alarm = 4, Notification = 5, NotificationEvent = 10 }
    public enum Stream { VoiceCall = 0, System = 1, Ring = 2, Music = 3, Alarm = 4, Notification = 5 }

    public partial class AudioAttributes : Java.Lang.Object
    {
        public AudioContentType ContentType { get; private set; }
        public AudioUsageKind Usage { get; private set; }
        public Stream LegacyStreamType { get; private set; }

        public partial class Builder : Java.Lang.Object
        {
            readonly AudioAttributes a = new AudioAttributes();
            public Builder SetContentType(AudioContentType t) { a.ContentType = t; return this; }
            public Builder SetUsage(AudioUsageKind u) { a.Usage = u; return this; }
            public Builder SetLegacyStreamType(Stream s) { a.LegacyStreamType = s; return this; }
            /// <summary>
            /// Returns the builder's one instance, so later setter calls still change it; Android's
            /// Build makes a new object each time.
            /// </summary>
            public AudioAttributes Build() => a;
        }
    }
}
