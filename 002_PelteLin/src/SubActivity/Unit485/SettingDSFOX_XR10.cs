using Android.App;

namespace PelteLin.SubActivity.Unit485
{
    // Opened by MainActivity (tile tap or tile menu device settings); its contents are not part of these sources.
    [Activity(Label = "SettingDSFOX_XR10")]
    public class SettingDSFOX_XR10 : Activity
    {
    }
}
