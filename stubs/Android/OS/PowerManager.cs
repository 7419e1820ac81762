// Stand-in for Android.OS.PowerManager: whether the app is exempt from battery optimisation is the
// console's setting battery_optimization_ignored.
namespace Android.OS
{
    public partial class PowerManager : Java.Lang.Object
    {
        readonly Host.Phone phone;
        internal PowerManager(Host.Phone phone) { this.phone = phone; }
        public bool IsIgnoringBatteryOptimizations(string packageName) =>
            packageName == Host.Phone.PackageName && phone.Settings.TryGetValue("battery_optimization_ignored", out var v) && v == "true";
    }
}

namespace Host
{
    public static partial class SystemServices
    {
        static void RegisterPower() => Register(Android.Content.Context.PowerService, p => new Android.OS.PowerManager(p));
    }
}
