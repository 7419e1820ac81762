// Stand-in for the Java class pub.devrel.easypermissions.EasyPermissions (easypermissions 3.0.0), written
// from the binding's calls and the library's documented behaviour: it checks and asks for permissions on
// the Android stand-in and reports the results to the receivers' PermissionCallbacks.
using System.Collections;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Java.Interop;
using pub.devrel.easypermissions.helper;

namespace pub.devrel.easypermissions
{
    [Register("pub/devrel/easypermissions/EasyPermissions")]
    public class EasyPermissions
    {
        internal const string PermissionCallbacks = "pub/devrel/easypermissions/EasyPermissions$PermissionCallbacks";
        internal const string RationaleCallbacks = "pub/devrel/easypermissions/EasyPermissions$RationaleCallbacks";

        [Register(".ctor", "()V", "")]
        public EasyPermissions() { }

        [Register("hasPermissions", "(Landroid/content/Context;[Ljava/lang/String;)Z", "")]
        public static bool hasPermissions(Context context, string[] perms)
        {
            if (context == null) throw new System.ArgumentException("Can't check permissions for null context");
            // Unlike the library, there is no shortcut that returns true below Android 6.0; Build
            // here always reports Android 13.
            foreach (var perm in perms)
                if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(context, perm) != Permission.Granted) return false;
            return true;
        }

        [Register("requestPermissions", "(Landroid/app/Activity;Ljava/lang/String;I[Ljava/lang/String;)V", "")]
        public static void requestPermissions(Activity host, string rationale, int requestCode, string[] perms)
            => requestPermissions(new PermissionRequest.Builder(host, requestCode, perms).setRationale(rationale).build());

        [Register("requestPermissions", "(Landroidx/fragment/app/Fragment;Ljava/lang/String;I[Ljava/lang/String;)V", "")]
        public static void requestPermissions(AndroidX.Fragment.App.Fragment host, string rationale, int requestCode, string[] perms)
            => requestPermissions(new PermissionRequest.Builder(host, requestCode, perms).setRationale(rationale).build());

        [Register("requestPermissions", "(Lpub/devrel/easypermissions/PermissionRequest;)V", "")]
        public static void requestPermissions(PermissionRequest request)
        {
            if (hasPermissions(request.getHelper().getContext(), request.getPerms()))
            {
                notifyAlreadyHasPermissions(request.getHelper().getHost(), request.getRequestCode(), request.getPerms());
                return;
            }
            request.getHelper().requestPermissions(request.getRationale(), request.getPositiveButtonText(), request.getNegativeButtonText(), request.getTheme(), request.getRequestCode(), request.getPerms());
        }

        [Register("onRequestPermissionsResult", "(I[Ljava/lang/String;[I[Ljava/lang/Object;)V", "")]
        public static void onRequestPermissionsResult(int requestCode, string[] permissions, int[] grantResults, object[] receivers)
        {
            var granted = new List<object>();
            var denied = new List<object>();
            for (int i = 0; i < permissions.Length; i++)
                (grantResults[i] == (int)Permission.Granted ? granted : denied).Add(permissions[i]);
            // @AfterPermissionGranted methods are found by Java reflection on the receiver's Java class; a
            // managed receiver's class carries no Java annotations, so only the callbacks below reach it.
            foreach (var receiver in receivers)
            {
                if (granted.Count > 0 && JniRuntime.IsInstanceOf(receiver, PermissionCallbacks))
                    JniRuntime.Invoke(receiver, "onPermissionsGranted", "(ILjava/util/List;)V", requestCode, granted);
                if (denied.Count > 0 && JniRuntime.IsInstanceOf(receiver, PermissionCallbacks))
                    JniRuntime.Invoke(receiver, "onPermissionsDenied", "(ILjava/util/List;)V", requestCode, denied);
            }
        }

        static void notifyAlreadyHasPermissions(object receiver, int requestCode, string[] perms)
        {
            var grantResults = new int[perms.Length];
            for (int i = 0; i < grantResults.Length; i++) grantResults[i] = (int)Permission.Granted;
            onRequestPermissionsResult(requestCode, perms, grantResults, new[] { receiver });
        }

        [Register("permissionPermanentlyDenied", "(Landroid/app/Activity;Ljava/lang/String;)Z", "")]
        public static bool permissionPermanentlyDenied(Activity host, string deniedPermission) => PermissionHelper.newInstance(host).permissionPermanentlyDenied(deniedPermission);

        [Register("permissionPermanentlyDenied", "(Landroidx/fragment/app/Fragment;Ljava/lang/String;)Z", "")]
        public static bool permissionPermanentlyDenied(AndroidX.Fragment.App.Fragment host, string deniedPermission) => PermissionHelper.newInstance(host).permissionPermanentlyDenied(deniedPermission);

        [Register("somePermissionDenied", "(Landroid/app/Activity;[Ljava/lang/String;)Z", "")]
        public static bool somePermissionDenied(Activity host, string[] perms) => PermissionHelper.newInstance(host).somePermissionDenied(perms);

        [Register("somePermissionDenied", "(Landroidx/fragment/app/Fragment;[Ljava/lang/String;)Z", "")]
        public static bool somePermissionDenied(AndroidX.Fragment.App.Fragment host, string[] perms) => PermissionHelper.newInstance(host).somePermissionDenied(perms);

        [Register("somePermissionPermanentlyDenied", "(Landroid/app/Activity;Ljava/util/List;)Z", "")]
        public static bool somePermissionPermanentlyDenied(Activity host, IList deniedPermissions) => PermissionHelper.newInstance(host).somePermissionPermanentlyDenied(deniedPermissions);

        [Register("somePermissionPermanentlyDenied", "(Landroidx/fragment/app/Fragment;Ljava/util/List;)Z", "")]
        public static bool somePermissionPermanentlyDenied(AndroidX.Fragment.App.Fragment host, IList deniedPermissions) => PermissionHelper.newInstance(host).somePermissionPermanentlyDenied(deniedPermissions);
    }
}
