using Android.App;

namespace PelteLin.SubActivity.Unit485
{
    // Opened by MainActivity (tile tap or tile menu device settings); its contents are not part of these sources.
    [Activity(Label = "SettingFOX_2001CC")]
    public class SettingFOX_2001CC : Activity
    {
    }
}
