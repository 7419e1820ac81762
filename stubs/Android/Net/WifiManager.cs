// Stand-in for Android.Net.Wifi.WifiManager/WifiInfo: the access point the phone's Wi-Fi is on comes from
// the console's settings wifi_ssid and wifi_bssid.
namespace Android.Net.Wifi
{
    public partial class WifiManager : Java.Lang.Object
    {
        readonly Host.Phone phone;
        public WifiManager(Host.Phone phone) { this.phone = phone; }
        public WifiInfo ConnectionInfo => new WifiInfo("\"" + Setting("wifi_ssid", "") + "\"", Setting("wifi_bssid", "aa:bb:cc:00:00:09"));
        string Setting(string name, string fallback) => phone.Settings.TryGetValue(name, out var v) ? v : fallback;
    }

    public partial class WifiInfo : Java.Lang.Object
    {
        public WifiInfo(string ssid, string bssid) { SSID = ssid; BSSID = bssid; }
        public string SSID { get; }
        public string BSSID { get; }
    }
}

namespace Host
{
    public static partial class SystemServices
    {
        static void RegisterWifi() => Register(Android.Content.Context.WifiService, p => new Android.Net.Wifi.WifiManager(p));
    }
}
