using Android.App;

namespace PelteLin.SubActivity.Gateway
{
    // Opened by Gateway.List's row menu with mac_address and mode; its contents are not part of these sources.
    [Activity(Label = "Update")]
    public class Update : Activity
    {
    }
}
