using Android.App;

namespace PelteLin.SubActivity.Unit485
{
    // Opened by MainActivity (tile menu edit); its contents are not part of these sources.
    [Activity(Label = "ScheduleData2")]
    public class ScheduleData2 : Activity
    {
    }
}
