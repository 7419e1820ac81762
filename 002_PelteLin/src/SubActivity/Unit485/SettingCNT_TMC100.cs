using Android.App;

namespace PelteLin.SubActivity.Unit485
{
    // Opened by MainActivity (tile menu device settings); its contents are not part of these sources.
    [Activity(Label = "SettingCNT_TMC100")]
    public class SettingCNT_TMC100 : Activity
    {
    }
}
