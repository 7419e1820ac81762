// Stand-in for Xamarin.Essentials.AppInfo: the app's package name, from the manifest the phone read.
namespace Xamarin.Essentials
{
    public static partial class AppInfo
    {
        public static string PackageName => Host.Phone.PackageName;
    }
}
