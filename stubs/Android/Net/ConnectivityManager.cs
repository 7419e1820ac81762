// Stand-in for Android.Net.ConnectivityManager/NetworkInfo (Mono.Android): the active network is the
// console's network setting (wifi, lte/3g/2g/mobile, off).
using System;

namespace Android.Net
{
    public partial class ConnectivityManager : Java.Lang.Object
    {
        readonly Host.Phone phone;
        public ConnectivityManager(Host.Phone phone) { this.phone = phone; }

        public NetworkInfo ActiveNetworkInfo
        {
            get
            {
                phone.Settings.TryGetValue("network", out var n);
                if (n == "off" || n == "none") return null;
                return new NetworkInfo(n == "wifi" ? ConnectivityType.Wifi : ConnectivityType.Mobile);
            }
        }

        /// <summary>As Android: unregistering a callback that was never registered throws (none can be registered here).</summary>
        public void UnregisterNetworkCallback(NetworkCallback networkCallback) => throw new ArgumentException("NetworkCallback was not registered");

        public partial class NetworkCallback : Java.Lang.Object { }
    }

    public partial class NetworkInfo : Java.Lang.Object
    {
        public NetworkInfo(ConnectivityType type) { Type = type; }
        public ConnectivityType Type { get; }
    }
}

namespace Host
{
    public static partial class SystemServices
    {
        static void RegisterConnectivity() => Register(Android.Content.Context.ConnectivityService, p => new Android.Net.ConnectivityManager(p));
    }
}
