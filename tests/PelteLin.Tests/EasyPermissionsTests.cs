/*
 * Tests the EasyPermissions binding through its example MainActivity on a Host.Phone. Tapping the
 * camera button starts a request, "allow" and "deny" answer the system prompt, and txtResult shows
 * the outcome. The sequence covered runs as follows: the first request shows the system prompt;
 * after one denial a rationale dialog comes first; after a second denial the permission counts as
 * permanently denied and later taps show no dialog. PermissionHelper and a Fragment whose
 * OnRequestPermissionsResult forwards to EasyPermissions are also covered.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content.PM;
using EasyPermissionsExample;
using Pub.DevRel.EasyPermissionsLib;
using Pub.DevRel.EasyPermissionsLib.Helpers;
using Xunit;

namespace PelteLin.Tests
{
    using MainActivity = EasyPermissionsExample.MainActivity;

    /// <summary>The EasyPermissions binding (001_Pub) on the stand-in, driven through its example activity.</summary>
    public class EasyPermissionsTests
    {
        const string CAMERA = MainActivity.CAMERA;
        readonly Host.Phone phone = new Host.Phone(typeof(MainActivity).Assembly);
        readonly MainActivity activity;

        public EasyPermissionsTests() { activity = (MainActivity)phone.Start(typeof(MainActivity)); }

        /// <summary>
        /// Result reads the example's output text. Prompt is the title of the only open dialog, or
        /// null when none is open. SingleOrDefault throws if two dialogs are open.
        /// </summary>
        string Result => ((Android.Widget.TextView)phone.Find("txtResult")).Text;
        string Prompt => phone.Dialogs.SingleOrDefault()?.TitleText;

        [Fact]
        public void AskAndAllowGrants()
        {
            phone.Execute("tap btnCamera");
            Assert.Equal("권한 요청", Prompt);
            phone.Execute("allow");
            Assert.Equal("허용됨: " + CAMERA, Result);
            // After "allow", HasPermissions must agree with the text the activity showed.
            Assert.True(EasyPermissions.HasPermissions(activity, CAMERA));
        }

        [Fact]
        public void AskingForAGrantedPermissionGrantsAtOnce()
        {
            phone.Execute("tap btnCamera");
            phone.Execute("allow");
            // Once granted, a second tap must skip every dialog and report granted straight away.
            phone.Execute("tap btnCamera");
            Assert.Empty(phone.Dialogs);
            Assert.Equal("허용됨: " + CAMERA, Result);
        }

        [Fact]
        public void AskAndDenyReportsDenied()
        {
            phone.Execute("tap btnCamera");
            phone.Execute("deny");
            Assert.Equal("거부됨: " + CAMERA, Result);
            Assert.True(EasyPermissions.SomePermissionDenied(activity, CAMERA));
            // A single denial counts as denied but not as permanent, which is why the next request
            // can still ask.
            Assert.False(EasyPermissions.PermissionPermanentlyDenied(activity, CAMERA));
        }

        [Fact]
        public void AfterADenialTheRationaleShowsAndRefusingItReportsDenied()
        {
            phone.Execute("tap btnCamera");
            phone.Execute("deny");
            phone.Execute("tap btnCamera");
            // After one denial the next tap shows the rationale message before any system prompt.
            Assert.Equal("사진을 찍으려면 카메라 권한이 필요합니다.", phone.Dialogs.Single().MessageText);
            // Refusing the rationale closes it and reports denied without reaching the system
            // prompt.
            phone.Execute("press 취소");
            Assert.Empty(phone.Dialogs);
            Assert.Equal("거부됨: " + CAMERA, Result);
            phone.Execute("tap btnCamera");
            // Accepting the rationale leads on to the system prompt, and "allow" then grants.
            phone.Execute("press 확인");
            Assert.Equal("권한 요청", Prompt);
            phone.Execute("allow");
            Assert.Equal("허용됨: " + CAMERA, Result);
        }

        [Fact]
        public void ASecondDenialIsPermanent()
        {
            phone.Execute("tap btnCamera");
            phone.Execute("deny");
            // A request built with custom button texts, whose labels are checked on the rationale
            // dialog that follows.
            phone.Do(() => EasyPermissions.RequestPermissions(new PermissionRequest.Builder(activity, MainActivity.RC_CAMERA, CAMERA)
                .SetRationale("카메라가 필요합니다").SetPositiveButtonText("네").SetNegativeButtonText("아니요").Build()));
            Assert.Equal(new[] { "네", "아니요" }, phone.Dialogs.Single().Buttons.Select(b => b.text));
            phone.Execute("press 네");
            // A second deny of the same permission makes it permanent, and the result text gains
            // the never-ask suffix.
            phone.Execute("deny");
            Assert.True(EasyPermissions.PermissionPermanentlyDenied(activity, CAMERA));
            Assert.EndsWith("(다시 묻지 않음: 설정에서 허용하세요)", Result);
            phone.Execute("tap btnCamera");
            // Once the permission is permanent, a tap opens no dialog and goes straight to denied.
            Assert.Empty(phone.Dialogs);
            Assert.StartsWith("거부됨", Result);
        }

        [Fact]
        public void PermissionHelperForAnActivity()
        {
            var helper = PermissionHelper.NewInstance(activity);
            // The helper's request is answered by "deny" like any other request. Its own
            // SomePermissionDenied and SomePermissionPermanentlyDenied then report one plain
            // denial.
            phone.Do(() => helper.RequestPermissions("이유", "예", "아니오", -1, 7, CAMERA));
            phone.Execute("deny");
            Assert.True(helper.SomePermissionDenied(CAMERA));
            Assert.False(helper.SomePermissionPermanentlyDenied(new List<string> { CAMERA }));
            phone.Do(() => helper.RequestPermissions("이유", "예", "아니오", -1, 7, CAMERA));
            // After that denial, the helper's next request shows the rationale it was given as the
            // dialog message.
            Assert.Equal("이유", phone.Dialogs.Single().MessageText);
        }

        [Fact]
        public void PermissionHelperForAFragment()
        {
            var fragment = new CameraFragment();
            phone.Do(() => fragment.Attach(activity, null));
            // The fragment asks with request code 9, the only code its callback records.
            phone.Do(() => EasyPermissions.RequestPermissions(fragment, "이유", 9, CAMERA));
            phone.Execute("allow");
            Assert.Equal(new[] { CAMERA }, fragment.Granted);
            // The activity's result text stays empty, which shows the answer reached the fragment
            // and not the activity.
            Assert.Equal("", Result);
        }

        /// <summary>
        /// Forwards the system result to EasyPermissions so that the fragment's own callbacks
        /// receive it.
        /// </summary>
        class CameraFragment : AndroidX.Fragment.App.Fragment, EasyPermissions.IPermissionCallbacks
        {
            public IList<string> Granted;
            /// <summary>
            /// EasyPermissions takes the grant results as ints, so each Permission value is cast.
            /// </summary>
            public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
                => EasyPermissions.OnRequestPermissionsResult(requestCode, permissions, grantResults.Select(g => (int)g).ToArray(), this);
            public void OnPermissionsGranted(int requestCode, IList<string> perms) { if (requestCode == 9) Granted = perms; }
            public void OnPermissionsDenied(int requestCode, IList<string> perms) { }
        }
    }
}
