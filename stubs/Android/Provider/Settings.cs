// Stand-in for Android.Provider.Settings: the intent actions the app names.
namespace Android.Provider
{
    public partial class Settings
    {
        public const string ActionRequestIgnoreBatteryOptimizations = "android.settings.REQUEST_IGNORE_BATTERY_OPTIMIZATIONS";
    }
}
