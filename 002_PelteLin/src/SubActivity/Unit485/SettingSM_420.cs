using Android.App;

namespace PelteLin.SubActivity.Unit485
{
    // Opened by MainActivity (tile menu device settings); its contents are not part of these sources.
    [Activity(Label = "SettingSM_420")]
    public class SettingSM_420 : Activity
    {
    }
}
