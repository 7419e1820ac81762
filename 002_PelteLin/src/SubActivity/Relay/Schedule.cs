using Android.App;

namespace PelteLin.SubActivity.Relay
{
    // Opened by MainActivity (left menu); its contents are not part of these sources.
    [Activity(Label = "Schedule")]
    public class Schedule : Activity
    {
    }
}
