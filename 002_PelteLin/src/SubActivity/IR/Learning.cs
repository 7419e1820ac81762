using Android.App;

namespace PelteLin.SubActivity.IR
{
    // Opened by MainActivity (left menu); its contents are not part of these sources.
    [Activity(Label = "Learning")]
    public class Learning : Activity
    {
    }
}
