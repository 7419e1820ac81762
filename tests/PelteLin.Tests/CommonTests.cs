/*
 * Runs the app's shared helpers on a Host.Phone: phone-number reading into BeanFactory.PhoneInfo,
 * the restart check, the async input dialogs, keyboard hiding and push grouping. Each test starts
 * the call inside phone.Do, answers any dialog with console commands through phone.Execute, and
 * then reads the Task the dialog handed back. Tests that change statics such as url_prex or
 * BeanFactory.User save them first and restore them in finally, because statics outlive the
 * per-test class instance. For the cancel tests, a dialog must complete with a marker value
 * instead of staying pending: int.MinValue, double.MinValue, an empty string or null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Views.InputMethods;
using Android.Widget;
using PelteLin.Common;
using PelteLin.Models;
using Xunit;

namespace PelteLin.Tests
{
    /// <summary>The app's shared code (Common/FuncSystem.cs, FuncWidgets.cs) on the stand-in phone.</summary>
    public class CommonTests
    {
        /// <summary>
        /// The phone is built from the assembly that holds the app's Resource class, so the app's
        /// own resources are the ones loaded.
        /// </summary>
        readonly Host.Phone phone = new Host.Phone(typeof(PelteLin.Resource).Assembly);
        readonly Activity activity;

        /// <summary>
        /// xUnit makes a new instance of the class for each test, so every test gets its own phone
        /// with a plain Activity started on it.
        /// </summary>
        public CommonTests() { activity = phone.Start(typeof(Activity)); }

        /// <summary>
        /// Both cases expect the local form: a +82 country prefix is replaced by a leading 0, and a
        /// number already in local form passes through unchanged.
        /// </summary>
        [Theory]
        [InlineData("+821012345678", "01012345678")]
        [InlineData("01012345678", "01012345678")]
        public void PhoneInfoTakesTheNumberInItsLocalForm(string line1, string expected)
        {
            // The "phone" setting is what getPhoneInfo reads as the line number.
            phone.Settings["phone"] = line1;
            // getPhoneInfo reports success as true and fills BeanFactory.PhoneInfo, which the next
            // two asserts read.
            Assert.True(FuncSystem.getPhoneInfo(activity));
            Assert.Equal(expected, BeanFactory.PhoneInfo.PhoneNumber);
            // No app may read the IMEI: the Android id stands in for it.
            Assert.Equal(phone.Settings["android_id"], BeanFactory.PhoneInfo.IMEI);
        }

        /// <summary>
        /// Restart is expected when either the server prefix or the user id is empty. Only the case
        /// with both set keeps the app where it is.
        /// </summary>
        [Theory]
        [InlineData("", "farmer01", true)]
        [InlineData("http://127.0.0.1:1/RemoteShop/RemoteShop2_v1", "", true)]
        [InlineData("http://127.0.0.1:1/RemoteShop/RemoteShop2_v1", "farmer01", false)]
        public void AppRestartsWhenTheServerAddressOrTheUserIsMissing(string server, string user, bool restarts)
        {
            // Both values are static, so they are saved here and put back in finally for later
            // tests.
            string oldServer = FuncHttpUtilManager.url_prex, oldUser = BeanFactory.User.UserID;
            try
            {
                FuncHttpUtilManager.url_prex = server;
                BeanFactory.User.UserID = user;
                bool restarted = false;
                // The result is captured through the closure because phone.Do returns nothing the
                // test uses.
                phone.Do(() => restarted = FuncSystem.IsRestartApp(activity));
                Assert.Equal(restarts, restarted);
                // With no restart, the same activity must still be on top, so nothing was launched
                // over it.
                if (!restarts) Assert.Same(activity, phone.Top);
            }
            finally { FuncHttpUtilManager.url_prex = oldServer; BeanFactory.User.UserID = oldUser; }
        }

        [Fact]
        public void NumberDialogGivesTheTypedNumberOnOk()
        {
            Task<int> ok = null;
            // The arguments are title, label, minimum -32765, maximum 65535 and initial value 3.
            // The field shows that initial value as text before anything is typed.
            phone.Do(() => ok = FuncWidgets.AlertNumberAsync(activity, "데이터 등록", "값", -32765, 65535, 3));
            Assert.Equal("3", ((Android.Widget.EditText)phone.TopDialog.View).Text);
            // "dtype" types into the dialog's field, and "press" taps a dialog button by its
            // label.
            phone.Execute("dtype 1234");
            phone.Execute("press 확인");
            // The task is already complete when the press returns, so Result does not block.
            Assert.True(ok.IsCompleted);
            Assert.Equal(1234, ok.Result);
        }

        [Fact]
        public void NumberDialogsTakeOnlyNumbersSignedOrNot()
        {
            Task<int> number = null;
            phone.Do(() => number = FuncWidgets.AlertNumberAsync(activity, "데이터 등록", "값", -32765, 65535, 3));
            // "-12ab" comes back as -12: the letters are dropped and the leading minus is kept.
            phone.Execute("dtype -12ab");
            phone.Execute("press 확인");
            Assert.Equal(-12, number.Result);

            Task<int[]> pair = null;
            phone.Do(() => pair = FuncWidgets.AlertNumberAsync_Value2(activity, "범위", "값", "최소", -100, 100, 1, "최대", -100, 100, 2));
            // With two fields, the number after "dtype" picks which one gets the text. "-5x" and
            // "7y" give the pair {-5, 7}.
            phone.Execute("dtype 0 -5x");
            phone.Execute("dtype 1 7y");
            phone.Execute("press 확인");
            Assert.Equal(new[] { -5, 7 }, pair.Result);

            Task<double> real = null;
            phone.Do(() => real = FuncWidgets.AlertDoubleAsync(activity, "보정값", "값", -10, 10, 0));
            // The double dialog keeps the minus and the decimal point, so "-1.5c" gives -1.5.
            phone.Execute("dtype -1.5c");
            phone.Execute("press 확인");
            Assert.Equal(-1.5, real.Result);
        }

        /// <summary>
        /// Both the dialog's cancel button and the back key must end each dialog with its no-value
        /// marker.
        /// </summary>
        [Theory]
        [InlineData("press 취소")]
        [InlineData("back")]
        public void CancelledDialogsAnswerWithNoValue(string cancel)
        {
            Task<int> number = null;
            phone.Do(() => number = FuncWidgets.AlertNumberAsync(activity, "데이터 등록", "값", -32765, 65535, 3));
            phone.Execute(cancel);
            Assert.True(number.IsCompleted);
            Assert.Equal(int.MinValue, number.Result);

            Task<int[]> pair = null;
            phone.Do(() => pair = FuncWidgets.AlertNumberAsync_Value2(activity, "범위", "값", "최소", -100, 100, 1, "최대", -100, 100, 2));
            phone.Execute(cancel);
            Assert.True(pair.IsCompleted);
            Assert.Equal(new[] { int.MinValue, int.MinValue }, pair.Result);

            Task<double> real = null;
            phone.Do(() => real = FuncWidgets.AlertDoubleAsync(activity, "보정값", "값", -10, 10, 0));
            phone.Execute(cancel);
            Assert.True(real.IsCompleted);
            Assert.Equal(double.MinValue, real.Result);

            Task<string> text = null;
            phone.Do(() => text = FuncWidgets.AlertStringAsync(activity, "이름", "이름 입력", "값", "하우스", Android.Text.InputTypes.ClassText));
            phone.Execute(cancel);
            Assert.True(text.IsCompleted);
            Assert.Equal("", text.Result);

            Task<NodeCode> code = null;
            // Two codes are offered with "B" passed as the last argument. Cancelling must still
            // yield null whatever was preselected.
            var codes = new List<NodeCode> { new NodeCode { codeValue = "A", codeValue2 = "가" }, new NodeCode { codeValue = "B", codeValue2 = "나" } };
            phone.Do(() => code = FuncWidgets.AlertListNodeCodeAsync(activity, "선택", "값", codes, "B"));
            phone.Execute(cancel);
            Assert.True(code.IsCompleted);
            Assert.Null(code.Result);
            // No dialog may be left on screen after the last cancel.
            Assert.Null(phone.TopDialog);
        }

        [Fact]
        public void HidingTheKeyboardLeavesItHidden()
        {
            // After OK, the keyboard the number dialog may have raised must be down.
            phone.Do(() => FuncWidgets.AlertNumberAsync(activity, "데이터 등록", "값", -32765, 65535, 3));
            phone.Execute("press 확인");
            Assert.False(InputMethodManager.Showing);

            var field = new EditText(activity);
            phone.Do(() => activity.SetContentView(field));
            // The activity overload is checked first, with the field set as the content view.
            phone.Do(() => FuncSystem.hideSoftKeyboard(activity, field));
            Assert.False(InputMethodManager.Showing);
            // The cast to View selects the View overload of hideSoftKeyboard, so the test
            // exercises the second entry point.
            phone.Do(() => FuncSystem.hideSoftKeyboard((Android.Views.View)field, field));
            Assert.False(InputMethodManager.Showing);
        }

        /// <summary>
        /// The push has no kind_id. The test expects one ordinary notification with the title next
        /// to exactly one group summary, not just the summary.
        /// </summary>
        [Fact]
        public void PushWithoutAKindKeepsItsNotificationBesideTheSummary()
        {
            var oldUser = BeanFactory.User;
            try
            {
                // The current user gets the push's user_id and has auto alarm on. The old user is
                // put back in finally.
                BeanFactory.User = new BeanFactory.UserInfo { UserID = "farmer01", UserAuth = new NodeUserAuth { IsAutoAlarm = true } };
                phone.Execute("push title=문 열림 body=창고 user_id=farmer01 group_id=G0001 alarm=N");
                Assert.Contains(phone.Notifications.Values, n => n.Title == "문 열림" && !n.GroupSummary);
                Assert.Single(phone.Notifications.Values, n => n.GroupSummary);
            }
            finally { BeanFactory.User = oldUser; }
        }
    }
}
