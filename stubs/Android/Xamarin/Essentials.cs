// Stand-in for the members of Xamarin.Essentials the app uses (its NuGet build throws off-device):
// the package name from the app's manifest and the network state from the console's setting.
namespace Xamarin.Essentials
{
    public enum NetworkAccess { Unknown = 0, None = 1, Local = 2, ConstrainedInternet = 3, Internet = 4 }

    public static partial class AppInfo
    {
        public static string PackageName => Host.Phone.PackageName;
    }

    public static partial class Connectivity
    {
        /// <summary>"off" or "none" in the console's network setting means no network.</summary>
        public static NetworkAccess NetworkAccess
        {
            get
            {
                string n = null;
                Host.Phone.Current?.Settings.TryGetValue("network", out n);
                return n == "off" || n == "none" ? NetworkAccess.None : NetworkAccess.Internet;
            }
        }
    }
}
