using Android.App;

namespace PelteLin.SubActivity.Unit485
{
    // Opened by MainActivity (tile tap or tile menu device settings); its contents are not part of these sources.
    [Activity(Label = "SettingFOX_2001FR_Main")]
    public class SettingFOX_2001FR_Main : Activity
    {
    }
}
