using Android.App;

namespace PelteLin.SubActivity.ExtDevice
{
    // Opened by MainActivity (left menu); its contents are not part of these sources.
    [Activity(Label = "List")]
    public class List : Activity
    {
    }
}
