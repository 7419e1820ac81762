// Stand-in for the Java class pub.devrel.easypermissions.helper.PermissionHelper<T> (easypermissions 3.0.0):
// asks directly, or shows the rationale first when a permission was denied before.
using System.Collections;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;

namespace pub.devrel.easypermissions.helper
{
    [Register("pub/devrel/easypermissions/helper/PermissionHelper")]
    public abstract class PermissionHelper
    {
        readonly object mHost;

        [Register(".ctor", "(Ljava/lang/Object;)V", "")]
        protected PermissionHelper(object host) { mHost = host; }

        /// <summary>
        /// Always an ActivityPermissionHelper here; the library uses a low-API helper below Android
        /// 6.0 and a separate helper for AppCompatActivity hosts.
        /// </summary>
        [Register("newInstance", "(Landroid/app/Activity;)Lpub/devrel/easypermissions/helper/PermissionHelper;", "")]
        public static PermissionHelper newInstance(Activity host) => new ActivityPermissionHelper(host);

        /// <summary>
        /// The library also uses its low-API helper here below Android 6.0.
        /// </summary>
        [Register("newInstance", "(Landroidx/fragment/app/Fragment;)Lpub/devrel/easypermissions/helper/PermissionHelper;", "")]
        public static PermissionHelper newInstance(AndroidX.Fragment.App.Fragment host) => new SupportFragmentPermissionHelper(host);

        bool shouldShowRationale(string[] perms) => perms.Any(shouldShowRequestPermissionRationale);

        [Register("requestPermissions", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;II[Ljava/lang/String;)V", "")]
        public void requestPermissions(string rationale, string positiveButton, string negativeButton, int theme, int requestCode, string[] perms)
        {
            if (shouldShowRationale(perms))
                showRequestPermissionRationale(rationale, positiveButton, negativeButton, theme, requestCode, perms);
            else
                directRequestPermissions(requestCode, perms);
        }

        [Register("somePermissionPermanentlyDenied", "(Ljava/util/List;)Z", "")]
        public bool somePermissionPermanentlyDenied(IList perms)
        {
            foreach (string deniedPermission in perms)
                if (permissionPermanentlyDenied(deniedPermission)) return true;
            return false;
        }

        [Register("permissionPermanentlyDenied", "(Ljava/lang/String;)Z", "")]
        public bool permissionPermanentlyDenied(string perms) => !shouldShowRequestPermissionRationale(perms);

        [Register("somePermissionDenied", "([Ljava/lang/String;)Z", "")]
        public bool somePermissionDenied(string[] perms) => shouldShowRationale(perms);

        [Register("getHost", "()Ljava/lang/Object;", "")]
        public object getHost() => mHost;

        [Register("directRequestPermissions", "(I[Ljava/lang/String;)V", "")]
        public abstract void directRequestPermissions(int requestCode, string[] perms);

        [Register("shouldShowRequestPermissionRationale", "(Ljava/lang/String;)Z", "")]
        public abstract bool shouldShowRequestPermissionRationale(string perm);

        [Register("showRequestPermissionRationale", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;II[Ljava/lang/String;)V", "")]
        public abstract void showRequestPermissionRationale(string rationale, string positiveButton, string negativeButton, int theme, int requestCode, string[] perms);

        [Register("getContext", "()Landroid/content/Context;", "")]
        public abstract Context getContext();
    }
}
