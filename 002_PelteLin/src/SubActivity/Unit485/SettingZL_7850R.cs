using Android.App;

namespace PelteLin.SubActivity.Unit485
{
    // Opened by MainActivity (tile menu device settings); its contents are not part of these sources.
    [Activity(Label = "SettingZL_7850R")]
    public class SettingZL_7850R : Activity
    {
    }
}
