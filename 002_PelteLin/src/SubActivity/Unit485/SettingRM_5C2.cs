using Android.App;

namespace PelteLin.SubActivity.Unit485
{
    // Opened by MainActivity (tile menu device settings); its contents are not part of these sources.
    [Activity(Label = "SettingRM_5C2")]
    public class SettingRM_5C2 : Activity
    {
    }
}
