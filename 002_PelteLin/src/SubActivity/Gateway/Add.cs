using System;
using Android.App;
using Android.Net.Wifi;
using Android.OS;
using AndroidX.ViewPager2.Widget;
using PelteLin.Adapters;
using PelteLin.Common;
using PelteLin.SubActivity.Fragments;

namespace PelteLin.SubActivity.Gateway
{
    /// <summary>
    /// - 게이트웨이 등록 마법사 (Gateway.List 의 "+" 와 행 선택이 연다): 등록 페이지 AddControllerRegister
    /// - 앞 단계(보드 AP 선택, 인터넷 정보 입력)는 이 소스에 없으며, 휴대폰 Wi-Fi 가 접속한 AP 를 보드 AP 로 삼는다.
    /// </summary>
    [Activity(Label = "Add")]
    public class Add : AndroidX.AppCompat.App.AppCompatActivity
    {
        private ViewPager2 mViewPager;
        private ViewPager2Adapter mPagerAdapter;
        private AddControllerRegister mPage;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.sub_activity_gateway_wizard);

            try
            {
                BeanFactory.Current.add = this;

                // 보드 AP 와 인터넷(Wi-Fi) 정보: 휴대폰 Wi-Fi 가 접속한 AP
                WifiInfo wifiInfo = ((WifiManager)GetSystemService(WifiService)).ConnectionInfo;
                BeanFactory.APConnect.BoardAP.SSID = wifiInfo.SSID.Trim('"');
                BeanFactory.APConnect.BoardAP.BSSID = wifiInfo.BSSID;
                BeanFactory.APConnect.SSID = BeanFactory.APConnect.BoardAP.SSID;

                mPage = new AddControllerRegister(string.Empty, 0);
                mPagerAdapter = new ViewPager2Adapter(this);
                mPagerAdapter.AddFragment(mPage, "");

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
            private readonly Add myParent;

            public PageChangeCallback(Add pParent)
            {
                myParent = pParent;
            }

            public override void OnPageSelected(int position)
            {
                base.OnPageSelected(position);
                myParent.mPage.PageSelected();
            }
        }
    }
}
