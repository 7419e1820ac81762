using Android.App;

namespace PelteLin.SubActivity.Mode
{
    // Opened by MainActivity (left menu); its contents are not part of these sources.
    [Activity(Label = "AutoList2")]
    public class AutoList2 : Activity
    {
    }
}
