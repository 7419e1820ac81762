// Stand-in for the Java class pub.devrel.easypermissions.helper.ActivityPermissionHelper: permissions for an activity.
using Android.App;
using Android.Content;
using Android.Runtime;
using AndroidX.Core.App;

namespace pub.devrel.easypermissions.helper
{
    [Register("pub/devrel/easypermissions/helper/ActivityPermissionHelper")]
    internal class ActivityPermissionHelper : PermissionHelper
    {
        public ActivityPermissionHelper(Activity host) : base(host) { }

        Activity host => (Activity)getHost();

        public override void directRequestPermissions(int requestCode, string[] perms) => ActivityCompat.RequestPermissions(host, perms, requestCode);

        public override bool shouldShowRequestPermissionRationale(string perm) => ActivityCompat.ShouldShowRequestPermissionRationale(host, perm);

        public override Context getContext() => host;

        /// <summary>
        /// Shows the alert dialog directly; the library adds a rationale dialog fragment through
        /// the activity's fragment manager.
        /// </summary>
        public override void showRequestPermissionRationale(string rationale, string positiveButton, string negativeButton, int theme, int requestCode, string[] perms)
            => RationaleDialog.show(host, host, rationale, positiveButton, negativeButton, theme, requestCode, perms);
    }
}
