using Android.App;

namespace PelteLin.SubActivity.Unit485
{
    // Opened by Schedule and MainActivity; its contents are not part of these sources.
    [Activity(Label = "ScheduleData2")]
    public class ScheduleData2 : Activity
    {
    }
}
