using Android.App;

namespace PelteLin.SubActivity.Store
{
    // Opened by MainActivity (left menu, with store_id); its contents are not part of these sources.
    [Activity(Label = "ListHistoryData")]
    public class ListHistoryData : Activity
    {
    }
}
