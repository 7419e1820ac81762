using Android.App;

namespace PelteLin.SubActivity.Unit485
{
    // Opened by MainActivity (tile menu device settings); its contents are not part of these sources.
    [Activity(Label = "SettingFOX_2001FR")]
    public class SettingFOX_2001FR : Activity
    {
    }
}
