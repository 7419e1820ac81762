// Stand-in for the runtime-permission members of Android.Content.Context and Android.App.Activity; the
// phone (Host/Phone.Permissions.cs) keeps the permissions and shows the system prompt.
using Android.Content.PM;

namespace Android.Content
{
    public partial class Context
    {
        public virtual Permission CheckSelfPermission(string permission) => Host.Phone.Current.CheckPermission(permission);
    }
}

namespace Android.App
{
    public partial class Activity
    {
        public void RequestPermissions(string[] permissions, int requestCode)
            => Host.Phone.Current.RequestPermissions(this, permissions, requestCode, OnRequestPermissionsResult);

        public virtual bool ShouldShowRequestPermissionRationale(string permission) => Host.Phone.Current.ShouldShowRationale(permission);
    }
}
