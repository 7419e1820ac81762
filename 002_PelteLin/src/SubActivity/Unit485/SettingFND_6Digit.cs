using Android.App;

namespace PelteLin.SubActivity.Unit485
{
    // Opened by MainActivity (tile menu device settings); its contents are not part of these sources.
    [Activity(Label = "SettingFND_6Digit")]
    public class SettingFND_6Digit : Activity
    {
    }
}
