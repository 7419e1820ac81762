// Stand-in for Android.Locations.LocationManager (Mono.Android): a provider is on unless the console's
// location setting is off.
namespace Android.Locations
{
    public partial class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";
        readonly Host.Phone phone;
        public LocationManager(Host.Phone phone) { this.phone = phone; }
        public bool IsProviderEnabled(string provider) => !(phone.Settings.TryGetValue("location", out var v) && v == "off");
    }
}

namespace Host
{
    public static partial class SystemServices
    {
        static void RegisterLocation() => Register(Android.Content.Context.LocationService, p => new Android.Locations.LocationManager(p));
    }
}
