// Stand-in for the Java class pub.devrel.easypermissions.helper.SupportFragmentPermissionHelper: permissions
// for an AndroidX fragment; the result comes back to the fragment.
using Android.Content;
using Android.Runtime;
using AndroidX.Fragment.App;

namespace pub.devrel.easypermissions.helper
{
    [Register("pub/devrel/easypermissions/helper/SupportFragmentPermissionHelper")]
    internal class SupportFragmentPermissionHelper : PermissionHelper
    {
        public SupportFragmentPermissionHelper(Fragment host) : base(host) { }

        Fragment host => (Fragment)getHost();

        public override void directRequestPermissions(int requestCode, string[] perms) => host.RequestPermissions(perms, requestCode);

        public override bool shouldShowRequestPermissionRationale(string perm) => host.ShouldShowRequestPermissionRationale(perm);

        public override Context getContext() => host.Activity;

        /// <summary>
        /// Shows the alert dialog directly; the library adds a compat dialog fragment to the
        /// fragment's child fragment manager.
        /// </summary>
        public override void showRequestPermissionRationale(string rationale, string positiveButton, string negativeButton, int theme, int requestCode, string[] perms)
            => RationaleDialog.show(host.Activity, host, rationale, positiveButton, negativeButton, theme, requestCode, perms);
    }
}
