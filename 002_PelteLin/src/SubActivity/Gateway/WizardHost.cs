using System;
using Android.Net.Wifi;
using Android.OS;
using AndroidX.ViewPager2.Widget;
using PelteLin.Adapters;
using PelteLin.Common;

namespace PelteLin.SubActivity.Gateway
{
    /// <summary>
    /// - 게이트웨이 마법사 화면(Add, NetworkSetting)의 공통: 페이지 하나를 보여 주고 MovePage 로 이동한다.
    /// - 앞 단계(보드 AP 선택, 인터넷 정보 입력)는 이 소스에 없으며, 휴대폰 Wi-Fi 가 접속한 AP 를 보드 AP 로 삼는다.
    /// </summary>
    public abstract class WizardHost : AndroidX.AppCompat.App.AppCompatActivity
    {
        private ViewPager2 mViewPager;
        private ViewPager2Adapter mPagerAdapter;

        /// <summary>
        /// BeanFactory.Current 에 자신을 넣고, 보여 줄 페이지를 만든다.
        /// </summary>
        protected abstract AndroidX.Fragment.App.Fragment CreatePage();

        /// <summary>
        /// 페이지가 보일 때 페이지의 PageSelected 를 부른다.
        /// </summary>
        protected abstract void PageSelected();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.sub_activity_gateway_wizard);

            try
            {
                // 보드 AP 와 인터넷(Wi-Fi) 정보: 휴대폰 Wi-Fi 가 접속한 AP
                WifiInfo wifiInfo = ((WifiManager)GetSystemService(WifiService)).ConnectionInfo;
                BeanFactory.APConnect.BoardAP.SSID = wifiInfo.SSID.Trim('"');
                BeanFactory.APConnect.BoardAP.BSSID = wifiInfo.BSSID;
                BeanFactory.APConnect.SSID = BeanFactory.APConnect.BoardAP.SSID;

                mPagerAdapter = new ViewPager2Adapter(this);
                mPagerAdapter.AddFragment(CreatePage(), "");

                mViewPager = FindViewById<ViewPager2>(Resource.Id.pagerWizard);
                mViewPager.RegisterOnPageChangeCallback(new PageChangeCallback(this));
                mViewPager.Adapter = mPagerAdapter;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// 페이지 이동, 첫 페이지 이전은 화면을 닫는다.
        /// </summary>
        public void MovePage(int pPage = 0)
        {
            if (pPage < 0)
            {
                this.Finish();
                return;
            }

            mViewPager.CurrentItem = pPage;
        }

        private class PageChangeCallback : ViewPager2.OnPageChangeCallback
        {
            private readonly WizardHost myParent;

            public PageChangeCallback(WizardHost pParent)
            {
                myParent = pParent;
            }

            public override void OnPageSelected(int position)
            {
                base.OnPageSelected(position);
                myParent.PageSelected();
            }
        }
    }
}
