using Android.App;

namespace PelteLin.SubActivity.Gateway
{
    // Opened by Gateway.List's row menu with mac_address; its contents are not part of these sources.
    [Activity(Label = "LogicList")]
    public class LogicList : Activity
    {
    }
}
