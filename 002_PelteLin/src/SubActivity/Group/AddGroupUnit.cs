using Android.App;

namespace PelteLin.SubActivity.Group
{
    // Opened by MainActivity (right menu, with group_id); its contents are not part of these sources.
    [Activity(Label = "AddGroupUnit")]
    public class AddGroupUnit : Activity
    {
    }
}
