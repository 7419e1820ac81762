using Android.App;

namespace PelteLin.SubActivity.Unit485
{
    // Opened by MainActivity (left menu); its contents are not part of these sources.
    [Activity(Label = "CommandTest")]
    public class CommandTest : Activity
    {
    }
}
