// Stand-in for the library's RationaleDialogFragment/RationaleDialogFragmentCompat and its click listener:
// the rationale shown before asking again; the positive button asks, the negative one reports the denial.
using System.Collections.Generic;
using Android.App;
using Java.Interop;
using pub.devrel.easypermissions.helper;

namespace pub.devrel.easypermissions
{
    internal static class RationaleDialog
    {
        static AlertDialog showing;

        public static void show(Activity activity, object host, string rationale, string positiveButton, string negativeButton, int theme, int requestCode, string[] perms)
        {
            // One rationale dialog at a time, as the fragment manager's tag check does.
            if (showing != null && Host.Phone.Current.Dialogs.Contains(showing)) return;
            // The callbacks are the host fragment's, then the activity's, as the dialog fragment's onAttach takes them.
            object permissionCallbacks = null, rationaleCallbacks = null;
            foreach (var o in new[] { host, activity })
            {
                if (JniRuntime.IsInstanceOf(o, EasyPermissions.PermissionCallbacks)) permissionCallbacks = o;
                if (JniRuntime.IsInstanceOf(o, EasyPermissions.RationaleCallbacks)) rationaleCallbacks = o;
            }
            var builder = theme > 0 ? new AlertDialog.Builder(activity, theme) : new AlertDialog.Builder(activity);
            showing = builder.SetCancelable(false)
                .SetPositiveButton(positiveButton, (s, e) =>
                {
                    if (rationaleCallbacks != null) JniRuntime.Invoke(rationaleCallbacks, "onRationaleAccepted", "(I)V", requestCode);
                    var helper = host is AndroidX.Fragment.App.Fragment f ? PermissionHelper.newInstance(f) : PermissionHelper.newInstance(activity);
                    helper.directRequestPermissions(requestCode, perms);
                })
                .SetNegativeButton(negativeButton, (s, e) =>
                {
                    if (rationaleCallbacks != null) JniRuntime.Invoke(rationaleCallbacks, "onRationaleDenied", "(I)V", requestCode);
                    if (permissionCallbacks != null) JniRuntime.Invoke(permissionCallbacks, "onPermissionsDenied", "(ILjava/util/List;)V", requestCode, new List<object>(perms));
                })
                .SetMessage(rationale)
                .Create();
            showing.Show();
        }
    }
}
