using System.Threading.Tasks;
using Android.App;
using PelteLin.Common;
using Xunit;

namespace PelteLin.Tests
{
    /// <summary>The app's shared code (Common/FuncSystem.cs, FuncWidgets.cs) on the stand-in phone.</summary>
    public class CommonTests
    {
        readonly Host.Phone phone = new Host.Phone(typeof(PelteLin.Resource).Assembly);
        readonly Activity activity;

        public CommonTests() { activity = phone.Start(typeof(Activity)); }

        [Theory]
        [InlineData("+821012345678", "01012345678")]
        [InlineData("01012345678", "01012345678")]
        public void PhoneInfoTakesTheNumberInItsLocalForm(string line1, string expected)
        {
            phone.Settings["phone"] = line1;
            Assert.True(FuncSystem.getPhoneInfo(activity));
            Assert.Equal(expected, BeanFactory.PhoneInfo.PhoneNumber);
            // No app may read the IMEI: the Android id stands in for it.
            Assert.Equal(phone.Settings["android_id"], BeanFactory.PhoneInfo.IMEI);
        }

        [Theory]
        [InlineData("", "farmer01", true)]
        [InlineData("http://127.0.0.1:1/RemoteShop/RemoteShop2_v1", "", true)]
        [InlineData("http://127.0.0.1:1/RemoteShop/RemoteShop2_v1", "farmer01", false)]
        public void AppRestartsWhenTheServerAddressOrTheUserIsMissing(string server, string user, bool restarts)
        {
            string oldServer = FuncHttpUtilManager.url_prex, oldUser = BeanFactory.User.UserID;
            try
            {
                FuncHttpUtilManager.url_prex = server;
                BeanFactory.User.UserID = user;
                bool restarted = false;
                phone.Do(() => restarted = FuncSystem.IsRestartApp(activity));
                Assert.Equal(restarts, restarted);
                if (!restarts) Assert.Same(activity, phone.Top);
            }
            finally { FuncHttpUtilManager.url_prex = oldServer; BeanFactory.User.UserID = oldUser; }
        }

        [Fact]
        public void NumberDialogGivesTheTypedNumberOnOk()
        {
            Task<int> ok = null;
            phone.Do(() => ok = FuncWidgets.AlertNumberAsync(activity, "데이터 등록", "값", -32765, 65535, 3));
            Assert.Equal("3", ((Android.Widget.EditText)phone.TopDialog.View).Text);
            phone.Execute("dtype 1234");
            phone.Execute("press 확인");
            Assert.True(ok.IsCompleted);
            Assert.Equal(1234, ok.Result);
        }
    }
}
