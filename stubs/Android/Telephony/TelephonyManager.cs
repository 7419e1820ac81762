// Stand-in for Android.Telephony.TelephonyManager (Mono.Android): the phone's number and mobile network
// come from the console's settings (phone, network); the IMEI needs a privileged permission no app holds.
namespace Android.Telephony
{
    public enum NetworkType { Unknown = 0, Gprs = 1, Edge = 2, Umts = 3, Cdma = 4, Evdo0 = 5, EvdoA = 6, OneXrtt = 7, Hsdpa = 8, Hsupa = 9, Hspa = 10, Iden = 11, EvdoB = 12, Lte = 13, Ehrpd = 14, Hspap = 15, Nr = 20 }

    public partial class TelephonyManager : Java.Lang.Object
    {
        readonly Host.Phone phone;
        public TelephonyManager(Host.Phone phone) { this.phone = phone; }

        public string Line1Number => phone.Settings.TryGetValue("phone", out var n) ? n : null;

        public string Imei => throw new Java.Lang.SecurityException("getImei: The user does not meet the requirements to access device identifiers.");

        /// <summary>The mobile radio: "2g"/"3g" as the console's network setting says, LTE otherwise, none when off.</summary>
        public NetworkType NetworkType
        {
            get
            {
                phone.Settings.TryGetValue("network", out var n);
                switch (n)
                {
                    case "off": case "none": return NetworkType.Unknown;
                    case "2g": return NetworkType.Edge;
                    case "3g": return NetworkType.Umts;
                    default: return NetworkType.Lte;
                }
            }
        }
    }
}

namespace Host
{
    public static partial class SystemServices
    {
        static void RegisterTelephony() => Register(Android.Content.Context.TelephonyService, p => new Android.Telephony.TelephonyManager(p));
    }
}
