// Stand-in for Android.Provider.Settings.Secure (Mono.Android): the device's secure settings are the
// console's settings (android_id).
namespace Android.Provider
{
    public partial class Settings
    {
        public partial class Secure
        {
            public const string AndroidId = "android_id";
            public static string GetString(Android.Content.ContentResolver resolver, string name) =>
                Host.Phone.Current != null && Host.Phone.Current.Settings.TryGetValue(name, out var v) ? v : null;
        }
    }
}
