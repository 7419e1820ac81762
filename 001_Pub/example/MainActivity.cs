/*
 * A launcher activity with one button that asks for the camera permission through the
 * EasyPermissions library and shows the outcome in a text view. The button handler writes a
 * pending message and calls RequestPermissions with RC_CAMERA and a rationale text. The platform's
 * answer arrives in OnRequestPermissionsResult, which hands it to the library along with this
 * activity. The library then reports back through the grant, deny and rationale callbacks this
 * class implements, which update the text or show a toast.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Pub.DevRel.EasyPermissionsLib;

namespace EasyPermissionsExample
{
    /// <summary>
    /// Asks for the camera through EasyPermissions and shows what the callbacks report.
    /// </summary>
    [Activity(Label = "EasyPermissions 예제", MainLauncher = true)]
    public class MainActivity : Activity, EasyPermissions.IPermissionCallbacks, EasyPermissions.IRationaleCallbacks
    {
        #region 변수
        /// <summary>
        /// Passed with the request and returned as requestCode in every callback; the callbacks do
        /// not check it because this activity makes only one kind of request.
        /// </summary>
        public const int RC_CAMERA = 123;
        /// <summary>
        /// The platform permission name, passed as the library's params list of permissions.
        /// </summary>
        public const string CAMERA = "android.permission.CAMERA";
        TextView mTxtResult;
        #endregion

        #region 생성
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_main);
            // Looked up before the click handler is attached, so every callback that writes to it
            // finds it set.
            mTxtResult = FindViewById<TextView>(Resource.Id.txtResult);
            FindViewById<Button>(Resource.Id.btnCamera).Click += (s, e) =>
            {
                mTxtResult.Text = "권한 요청 중";
                EasyPermissions.RequestPermissions(this, "사진을 찍으려면 카메라 권한이 필요합니다.", RC_CAMERA, CAMERA);
            };
        }
        #endregion

        #region 권한 결과
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            // The library takes plain int results, so each Permission value is cast to its int
            // code; this activity is passed as the object that receives the grant and deny
            // callbacks.
            EasyPermissions.OnRequestPermissionsResult(requestCode, permissions, grantResults.Select(g => (int)g).ToArray(), this);
        }

        public void OnPermissionsGranted(int requestCode, IList<string> perms)
        {
            mTxtResult.Text = "허용됨: " + string.Join(", ", perms);
        }

        public void OnPermissionsDenied(int requestCode, IList<string> perms)
        {
            mTxtResult.Text = "거부됨: " + string.Join(", ", perms);
            // When the user has chosen not to be asked again, requesting again cannot show the
            // dialog, so the text adds a hint to allow the permission in the settings.
            if (EasyPermissions.SomePermissionPermanentlyDenied(this, perms))
                mTxtResult.Text += " (다시 묻지 않음: 설정에서 허용하세요)";
        }

        public void OnRationaleAccepted(int requestCode)
        {
            Toast.MakeText(this, "설명을 확인했습니다", ToastLength.Short).Show();
        }

        public void OnRationaleDenied(int requestCode)
        {
            Toast.MakeText(this, "설명을 거절했습니다", ToastLength.Short).Show();
        }
        #endregion
    }
}
