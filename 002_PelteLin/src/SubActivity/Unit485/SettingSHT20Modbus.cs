using Android.App;

namespace PelteLin.SubActivity.Unit485
{
    // Opened by MainActivity (tile menu device settings); its contents are not part of these sources.
    [Activity(Label = "SettingSHT20Modbus")]
    public class SettingSHT20Modbus : Activity
    {
    }
}
