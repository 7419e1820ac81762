// Stand-in for the Java class pub.devrel.easypermissions.PermissionRequest and its Builder (easypermissions
// 3.0.0): what to ask, with the rationale dialog's texts; unset texts get the stand-in's own defaults.
using Android.App;
using Android.Runtime;
using pub.devrel.easypermissions.helper;

namespace pub.devrel.easypermissions
{
    [Register("pub/devrel/easypermissions/PermissionRequest")]
    public sealed class PermissionRequest
    {
        readonly PermissionHelper mHelper;
        readonly string[] mPerms;
        readonly int mRequestCode;
        readonly string mRationale;
        readonly string mPositiveButtonText;
        readonly string mNegativeButtonText;
        readonly int mTheme;

        PermissionRequest(PermissionHelper helper, string[] perms, int requestCode, string rationale, string positiveButtonText, string negativeButtonText, int theme)
        {
            mHelper = helper;
            mPerms = (string[])perms.Clone();
            mRequestCode = requestCode;
            mRationale = rationale;
            mPositiveButtonText = positiveButtonText;
            mNegativeButtonText = negativeButtonText;
            mTheme = theme;
        }

        public PermissionHelper getHelper() => mHelper;
        public string[] getPerms() => (string[])mPerms.Clone();
        public int getRequestCode() => mRequestCode;
        public string getRationale() => mRationale;
        public string getPositiveButtonText() => mPositiveButtonText;
        public string getNegativeButtonText() => mNegativeButtonText;
        public int getTheme() => mTheme;

        [Register("pub/devrel/easypermissions/PermissionRequest$Builder")]
        public sealed class Builder
        {
            readonly PermissionHelper mHelper;
            readonly int mRequestCode;
            readonly string[] mPerms;
            string mRationale;
            string mPositiveButtonText;
            string mNegativeButtonText;
            /// <summary>
            /// Always -1 here, since this Builder lacks the library's setTheme, so the rationale
            /// dialog keeps the default theme.
            /// </summary>
            readonly int mTheme = -1;

            [Register(".ctor", "(Landroid/app/Activity;I[Ljava/lang/String;)V", "")]
            public Builder(Activity activity, int requestCode, string[] perms)
            {
                mHelper = PermissionHelper.newInstance(activity);
                mRequestCode = requestCode;
                mPerms = perms;
            }

            [Register(".ctor", "(Landroidx/fragment/app/Fragment;I[Ljava/lang/String;)V", "")]
            public Builder(AndroidX.Fragment.App.Fragment fragment, int requestCode, string[] perms)
            {
                mHelper = PermissionHelper.newInstance(fragment);
                mRequestCode = requestCode;
                mPerms = perms;
            }

            [Register("setRationale", "(Ljava/lang/String;)Lpub/devrel/easypermissions/PermissionRequest$Builder;", "")]
            public Builder setRationale(string rationale) { mRationale = rationale; return this; }

            [Register("setPositiveButtonText", "(Ljava/lang/String;)Lpub/devrel/easypermissions/PermissionRequest$Builder;", "")]
            public Builder setPositiveButtonText(string positiveButtonText) { mPositiveButtonText = positiveButtonText; return this; }

            [Register("setNegativeButtonText", "(Ljava/lang/String;)Lpub/devrel/easypermissions/PermissionRequest$Builder;", "")]
            public Builder setNegativeButtonText(string negativeButtonText) { mNegativeButtonText = negativeButtonText; return this; }

            /// <summary>Fills what was not set with a plain Korean rationale and 확인 / 취소, as the app's dialogs read.</summary>
            [Register("build", "()Lpub/devrel/easypermissions/PermissionRequest;", "")]
            public PermissionRequest build()
            {
                // The library reads these defaults from string resources, its own rationale text
                // and the platform's OK and Cancel, so they follow the device language; here they
                // are fixed Korean texts.
                mRationale ??= "이 기능을 사용하려면 권한을 허용해 주세요.";
                mPositiveButtonText ??= "확인";
                mNegativeButtonText ??= "취소";
                return new PermissionRequest(mHelper, mPerms, mRequestCode, mRationale, mPositiveButtonText, mNegativeButtonText, mTheme);
            }
        }
    }
}
