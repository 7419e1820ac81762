using Android.App;

namespace PelteLin.SubActivity.Gateway
{
    // Opened by MainActivity (left menu); its contents are not part of these sources.
    [Activity(Label = "NetworkSetting")]
    public class NetworkSetting : Activity
    {
    }
}
