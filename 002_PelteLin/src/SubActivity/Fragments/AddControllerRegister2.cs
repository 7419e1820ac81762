/*
 * Runs the last page of a second board-setup pager hosted by BeanFactory.Current.add2, following
 * the same search flow as AddControllerRegister. It waits for the phone's network, polls the
 * gateway search API with the board's MAC and loads the result into a spinner. On success it only
 * shows a notice and closes the activity with Result.Ok; it makes no registration call. The Next
 * button skips the search entirely and closes the activity after a confirmation dialog. Init has
 * to have run through OnCreateView before PageSelected, which uses the progress views directly.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net.Wifi;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using PelteLin.Common;
using PelteLin.Models;
using PelteLin.REST;

namespace PelteLin.SubActivity.Fragments
{
    public class AddControllerRegister2 : Fragment
    {
        private View mView;
        private LinearLayout layProgressBar;
        private LinearLayout layMac;
        private TextView txtProgressBar;
        private TextView txtTitle;
        private Button btnRefresh;
        private Button btn_next;
        private Button btn_prev;

        private Spinner mCboMac;
        private Spinner mCboRMCT;
        private Spinner mCboSSID;
        private EditText edtControllerName;

        private AddControllerRegister2 mThisFragment;
        private string mURL = string.Empty;
        /// <summary>
        /// Page index inside the owning pager; failures move to mCurrentPage - 1, so the default of
        /// 1 goes back to page 0.
        /// </summary>
        private int mCurrentPage = 1;
        private bool isSetupBoard = false;

        public AddControllerRegister2 () : base()
        {
        }

        /// <summary>
        /// Sets the page index used for moving back; pURL is only stored.
        /// </summary>
        public AddControllerRegister2 (string pURL, int pPage) : base()
        {
            mURL = pURL;
            mCurrentPage = pPage;
        }

        public override void OnCreate (Bundle savedInstanceState)
        {
            base.OnCreate (savedInstanceState);
            
        }

        public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Returning the cached view keeps Init from running again and attaching the click
            // handlers twice.
            if (mView != null)
            {
                return mView;
            }

            View view = inflater.Inflate(Resource.Layout.pager_page_register_board2, container, false);
            mView = view;
            mThisFragment = this;
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }

            return view;
        }

        private void Init()
        {
            try
            {
                layProgressBar = (LinearLayout)mView.FindViewById(Resource.Id.layProgressBar);
                layProgressBar.Visibility = ViewStates.Gone;

                layMac = (LinearLayout)mView.FindViewById(Resource.Id.layMac);
                layMac.Visibility = ViewStates.Gone;

                txtProgressBar = (TextView)mView.FindViewById(Resource.Id.txtProgressBar);
                btnRefresh = mView.FindViewById<Button>(Resource.Id.btnRefresh);

                btn_next = mView.FindViewById<Button>(Resource.Id.btn_next);

                mCboMac = (Spinner)mView.FindViewById(Resource.Id.cboMac);
                mCboRMCT = (Spinner)mView.FindViewById(Resource.Id.cboRMCT);
                mCboSSID = (Spinner)mView.FindViewById(Resource.Id.cboRMCT_Wifi);

                edtControllerName = (EditText)mView.FindViewById(Resource.Id.txtControllerName);
                edtControllerName.SetSelectAllOnFocus(true);

                // The Next button gets a completion label because here it closes the activity
                // instead of moving to another page.
                btn_next.Text = "완료";
                btn_next.Click += Btn_next_Click;
                btnRefresh.Click += BtnRefresh_Click;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        private void BtnRefresh_Click(object sender, EventArgs e)
        {
            PageSelected();
        }

        /// <summary>
        /// async void, so callers cannot await it; exceptions are caught inside and end with an
        /// error alert and a move back one page.
        /// </summary>
        public async void PageSelected ()
        {
            try
            {
                layProgressBar.Visibility = ViewStates.Visible;
                txtProgressBar.Text = "기기명이 나타날때까지 시간이 (Max 60초)  걸릴 수 있습니다. 기기명 노출이 안될 시 새로고침 버튼을 눌러주세요.";
                bool ret = await FindStandbyController();

                // The refresh result does not affect the outcome here; only the search result in
                // ret decides success.
                bool retRefresh = await RefreshList();
                if (!retRefresh)
                    retRefresh = await RefreshList();

                layProgressBar.Visibility = ViewStates.Gone;

                // On a failed search the user is sent back a page, and the return skips the
                // success notice.
                if (!ret)
                {
                    await FuncLog.AlertAsync(BeanFactory.Current.add2, "접속 오류", "게이트웨이 ICT서버 접속 실패\r\n\r\n인터넷 접속 정보가 잘못되었거나 네트워크 연결 상태가 좋지 않습니다.\r\n\r\n네트워크 연결 상태를 확인해주세요.");
                    BeanFactory.Current.add2.MovePage(mCurrentPage - 1);
                    return;
                }

                FuncSystem.Vibrator(BeanFactory.Current.add2);
                await FuncLog.AlertAsync(BeanFactory.Current.add2, "알림", "인터넷 정보가 정상적으로 등록 되었습니다.");

                // SetResult and Finish run only after the task from AlertAsync completes.
                BeanFactory.Current.add2.SetResult(Result.Ok);
                BeanFactory.Current.add2.Finish();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
                layProgressBar.Visibility = ViewStates.Gone;
                await FuncLog.AlertAsync(BeanFactory.Current.add2, "에러", "ICT서버와 통신이 원활하지 않습니다. 잠시 후 다시 시도해 주세요.");
                BeanFactory.Current.add2.MovePage(mCurrentPage - 1);
            }

            // Reached after both the success path and the caught-error path; the early return
            // above relies on the hide done before it.
            layProgressBar.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Returns true once the server lists a controller for the board's MAC. Both loops share
        /// one retry counter: the network wait stops after 31 one-second delays, and the search
        /// stops once retry passes 60. If the network comes up at retry 10, the search gets at most
        /// 51 one-second waits.
        /// </summary>
        public async Task<bool> FindStandbyController()
        {
            try
            {
                int retry = 0;
                while (!FuncNetwork.isNetworkAvailableRegister(BeanFactory.Current.add2))
                {
                    if (retry > 30)
                    {
                        FuncLog.ToastShort(BeanFactory.Current.add2, "스마트폰의 네트워크가 불가능한 상태입니다.");
                        return false;
                    }
                    else
                        await Task.Delay(1000);
                    retry++;
                }


                // The first query runs before the loop, so a board the server already knows
                // returns true at once.
                var lstSearch = await DMLGateway.GetSearchControllerAsync(BeanFactory.APConnect.BoardAP.macAddress());

                while (lstSearch.Count <= 0)
                {
                    lstSearch = await DMLGateway.GetSearchControllerAsync(BeanFactory.APConnect.BoardAP.macAddress());
                    if (retry > 60)
                    {
                        FuncLog.ToastShort(BeanFactory.Current.add2, "기기가 접속 되지 않은 상태입니다.");
                        return false;
                    }
                    else
                        await Task.Delay(1000);
                    retry++;
                }

            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills the spinner from a fresh search, and only if it then holds items does it prefill
        /// the controller name.
        /// </summary>
        private async Task<bool> RefreshList()
        {
            try
            {
                bool ret = await getMacAddress(BeanFactory.APConnect.BoardAP.macAddress(), BeanFactory.APConnect.BoardAP.SSID);
                if (!ret)
                    return false;

                if (mCboMac.Adapter.Count > 0)
                {
                    // Characters 6 to 10 of the MAC without dashes: AA-BB-CC-DD-EE-FF gives CCDD.
                    // A shorter MAC throws, which is logged and returns false.
                    edtControllerName.Text = String.Format("{0}", BeanFactory.APConnect.BoardAP.macAddress().Substring(6, 5).Replace("-", ""));

                    return true;
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }

            return false;

        }

        /// <summary>
        /// Closes the activity with Result.Ok once the user confirms, without any network call, so
        /// it does not wait for PageSelected's search.
        /// </summary>
        private void Btn_next_Click(object sender, EventArgs e)
        {
            try
            {
                FuncSystem.Vibrator(BeanFactory.Current.add2);

                AlertDialog.Builder alert = new AlertDialog.Builder(BeanFactory.Current.add2);

                alert.SetMessage(String.Format("{0}기기 인터넷 설정이 완료되었습니다.", ""));
                alert.SetPositiveButton("확인", (senderAlert, args) => {

                    BeanFactory.Current.add2.SetResult(Result.Ok);
                    BeanFactory.Current.add2.Finish();
                });
                alert.Show();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        private void Btn_prev_Click(object sender, EventArgs e)
        {
            FuncSystem.Vibrator(BeanFactory.Current.add2);
            BeanFactory.Current.add2.MovePage(mCurrentPage - 1);
        }

        /// <summary>
        /// Loads the search result for the given MAC into mCboMac by ref and passes ListValue's
        /// result through; an exception gives false.
        /// </summary>
        private async Task<bool> getMacAddress(string pInstallMac, string pControllerName)
        {
            try
            {
                List<NodeGateway> lstSearch = await DMLGateway.GetSearchControllerAsync(pInstallMac);

                return FuncControl.Spinner<NodeGateway>.ListValue(lstSearch, ref mCboMac, mView.Context);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
            return false;
        }

        private void ControlView()
        {
        }

    }
}
