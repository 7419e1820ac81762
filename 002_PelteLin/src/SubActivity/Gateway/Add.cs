using Android.App;
using PelteLin.Common;
using PelteLin.SubActivity.Fragments;

namespace PelteLin.SubActivity.Gateway
{
    /// <summary>
    /// - 게이트웨이 등록 마법사 (Gateway.List 의 "+" 와 행 선택이 연다): 등록 페이지 AddControllerRegister
    /// </summary>
    [Activity(Label = "Add")]
    public class Add : WizardHost
    {
        private AddControllerRegister mPage;

        protected override AndroidX.Fragment.App.Fragment CreatePage()
        {
            BeanFactory.Current.add = this;
            return mPage = new AddControllerRegister(string.Empty, 0);
        }

        protected override void PageSelected()
        {
            mPage.PageSelected();
        }
    }
}
