/*
 * Runs the last page of a board-adding pager. PageSelected waits for the phone's network and then
 * polls the gateway search API with the board's MAC until the server lists it. It loads the result
 * into a spinner and registers the first listed gateway with the server. The owning activity is
 * reached through BeanFactory.Current.add, which supplies the dialogs, vibration, page moves and
 * the final SetResult/Finish calls. BeanFactory.APConnect supplies the board's MAC and SSID plus
 * the Wi-Fi credentials, firmware type and network type. Init must have run through OnCreateView
 * before PageSelected, because PageSelected uses the progress views without null checks.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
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
    /// <summary>
    /// PageSelected is public, so the page's search can be started from outside as well as from the
    /// refresh button.
    /// </summary>
    public class AddControllerRegister : Fragment
    {
        private View mView;
        private LinearLayout layProgressBar;
        private LinearLayout layMac;
        private TextView txtProgressBar;
        private Button btnRefresh;
        private Button btn_next;
        private Spinner mCboMac;
        private EditText edtControllerName;

        private AddControllerRegister mThisFragment;
        private string mURL = string.Empty;
        /// <summary>
        /// Page index inside the owning pager; failures move to mCurrentPage - 1, so with the
        /// default of 1 they go back to page 0.
        /// </summary>
        private int mCurrentPage = 1;

        public AddControllerRegister () : base()
        {
        }

        /// <summary>
        /// Sets the page index used for moving back; pURL is only stored.
        /// </summary>
        public AddControllerRegister (string pURL, int pPage) : base()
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
            // The inflated view is cached, so a later OnCreateView returns the same tree and Init
            // does not attach the click handlers a second time.
            if (mView != null)
            {
                return mView;
            }

            View view = inflater.Inflate(Resource.Layout.pager_page_register_board, container, false);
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
                // The progress panel and the MAC row start hidden; PageSelected shows the progress
                // panel only while it searches.
                layProgressBar.Visibility = ViewStates.Gone;

                layMac = (LinearLayout)mView.FindViewById(Resource.Id.layMac);
                layMac.Visibility = ViewStates.Gone;

                txtProgressBar = (TextView)mView.FindViewById(Resource.Id.txtProgressBar);
                btnRefresh = mView.FindViewById<Button>(Resource.Id.btnRefresh);

                btn_next = mView.FindViewById<Button>(Resource.Id.btn_next);

                mCboMac = (Spinner)mView.FindViewById(Resource.Id.cboMac);

                edtControllerName = (EditText)mView.FindViewById(Resource.Id.txtControllerName);
                edtControllerName.SetSelectAllOnFocus(true);

                // The Next button gets a completion label because here it calls RegisterBoard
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
                // The search result decides the outcome, but the spinner refresh below still runs
                // even when the search failed.
                bool ret = await FindStandbyController();

                // One retry of the refresh, since a search answer can still be empty; if both
                // fail, RegisterBoard tries to fill the spinner again on its own.
                bool retRefresh = await RefreshList();
                if (!retRefresh)
                    retRefresh = await RefreshList();

                layProgressBar.Visibility = ViewStates.Gone;

                // On a failed search the user is sent back a page, and the return skips the
                // vibration and the registration.
                if (!ret)
                {
                    await FuncLog.AlertAsync(BeanFactory.Current.add, "접속 오류", "게이트웨이 ICT서버 접속 실패\r\n\r\n인터넷 접속 정보가 잘못되었거나 네트워크 연결 상태가 좋지 않습니다.\r\n\r\n네트워크 연결 상태를 확인해주세요.");
                    BeanFactory.Current.add.MovePage(mCurrentPage - 1);
                    return;
                }
                
                try
                {
                    FuncSystem.Vibrator(BeanFactory.Current.add);

                    // Registration starts automatically once the board is found; the Next button
                    // triggers the same call by hand.
                    bool retRegister = await RegisterBoard();

                    if (retRegister)
                    {
                        AlertDialog.Builder alert = new AlertDialog.Builder(BeanFactory.Current.add);

                        alert.SetMessage(String.Format("{0} 기기 등록이 정상적으로 완료 되었습니다.", ""));
                        alert.SetPositiveButton("확인", (senderAlert, args) => {

                            // The activity ends with Result.Ok only when the user taps the
                            // dialog's confirm button.
                            BeanFactory.Current.add.SetResult(Result.Ok);
                            BeanFactory.Current.add.Finish();
                        });
                        alert.Show();
                    }
                    else
                    {
                        FuncLog.Alert(BeanFactory.Current.add, "기기 등록에 실패하였습니다. 다시 한번 시도 해 주십시요.");
                    }
                }
                catch (Exception ex)
                {
                    FuncLog.LogWrite(ex);
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
                layProgressBar.Visibility = ViewStates.Gone;
                await FuncLog.AlertAsync(BeanFactory.Current.add, "에러", "ICT서버와 통신이 원활하지 않습니다. 잠시 후 다시 시도해 주세요.");
                BeanFactory.Current.add.MovePage(mCurrentPage - 1);
            }

            // Reached after both the success path and the caught-error path; the early return
            // above relies on the hide done before it.
            layProgressBar.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Returns true once the server lists at least one controller for the board's MAC, and
        /// false on timeout or any exception. Both loops share one retry counter. The network wait
        /// gives up after 31 one-second delays (retry 0 through 30), and the search loop stops once
        /// retry passes 60. Time spent waiting for the network therefore shortens the search: if
        /// the network comes up at retry 5, the search gets at most 56 one-second waits.
        /// </summary>
        public async Task<bool> FindStandbyController()
        {
            try
            {
                int retry = 0;
                while (!FuncNetwork.isNetworkAvailableRegister(BeanFactory.Current.add))
                {
                    if (retry > 30)
                    {
                        FuncLog.ToastShort(BeanFactory.Current.add, "스마트폰의 네트워크가 불가능한 상태입니다.");
                        return false;
                    }
                    else
                        await Task.Delay(1000);
                    retry++;
                }


                // The first query runs before the loop, so a board the server already knows
                // returns true with no delay.
                var lstSearch = await DMLGateway.GetSearchControllerAsync(BeanFactory.APConnect.BoardAP.macAddress());

                while (lstSearch.Count <= 0)
                {
                    lstSearch = await DMLGateway.GetSearchControllerAsync(BeanFactory.APConnect.BoardAP.macAddress());
                    if (retry > 60)
                    {
                        FuncLog.ToastShort(BeanFactory.Current.add, "기기가 접속 되지 않은 상태입니다.");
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
        /// the controller name from the board's MAC.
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
                    // Takes five characters from index 6 and drops the dashes: for a MAC of
                    // AA-BB-CC-DD-EE-FF this gives CC-DD, then CCDD. A MAC shorter than 11
                    // characters throws, which is logged and returns false.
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
        /// Manual path to the same RegisterBoard call that PageSelected makes; async void, with
        /// every exception caught here.
        /// </summary>
        private async void Btn_next_Click(object sender, EventArgs e)
        {
            try
            {
                FuncSystem.Vibrator(BeanFactory.Current.add);

                bool ret = await RegisterBoard();

                if (ret) 
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(BeanFactory.Current.add);

                    alert.SetMessage(String.Format("{0}기기 등록이 완료 되었습니다.", ""));
                    alert.SetPositiveButton("확인", (senderAlert, args) => {

                        BeanFactory.Current.add.SetResult(Result.Ok);
                        BeanFactory.Current.add.Finish();
                    });
                    alert.Show();
                }
                else 
                {

                    FuncLog.Alert(BeanFactory.Current.add, "기기 등록에 실패하였습니다. 다시 한번 시도 해 주십시요.");
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// Registers the first gateway in the spinner under the name in the edit box and returns
        /// AddController's answer. If the spinner is still empty it searches once more first.
        /// Failures show an alert and return false; exceptions are logged and return false.
        /// </summary>
        private async Task<bool> RegisterBoard()
        {
            try
            {
                // The spinner has no adapter until the page's search has filled it once.
                if (mCboMac == null || mCboMac.Adapter == null || mCboMac.Adapter.Count <= 0)
                {
                    await getMacAddress(BeanFactory.APConnect.BoardAP.macAddress(), BeanFactory.APConnect.BoardAP.SSID);
                    if (mCboMac == null || mCboMac.Adapter.Count <= 0)
                    {
                        FuncLog.Alert(BeanFactory.Current.add, "보드 등록에 실패하였습니다.\r\n보드가 서버에 접속 후 재 시도 하십시요. 1");
                        return false;
                    }
                }

                // Only the first search result is registered, even when the spinner holds several.
                NodeGateway gateway = (NodeGateway)mCboMac.Adapter.GetItem(0);
                string macAddress = gateway.mac_address;
                if (macAddress == string.Empty)
                {
                    FuncLog.Alert(BeanFactory.Current.add, "보드 등록에 실패하였습니다.\r\n보드가 서버에 접속 후 재 시도 하십시요 2.");
                    return false;
                }

                // The name is read from the view at call time, so any edit the user made after the
                // prefill in RefreshList is what gets sent.
                string controllerName = ((EditText)mView.FindViewById(Resource.Id.txtControllerName)).Text;

                if (BeanFactory.Current.listGateway == null)
                {
                    BeanFactory.Current.listGateway = new List<NodeGateway>();
                }

                // The controller address is the current count of known gateways as text: with two
                // gateways it is "2", and a missing list is created empty so the first board gets
                // "0".
                string controllerAddr = BeanFactory.Current.listGateway.Count.ToString();

                await Task.Delay(1000); //등록하자마자 query 수행 시 응답이 없음

                // AddController is called synchronously, and its bool becomes the method's result.
                // Along with the MAC, address and name, it passes the store id and the SSID,
                // password, firmware type (as int) and network type held by BeanFactory.APConnect.
                if (DMLGateway.AddController(macAddress, controllerAddr, controllerName, BeanFactory.Current.nodeStore.store_id, BeanFactory.APConnect.SSID, 
                    BeanFactory.APConnect.Password, (int)BeanFactory.APConnect.getFirmwareType(), BeanFactory.APConnect.eNetworkType))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }

            return false;
        }

        private void Btn_prev_Click(object sender, EventArgs e)
        {
            FuncSystem.Vibrator(BeanFactory.Current.add);
            BeanFactory.Current.add.MovePage(mCurrentPage - 1);
        }

        /// <summary>
        /// Searches by the given MAC and loads the list into mCboMac through ListValue, which
        /// receives the field by ref; ListValue's return value is passed through, and an exception
        /// gives false.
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
