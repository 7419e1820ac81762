using Android.App;

namespace PelteLin.SubActivity.User
{
    // Opened by MainActivity (left menu); its contents are not part of these sources.
    [Activity(Label = "ListAppHistory")]
    public class ListAppHistory : Activity
    {
    }
}
