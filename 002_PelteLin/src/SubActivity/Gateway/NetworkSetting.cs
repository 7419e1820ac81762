using Android.App;
using PelteLin.Common;
using PelteLin.SubActivity.Fragments;

namespace PelteLin.SubActivity.Gateway
{
    /// <summary>
    /// - 게이트웨이 인터넷 설정 마법사 (대시보드 왼쪽 메뉴가 연다): 인터넷 설정 확인 페이지 AddControllerRegister2
    /// </summary>
    [Activity(Label = "NetworkSetting")]
    public class NetworkSetting : WizardHost
    {
        private AddControllerRegister2 mPage;

        protected override AndroidX.Fragment.App.Fragment CreatePage()
        {
            BeanFactory.Current.add2 = this;
            return mPage = new AddControllerRegister2(string.Empty, 0);
        }

        protected override void PageSelected()
        {
            mPage.PageSelected();
        }
    }
}
