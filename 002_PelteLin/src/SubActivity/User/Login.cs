using Android.App;

namespace PelteLin.SubActivity.User
{
    // Opened by MainActivity (back key without auto-login, left menu logout); its contents are not part of these sources.
    [Activity(Label = "Login")]
    public class Login : Activity
    {
    }
}
