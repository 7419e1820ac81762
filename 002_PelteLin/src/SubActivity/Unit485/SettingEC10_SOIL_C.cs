using Android.App;

namespace PelteLin.SubActivity.Unit485
{
    // Opened by MainActivity (tile menu device settings); its contents are not part of these sources.
    [Activity(Label = "SettingEC10_SOIL_C")]
    public class SettingEC10_SOIL_C : Activity
    {
    }
}
