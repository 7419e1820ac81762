// Stand-in for the runtime-permission members of AndroidX.Fragment.App.Fragment: the result comes back to
// the fragment that asked.
using Android.Content.PM;

namespace AndroidX.Fragment.App
{
    public partial class Fragment
    {
        public void RequestPermissions(string[] permissions, int requestCode)
            => Host.Phone.Current.RequestPermissions(Activity, permissions, requestCode, OnRequestPermissionsResult);

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }

        public bool ShouldShowRequestPermissionRationale(string permission) => Host.Phone.Current.ShouldShowRationale(permission);
    }
}
