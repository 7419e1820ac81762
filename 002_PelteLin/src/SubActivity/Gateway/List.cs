/*
 * Shows the gateway list screen. It fetches gateways through DMLGateway and keeps the filtered
 * result in mList, in BeanFactory.Current.listGateway and in the adapter, refreshing on resume, on
 * pull-to-refresh and after some of its own actions. The right toolbar button opens the Add
 * screen, or, while the adapter is in DELETE mode, asks for a phone number and then removes
 * gateways in bulk. Each row's menu button opens a popup whose nested listener starts sub-screens
 * or sends board commands, most of them behind the same phone-number check. Firmware update and
 * the current measurement poll the board with awaited delays and drive a shared progress overlay;
 * the measurement is a dialog chain CheckCurrent, CheckPowerOn, CheckPowerOff that hands readings
 * along through the mListIRAdcOn field. A changed row order is saved before each refresh, on back
 * and on stop.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using PelteLin.Common;
using PelteLin.Models;
using PelteLin.REST;
using PelteLin.Simple;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace PelteLin.SubActivity.Gateway
{
    /// <summary>
    /// - 게이트웨이 목록 표시
    /// </summary>
    [Activity(Label = "Gateway List")]
    public class List : AndroidX.AppCompat.App.AppCompatActivity, IOnLongClickListener, IOnClickListener
    {
        /// <summary>
        /// These fields are public. layProgressBar and txtProgressBar form the text overlay used by
        /// FirmwareUpdate and the current-measurement steps, while progressBar alone is shown
        /// during list refresh and bulk delete.
        /// </summary>
        public ProgressBar progressBar;
        public TextView txtProgressBar;
        public LinearLayout layProgressBar;

        private AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout swipeRefreshLayout;
        /// <summary>
        /// mMenuRight is also reached from the nested MyOnMenuItemClickListener, which sets the
        /// delete icon when multi-delete mode starts; the settings icon is restored wherever the
        /// mode goes back to NONE.
        /// </summary>
        private ImageView mMenuLeft;
        private ImageView mMenuRight;
        private RecyclerView mRecyclerView;
        private TextView mTxtTitle;

        private View mView;

        /// <summary>
        /// The adapter keeps its own mList reference. RefreshList points both this class's mList
        /// and the adapter's at the same new list, and the order the user changed is read back from
        /// mListAdapter.mList when it is saved.
        /// </summary>
        private ListGatewayAdapter mListAdapter;
        /// <summary>
        /// mList starts empty so the adapter has a list before the first fetch. RefreshList
        /// replaces the instance rather than filling it, and BtnMenuRight_Click passes whichever
        /// instance is current to DeleteControllerList.
        /// </summary>
        List<NodeGateway> mList = new List<NodeGateway>();
        /// <summary>
        /// Readings from the RUN step (CheckPowerOn) stay in mListIRAdcOn until CheckPowerOff takes
        /// their minimum, so the two steps must run in that order on the same activity;
        /// mListIRAdcOff holds the STOP step's readings, from which the maximum is taken.
        /// </summary>
        List<NodeIRADCTemporarily> mListIRAdcOn = new List<NodeIRADCTemporarily>();
        List<NodeIRADCTemporarily> mListIRAdcOff = new List<NodeIRADCTemporarily>();

        /// <summary>
        /// The touch-helper callback wraps the same adapter. Its swipeEnabled flag is turned off
        /// while the adapter is in DELETE mode and turned back on wherever that mode ends.
        /// </summary>
        private PelteLin.Simple.ItemTouchHelperCallback mItemTouchHelperCallback;
        private ItemTouchHelper mItemTouchHelper;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The layout is inflated by hand and kept in mView before SetContentView. The progress
            // views and the swipe handler are bound here, before Init, so they exist by the time
            // the refresh that OnResume posts begins to run.
            base.OnCreate(savedInstanceState);
                      
            mView = LayoutInflater.From(this).Inflate(Resource.Layout.sub_activity_gateway_terminal, null);
            SetContentView(mView);

            layProgressBar = this.FindViewById<LinearLayout>(Resource.Id.layProgressBar);
            progressBar = this.FindViewById<ProgressBar>(Resource.Id.progressBar);
            txtProgressBar = this.FindViewById<TextView>(Resource.Id.txtProgressBar);

            swipeRefreshLayout = this.FindViewById<AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);        
            // Pull-to-refresh runs RefreshList through an async void handler, which clears the
            // spinner afterwards on both the normal and the exception path.
            swipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;
            
            Init();
        }

        /// <summary>
        /// Binds the toolbar, the list and the touch helper. The adapter gets its item and
        /// menu-click handlers before it is set on the RecyclerView, and the touch helper is built
        /// from that same adapter. Any exception is only logged, which can leave the screen partly
        /// set up without closing it.
        /// </summary>
        private void Init()
        {
            try
            {
                //----------------------
                // 초기화
                //----------------------

                mTxtTitle = FindViewById<TextView>(Resource.Id.txtTitle);
                mMenuLeft = FindViewById<ImageView>(Resource.Id.iv_menu_left);
                mMenuRight = FindViewById<ImageView>(Resource.Id.btnMenuRight);
              
                // The left button shows a back arrow and the right one a settings icon. The right
                // icon also marks the mode: the popup listener switches it to a delete icon in
                // multi-delete mode.
                mMenuLeft.SetBackgroundResource(Resource.Drawable.ic_baseline_arrow_back_ios_24);
                mMenuRight.SetBackgroundResource(Resource.Drawable.ic_baseline_settings_24);

                mTxtTitle.Text = "게이트웨이 관리";

                mMenuLeft.Click += BtnMenuLeft_Click;
                mMenuRight.Click += BtnMenuRight_Click;
                               
                mRecyclerView = this.FindViewById<RecyclerView>(Resource.Id.recyclerView);

                // One span in vertical orientation makes the staggered grid lay rows out as a
                // single-column list.
                AndroidX.RecyclerView.Widget.StaggeredGridLayoutManager manager = new StaggeredGridLayoutManager(1, StaggeredGridLayoutManager.Vertical);
                mRecyclerView.SetLayoutManager(manager);

                mListAdapter = new ListGatewayAdapter(mList, this);               
                // ItemClick opens the Add screen. ItemMenuClick passes the row's menu ImageView as
                // the sender, which ShowPopupMenu needs because it reads the row from that view's
                // Tag.
                mListAdapter.ItemClick += MGatewayAdapter_ItemClick;
                mListAdapter.ItemMenuClick += MGatewayAdapter_ItemMenuClick;
                mRecyclerView.SetAdapter(mListAdapter);

                // Attaching the helper routes drag and swipe gestures to the adapter through
                // ItemTouchHelperCallback; the adapter's positionChange flag is what the save
                // steps below check.
                mItemTouchHelperCallback = new ItemTouchHelperCallback(mListAdapter);
                mItemTouchHelper = new ItemTouchHelper(mItemTouchHelperCallback);
                mItemTouchHelper.AttachToRecyclerView(mRecyclerView);

            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
        }

        /// <summary>
        /// In NONE mode the right toolbar button opens the Add screen for a result with request
        /// code 0. In DELETE mode it asks for a phone number and then removes gateways. The Add
        /// screen is also what MGatewayAdapter_ItemClick opens.
        /// </summary>
        private void BtnMenuRight_Click(object sender, EventArgs e)
        {
            try
            {
                FuncSystem.Vibrator(this, 30);

                // The field is created before the mode check so that the confirm handler and the
                // keyboard helpers all work on the same EditText instance.
                EditText edtPassword = new EditText(this);

                AlertDialog.Builder alert = new AlertDialog.Builder(this);

                // 삭제 모드인 경우 다른 모드로 전환
                if (mListAdapter.eWorkMode == Const.eWorkMode.DELETE)
                {
                    alert.SetTitle(string.Format("{0}", "게이트웨이 제거"));
                    alert.SetMessage(string.Format("선택한 게이트웨이 정보를 제거 하시겠습니까?\r\n"));
                    // PasswordPhoneNumber sets up the input field; FuncAuth.CheckPhoneLastNumber
                    // later decides whether the text typed into it is accepted.
                    FuncWidgets.PasswordPhoneNumber(ref edtPassword);
                    alert.SetView(edtPassword);

                    alert.SetPositiveButton("확인", async (senderAlert, args) =>
                    {
                        string phoneNumber = edtPassword.Text; //전화번호
                        FuncSystem.hideSoftKeyboard(this, edtPassword);
                        // A wrong number only shows an alert. The adapter stays in DELETE mode
                        // with swipe off, so the user can try again from the same button.
                        if (FuncAuth.CheckPhoneLastNumber(phoneNumber) == true)
                        {
                            if (progressBar != null)
                                progressBar.Visibility = ViewStates.Visible;
                            // The delete call runs on a thread-pool thread with the whole mList;
                            // which rows are removed is decided inside DeleteControllerList.
                            // Awaiting the task brings the handler back to the UI context before
                            // the progress bar and the dialogs are touched.
                            var task = Task.Run(() =>
                            {
                                return DMLGateway.DeleteControllerList(mList);
                            });

                            bool result = await task;

                            if (progressBar != null)
                                progressBar.Visibility = ViewStates.Gone;

                            if (result == true)
                            {
                                FuncLog.ToastShort(this, "게이트웨이 정보를 성공적으로 제거 하였습니다.");
                            }
                            else
                            {
                                FuncLog.Alert(this, "게이트웨이 정보를 제거하는데 실패하였습니다.");
                            }

                            // Delete mode ends whether the removal succeeded or failed, and
                            // RefreshList then fetches the list again so the screen shows what
                            // remains.
                            mMenuRight.SetBackgroundResource(Resource.Drawable.ic_baseline_settings_24);

                            mListAdapter.eWorkMode = Const.eWorkMode.NONE;
                            mItemTouchHelperCallback.swipeEnabled = true;

                            await RefreshList();
                        }
                        else
                        {
                            FuncLog.Alert(this, "전화번호가 틀립니다.");
                        }
                    });

                    alert.SetNegativeButton("취소", (senderAlert, args) =>
                    {
                        FuncSystem.hideSoftKeyboard(this, edtPassword);
                    });

                    Dialog dialog = alert.Create();
                    dialog.Show();
                    FuncSystem.showSoftKeyboard(this, edtPassword, 100);
                }
                else
                {
                    // The request code is always 0. OnActivityResult only forwards to the base
                    // class, so the list is updated by the refresh that OnResume posts when this
                    // screen comes back.
                    Intent intent = new Intent(this, typeof(SubActivity.Gateway.Add));
                    StartActivityForResult(intent, 0);
                }

            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
        }

        /// <summary>
        /// ShowPopupMenu reads the row's NodeGateway from the sender's Tag. A failed cast or a
        /// failed menu lookup lands in this catch and is only logged.
        /// </summary>
        private void MGatewayAdapter_ItemMenuClick(object sender, int e)
        {
            try
            {
                ImageView imgBtn = (ImageView)sender;

                ShowPopupMenu(imgBtn);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
        }

        /// <summary>
        /// Every row opens the same Add screen; the clicked position e is not used.
        /// </summary>
        private void MGatewayAdapter_ItemClick(object sender, int e)
        {
            try
            {
                FuncSystem.Vibrator(this, 30);

                Intent intent = new Intent(this, typeof(SubActivity.Gateway.Add));
                StartActivityForResult(intent, 0);

            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
        }

        /// <summary>
        /// [오버라이드]
        /// - 화면이 다시 표시될 때 호출된다.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            try
            {
                // A restarted app process closes this screen without scheduling the refresh below.
                if (FuncSystem.IsRestartApp(this) == true)
                {
                    Finish();
                    return;
                }

                // The refresh is posted to the main looper 100 ms later instead of running inline,
                // so OnResume returns before the fetch starts. Exceptions inside the posted lambda
                // are not seen by this try block; RefreshList catches its own.
                Handler mainHandler = new Handler(Looper.MainLooper);
                Action myAction = async () => {
                    await RefreshList();
                };
                mainHandler.PostDelayed(myAction, 100);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
        }

        /// <summary>
        /// [오버라이드]
        /// - 몇가지 이유로 화면이 꺼졌을 때
        /// </summary>
        protected override void OnStop()
        {
            try
            {
                // OnStop saves a changed order but leaves positionChange set. The next RefreshList
                // or back press therefore saves the same order again and only then clears the
                // flag.
                if (mListAdapter.positionChange == true)
                {
                    DMLGateway.SetGatewayList(mListAdapter.mList);
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }

            // base.OnStop runs after the save attempt, even when that attempt threw and was
            // logged.
            base.OnStop();
        }

        /// <summary>
        /// [오버라이드]
        /// - 하위 화면에서 back 버튼 눌렀을 때 호출 된다.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // Results from the child screens are not inspected here; the refresh posted by
            // OnResume is what brings the list up to date after they close.
            base.OnActivityResult(requestCode, resultCode, data);
        }

        /// <summary>
        /// Back first leaves DELETE mode without closing the screen: the icon, the mode and swipe
        /// are restored, the rows are redrawn, and the return skips base.OnBackPressed. Only a back
        /// press in NONE mode saves a changed order, clears the flag and closes the screen.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                // 관리모드인 경우
                if (mListAdapter != null)
                {
                    if (mListAdapter.eWorkMode == Const.eWorkMode.DELETE)
                    {
                        // 다른 모드로 전환
                        mMenuRight.SetBackgroundResource(Resource.Drawable.ic_baseline_settings_24);

                        mListAdapter.eWorkMode = Const.eWorkMode.NONE;
                        mItemTouchHelperCallback.swipeEnabled = true;
                        mListAdapter.NotifyDataSetChanged();
                        return;
                    }

                    //정렬 모드인 경우 자동 저장
                    if (mListAdapter.positionChange == true)
                    {
                        DMLGateway.SetGatewayList(mListAdapter.mList);
                        mListAdapter.positionChange = false;
                    }
                }

            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
            base.OnBackPressed();
        }

        /// <summary>
        /// The left arrow closes the screen with Result.Ok. Unlike the back path, it saves nothing
        /// here, so a changed order is written by OnStop.
        /// </summary>
        private void BtnMenuLeft_Click(object sender, EventArgs e)
        {
            try
            {
                FuncSystem.Vibrator(this, 30);
                SetResult(Result.Ok);
                Finish();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
        }

        /// <summary>
        /// 새로고침 - 최신 데이터를 서버로 부터 조회 한다..
        /// </summary>
        private async void SwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            // RefreshList handles its own exceptions, so this catch only prints a stack trace for
            // anything that still escapes. Refreshing is reset after either path so the
            // pull-to-refresh spinner stops.
            try
            {
                await RefreshList();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.StackTrace);
            }

            swipeRefreshLayout.Refreshing = false;
        }

        /// <summary>
        /// Saves a pending row order, fetches the gateway list, filters it, and publishes the
        /// result to BeanFactory.Current.listGateway and to the adapter. progressBar stays visible
        /// for the whole call and is hidden both after success and after a logged exception.
        /// </summary>
        private async Task RefreshList(int pWaitMiliseconds = 0)
        {

            try
            {
                // Without Internet access the screen is asked to finish, but the method does not
                // return here, so the save and the fetch below still run.
                var state = FuncNetwork.isNetworkState(this);

                if (state != Xamarin.Essentials.NetworkAccess.Internet)
                {
                    Finish();
                }


                if (progressBar != null)
                    progressBar.Visibility = ViewStates.Visible;

                // 설비 리스트 조회
                if (mListAdapter != null && mListAdapter.positionChange == true)
                {
                    // Saving before the fetch matters because the fetch replaces
                    // mListAdapter.mList: an order changed by dragging but not yet saved would
                    // otherwise be replaced by the fetched order.
                    DMLGateway.SetGatewayList(mListAdapter.mList);
                    mListAdapter.positionChange = false;
                }

                // GetListAsync is awaited, so the filter and the adapter update below run back on
                // the calling context.
                mList = await DMLGateway.GetListAsync("", "");

                // Only gateways whose deviceModel equals an empty string are kept. The filtered
                // list, not the full fetch, becomes the shared BeanFactory.Current.listGateway.
                mList = mList.Where(n => n.deviceModel == "").ToList();

                BeanFactory.Current.listGateway = mList;
                // 설비 리스트 갱신
                if (mList != null && mListAdapter != null)
                {
                    // The adapter is pointed at the same list instance as mList and then redrawn
                    // in full with NotifyDataSetChanged.
                    mListAdapter.mList = mList;
                    mListAdapter.NotifyDataSetChanged();
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }

            if (progressBar != null)
                progressBar.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// 보드 펌웨어 강제 업데이트
        /// </summary>
        public async Task<bool> FirmwareUpdate(string pMacAddress, int version = 0)
        {
            // Sends an UPDATE command for pMacAddress with the chosen version, then polls
            // GetInformation every 2 s until the flag leaves Ready and WorkInProgress or progress
            // stalls. It returns true only when the final flag is WorkComplete, after a 3 s pause
            // and a list refresh. A board already updating returns false at once, and every other
            // ending hides the overlay and returns false.
            try
            {
                NodeGateway info = DMLGateway.GetInformation(pMacAddress);

                // A board that already reports WorkInProgress is not sent a second update; the
                // alert is shown and false is returned before the overlay appears.
                if (info.eUpdate_flag == Const.eFirmUpdateFlag.WorkInProgress)
                {
                    FuncLog.Alert(this, string.Format("펌웨어 업데이트 진행 중입니다."));
                    return false;
                }

                // 보드 펌웨어 업데이트 명령 실행
                // 펌웨어 업데이트 상태 체크
                // 업데이트 성공 확인, 데이터 리스트 재조회
                if (layProgressBar != null)
                {
                    layProgressBar.Visibility = ViewStates.Visible;
                    txtProgressBar.Text = "보드의 펌웨어 업데이트 대기 중입니다.";
                }

                // The firmware state is updated before the UPDATE command is sent. version is
                // passed as the command's numeric argument and is 0 when the caller gives none.
                DMLGateway.Update_Firmware_State(pMacAddress);
                DMLGateway.CommandController(pMacAddress, Const.eCMDPowerController.UPDATE, version, 0, "");

                // -------------------
                // 업데이트 중인지 체크
                // -------------------
                bool updateState = false;
                // retry counts consecutive polls with no change in update_percent, and percent
                // holds the last value seen. Because percent starts at 0, a board that stays at 0%
                // counts toward the limit from its first poll.
                int retry = 0;
                int percent = 0;
                // Polling every two seconds continues while the flag is Ready or WorkInProgress
                // and ends on any other flag. A board whose progress does not change for 30 polls
                // (about a minute) ends the loop too, and that counts as a failure below.
                while (!updateState)
                {
                    await Task.Delay(2000);

                    info = DMLGateway.GetInformation(pMacAddress);
                    // A Ready flag neither changes the text nor ends the loop. WorkInProgress
                    // updates the percentage text, and any other flag, WorkComplete included, sets
                    // updateState.
                    if (info.eUpdate_flag != Const.eFirmUpdateFlag.Ready)
                    {
                        if (info.eUpdate_flag == Const.eFirmUpdateFlag.WorkInProgress)
                        {
                            // ---------------------------- 프로그래스바
                            txtProgressBar.Text = string.Format("펌웨어 업데이트 진행 중입니다. - {0}%", info.update_percent);
                        }
                        else
                        {
                            updateState = true;
                        }
                    }

                    // Example: if polls report 0, 12, 12 and so on, the first 12 resets retry to
                    // 0, and thirty more polls at 12 (about 60 s) raise retry to 30 and end the
                    // loop with the flag still WorkInProgress.
                    if (info.update_percent != percent)
                    {
                        percent = info.update_percent;
                        retry = 0;
                    }
                    else if (++retry >= 30)
                    {
                        updateState = true;
                    }
                }

                // Only WorkComplete counts as success. A stall exit, or any other final flag,
                // falls through to the failure alert below.
                if (info.eUpdate_flag == Const.eFirmUpdateFlag.WorkComplete)
                {
                    if (layProgressBar != null)
                    {
                        layProgressBar.Visibility = ViewStates.Gone;
                        txtProgressBar.Text = "";
                    }

                    // -------------------
                    // 업데이트 완료 3초 대기 
                    // -------------------
                    FuncLog.Alert(this, string.Format("펌웨어 업데이트가 완료되었습니다."));
                    await Task.Delay(3000);

                    // -------------------
                    // 리스트 리프레시
                    // -------------------
                    await RefreshList();
                    // The true result comes only after RefreshList has reloaded the list, so the
                    // caller sees it once the screen is up to date.
                    return true;
                }

                if (layProgressBar != null)
                {
                    layProgressBar.Visibility = ViewStates.Gone;
                    txtProgressBar.Text = "";
                }
                FuncLog.Alert(this, string.Format("펌웨어 업데이트에 실패 하였습니다."));
                return false;
            }
            catch (Exception ex)
            {
                // An exception anywhere, including in GetInformation during polling, is logged,
                // and the overlay is then hidden below without a failure alert.
                FuncLog.LogWrite(ex, null);
            }
            if (layProgressBar != null)
            {
                layProgressBar.Visibility = ViewStates.Gone;
                txtProgressBar.Text = "";
            }
            return false;
        }

        /// <summary>
        /// First step of the current measurement. It asks the user to start the device being
        /// measured and, on 다음, runs CheckPowerOn. It returns true as soon as the dialog is shown,
        /// so its result says nothing about the measurement. The btnCheckCurrent menu path clears
        /// old readings with DMLIR.DeleteIRAdcTemporarily before calling it.
        /// </summary>
        public bool CheckCurrent(string pMacAddress)
        {
            try
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(this);

                builder.SetMessage("측정 대상 기기를 작동 시킨 후 \"다음\"을 선택하세요.");
                builder.SetPositiveButton("다음", async (senderAlert, args) =>
                {
                    await CheckPowerOn(pMacAddress);
                });

                AlertDialog dialog = builder.Create();
                dialog.Show();

                return true;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }

            if (layProgressBar != null)
            {
                layProgressBar.Visibility = ViewStates.Gone;
                txtProgressBar.Text = "";
            }
            return false;
        }

        /// <summary>
        /// RUN step. It sends GET_ADC_VALUE 11 times (retry 0 through 10), waiting 1 s after each
        /// accepted command and reloading the readings for the MAC into mListIRAdcOn, then leads to
        /// CheckPowerOff through another dialog. A command that returns false skips the wait, so
        /// that round passes at once.
        /// </summary>
        public async Task<bool> CheckPowerOn(string pMacAddress)
        {
            int retry = 0;
            try
            {
                // 프로그래스바
                if (layProgressBar != null)
                {
                    layProgressBar.Visibility = ViewStates.Visible;
                    txtProgressBar.Text = "RUN 전류값을 측정 중입니다." + new string('.', retry);
                }

                retry = 0;
                // The list is cleared first so that, if no command is accepted, CheckPowerOff sees
                // an empty RUN list and keeps min at 0.
                mListIRAdcOn.Clear();
                while (retry <= 10)
                {
                    // 전류값 조회 명령 실행
                    if (DMLGateway.CommandController(pMacAddress, Const.eCMDPowerController.GET_ADC_VALUE, 0, 0, "") == true)
                    {
                        await Task.Delay(1000);

                        // Each round replaces mListIRAdcOn with whatever GetListAdcTemporarily
                        // returns rather than adding to it, so the last accepted round's list is
                        // the one CheckPowerOff uses; the text shows its newest entry.
                        mListIRAdcOn = DMLIR.GetListAdcTemporarily(pMacAddress);
                        if (mListIRAdcOn.Count > 0)
                        {
                            txtProgressBar.Text = string.Format("RUN 전류값을 측정 중입니다. - {0}", mListIRAdcOn[mListIRAdcOn.Count - 1].adc_value);
                        }
                    }

                    retry++;
                }

                if (layProgressBar != null)
                {
                    layProgressBar.Visibility = ViewStates.Gone;
                    txtProgressBar.Text = "";
                }

                // The STOP step starts only from this dialog's 다음 button; by then this method has
                // already returned true.
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                builder.SetMessage("측정 대상 기기를 중지 시킨 후 \"다음\"을 선택하세요.");
                builder.SetPositiveButton("다음", async (senderAlert, args) =>
                {
                    await CheckPowerOff(pMacAddress);
                });

                AlertDialog dialog = builder.Create();
                dialog.Show();

                return true;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }

            if (layProgressBar != null)
            {
                layProgressBar.Visibility = ViewStates.Gone;
                txtProgressBar.Text = "";
            }
            return false;
        }

        /// <summary>
        /// STOP step. It clears the temporary readings for the MAC, polls them the same way as
        /// CheckPowerOn into mListIRAdcOff, and then suggests a check value halfway between the RUN
        /// minimum and the STOP maximum, which the user can confirm or edit before it is saved.
        /// </summary>
        public async Task<bool> CheckPowerOff(string pMacAddress)
        {
            int retry = 0;
            try
            {
                // Deleting first means the rounds below read only what is stored after this
                // delete, not the entries listed during the RUN step.
                DMLIR.DeleteIRAdcTemporarily(pMacAddress);
                mListIRAdcOff.Clear();

                // 프로그래스바
                if (layProgressBar != null)
                {
                    layProgressBar.Visibility = ViewStates.Visible;
                    txtProgressBar.Text = "STOP 전류값을 측정 중입니다." + new string('.', retry);
                }

                retry = 0;
                while (retry <= 10)
                {
                    // 전류값 조회 명령 실행
                    if (DMLGateway.CommandController(pMacAddress, Const.eCMDPowerController.GET_ADC_VALUE, 0, 0, "") == true)
                    {
                        await Task.Delay(1000);

                        mListIRAdcOff = DMLIR.GetListAdcTemporarily(pMacAddress);
                        if (mListIRAdcOff.Count > 0)
                        {
                            txtProgressBar.Text = string.Format("STOP 전류값을 측정 중입니다. - {0}", mListIRAdcOff[mListIRAdcOff.Count - 1].adc_value);
                        }
                    }

                    retry++;
                }

                // min stays 0 when the RUN list is empty, and max stays 0 when the STOP list is
                // empty. Example, with FuncMath.Vali leaving each value unchanged: RUN readings
                // 510, 530, 520 and STOP readings 60, 80 give min 510, max 80, and avg (510 + 80)
                // / 2 = 295 by integer division.
                int min = 0, max = 0, avg = 0;
                if (mListIRAdcOn.Count > 0)
                {
                    min = mListIRAdcOn.Min(x => x.adc_value);
                    min = FuncMath.Vali(min);
                }
                if (mListIRAdcOff.Count > 0)
                {
                    max = mListIRAdcOff.Max(x => x.adc_value);
                    max = FuncMath.Vali(max);
                }

                avg = (min + max) / 2;
                avg = FuncMath.Vali(avg);

                if (layProgressBar != null)
                {
                    layProgressBar.Visibility = ViewStates.Gone;
                    txtProgressBar.Text = "";
                }

                AlertDialog.Builder alert = new AlertDialog.Builder(this);

                alert.SetTitle(string.Format("전류값 측정이 완료 되었습니다."));
                // The message labels min as RUN and max as STOP. The edit box below is prefilled
                // with avg, and the user may overwrite it.
                alert.SetMessage(string.Format("RUN : {0}, STOP : {1} \r\n", min, max));

                LinearLayout layout;
                layout = new LinearLayout(this);
                FuncWidgets.LinearLayoutVertical(ref layout, 10, 10, 10, 10);

                EditText edtCheckValue;
                edtCheckValue = new EditText(this);
                FuncWidgets.InputNumber(ref edtCheckValue, "RUN 체크값 입력");
                edtCheckValue.Text = avg.ToString();
                layout.AddView(edtCheckValue);

                alert.SetView(layout);

                alert.SetPositiveButton("확인", async (senderAlert, args) =>
                {
                    FuncSystem.hideSoftKeyboard(this, layout);

                    // The typed text, not avg, is what gets saved; FuncMath.Vali turns it into an
                    // int.
                    int checkValue = FuncMath.Vali(edtCheckValue.Text);

                    // Success needs both the check-value update and the RECONNECT command. If the
                    // update succeeds but RECONNECT returns false, no message is shown and the
                    // list is not refreshed.
                    if (DMLGateway.UpdatePowerOnCheckValue(pMacAddress, checkValue) == true)
                    {
                        if (DMLGateway.CommandController(pMacAddress, Const.eCMDPowerController.RECONNECT, 0, 0, "") == true)
                        {
                            FuncLog.ToastShort(this, "전류 값 등록 성공");
                            await RefreshList();
                        }
                    }
                    else
                    {
                        FuncLog.Alert(this, "전류값 등록 실패");
                    }

                });

                // Cancel only hides the keyboard and reports the cancellation. The readings stay
                // in the two list fields until the next measurement clears them.
                alert.SetNegativeButton("취소", (senderAlert, args) =>
                {
                    FuncSystem.hideSoftKeyboard(this, layout);
                    FuncLog.Alert(this, "전류값 등록을 취소 하였습니다.");
                });

                Dialog dialog = alert.Create();
                dialog.Show();

                FuncSystem.showSoftKeyboard(this, layout, 100);
                return true;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }

            if (layProgressBar != null)
            {
                layProgressBar.Visibility = ViewStates.Gone;
                txtProgressBar.Text = "";
            }

            return false;
        }

        /// <summary>
        /// Builds the row popup from context_menu_gateway_list and sets which items are visible
        /// from the user's Setup right, the row's firmware type and its firm_verF. It then hands
        /// the row to a new MyOnMenuItemClickListener. The view's Tag must hold a NodeGateway, or
        /// the cast throws.
        /// </summary>
        private void ShowPopupMenu(View view)
        {
            NodeGateway itemTag = (NodeGateway)view.Tag;
            AndroidX.AppCompat.Widget.PopupMenu popupMenu = new AndroidX.AppCompat.Widget.PopupMenu(this, view);

            popupMenu.MenuInflater.Inflate(Resource.Menu.context_menu_gateway_list, popupMenu.Menu);


            // 설정 권한인 경우
            if (BeanFactory.User.Setup == true)
            {
                // Firmware update and reconnection are shown only to users with
                // BeanFactory.User.Setup. Items not touched here keep the visibility set in the
                // menu resource.
                popupMenu.Menu.FindItem(Resource.Id.btnFirmwareUpdate).SetVisible(true);
                popupMenu.Menu.FindItem(Resource.Id.btnControallerReconnection).SetVisible(true);
            }
            else
            {
                popupMenu.Menu.FindItem(Resource.Id.btnFirmwareUpdate).SetVisible(false);
                popupMenu.Menu.FindItem(Resource.Id.btnControallerReconnection).SetVisible(false);
            }

            // 전류 감지 메뉴는 SA_IR1 펌웨어 타입에서만 표시
            if (itemTag.eFirmwareVersionType == Const.eFirmwareType.SA_IR1)
            {
                // The current measurement and manual check-value entry appear only for the SA_IR1
                // firmware type; these are the items that lead to CheckCurrent and to the
                // registration dialog.
                popupMenu.Menu.FindItem(Resource.Id.btnCheckCurrent).SetVisible(true);
                popupMenu.Menu.FindItem(Resource.Id.btnCheckCurrentRegistration).SetVisible(true);
            }
            else
            {
                popupMenu.Menu.FindItem(Resource.Id.btnCheckCurrent).SetVisible(false);
                popupMenu.Menu.FindItem(Resource.Id.btnCheckCurrentRegistration).SetVisible(false);
            }

            // WIFI AP 조회
            // 4.05:4.99, 3.06:3.99, 
            if ((itemTag.firm_verF >= 4.05 && itemTag.firm_verF < 5.00) ||
                (itemTag.firm_verF >= 3.06 && itemTag.firm_verF < 4.00) ||
                (itemTag.firm_verF >= 2.06 && itemTag.firm_verF < 3.00) ||
                (itemTag.firm_verF >= 1.13 && itemTag.firm_verF < 2.00) ||
                (itemTag.firm_verF >= 0.24 && itemTag.firm_verF < 1.00) ||
                (itemTag.firm_verF >= 5.03))
            {
                // Rescan is shown when firm_verF falls in one of the listed half-open ranges or is
                // 5.03 or above. Example: 3.10 lies in [3.06, 4.00) and shows the item; 3.02 and
                // 5.00 match no range and hide it; 4.99 shows it.
                popupMenu.Menu.FindItem(Resource.Id.btnReScanAP).SetVisible(true);
            }
            else
            {
                popupMenu.Menu.FindItem(Resource.Id.btnReScanAP).SetVisible(false);
            }


            // A new listener captures this activity, the adapter, the touch-helper callback and
            // the tapped row, so each popup acts on the row it was opened for.
            popupMenu.SetOnMenuItemClickListener(new MyOnMenuItemClickListener(this, mListAdapter, itemTag, mItemTouchHelperCallback));
            // 8. 메뉴 띄우기
            popupMenu.Show();
        }

        /// <summary>
        /// Handles one popup's clicks. Each menu id opens a sub-screen with the row's mac_address
        /// as an extra, switches the list into multi-delete mode, or builds a dialog that sends a
        /// board command. Because it is nested, it can reach the activity's private mMenuRight and
        /// RefreshList.
        /// </summary>
        private class MyOnMenuItemClickListener : Java.Lang.Object, AndroidX.AppCompat.Widget.PopupMenu.IOnMenuItemClickListener
        {
            private readonly List myActivity;
            private readonly ListGatewayAdapter myAdapter;
            private readonly PelteLin.Models.NodeGateway myItemTag;
            private readonly PelteLin.Simple.ItemTouchHelperCallback myTouchHelperCallback;
            private ProgressDialog mProgress;
            public MyOnMenuItemClickListener(List pActivity, ListGatewayAdapter adapter, PelteLin.Models.NodeGateway itemTag, PelteLin.Simple.ItemTouchHelperCallback itemTouchHelperCallback)
            {
                myActivity = pActivity;
                myAdapter = adapter;
                myItemTag = itemTag;
                myTouchHelperCallback = itemTouchHelperCallback;
            }

            /// <summary>
            /// The alert builder, layout, spinner and password field are created up front on every
            /// click, and each case uses only what it needs. An id with no case falls through the
            /// switch, and the method returns false on every path.
            /// </summary>
            public bool OnMenuItemClick(IMenuItem item)
            {
                FuncSystem.Vibrator(myActivity, 30);

                Intent intent = new Intent();
                AlertDialog.Builder alert = new AlertDialog.Builder(myActivity);
                LinearLayout layout = new Android.Widget.LinearLayout(myActivity);
                Spinner spinner = new Android.Widget.Spinner(myActivity);
                EditText edtPassword = new EditText(myActivity);

                // dialog starts as a plain Dialog; the cases that show a dialog replace it with
                // alert.Create().
                Dialog dialog = new Android.App.Dialog(myActivity);
                switch (item.ItemId)
                {
                    // 정보 수정
                    case Resource.Id.btnModify:
                        {
                            // Modify and remove both open the Update screen and differ only in the
                            // mode extra, which is the eMode name as a string (UPDATE or DELETE);
                            // the row is identified by mac_address.
                            intent = new Intent(myActivity, typeof(Update));
                            intent.PutExtra("mac_address", myItemTag.mac_address);
                            intent.PutExtra("mode", Const.eMode.UPDATE.ToString());
                            myActivity.StartActivityForResult(intent, 0);
                        }
                        break;

                    // 장치 위치에 대한 메모 팝업
                    case Resource.Id.btnMemo:
                        {
                            intent = new Intent(myActivity, typeof(UpdateMemo));
                            intent.PutExtra("mac_address", myItemTag.mac_address);
                            myActivity.StartActivityForResult(intent, 0);
                        }
                        break;

                    // - 장치 정보 삭제
                    case Resource.Id.btnRemove:
                        {
                            intent = new Intent(myActivity, typeof(Update));
                            intent.PutExtra("mac_address", myItemTag.mac_address);
                            intent.PutExtra("mode", Const.eMode.DELETE.ToString());
                            myActivity.StartActivityForResult(intent, 0);
                        }
                        break;

                    // 다중 삭제 모드
                    case Resource.Id.btnMultiRemove:
                        {
                            // The toolbar icon is changed through the activity the listener holds.
                            // Entering delete mode turns off swipe, and the other paths turn it
                            // back on when delete mode ends.
                            myActivity.mMenuRight.SetBackgroundResource(Resource.Drawable.ic_baseline_delete_24);
                            // The adapter is set to DELETE and redrawn so rows can be marked. The
                            // right toolbar button then confirms the removal, and back leaves the
                            // mode.
                            myAdapter.eWorkMode = Const.eWorkMode.DELETE;
                            myTouchHelperCallback.swipeEnabled = false;

                            myAdapter.NotifyDataSetChanged();
                        }
                        break;

                    // 장치 펌웨어 업데이트
                    case Resource.Id.btnFirmwareUpdate:
                        {
                            // The title shows the row's addr, controllerName and mac_address so
                            // the user can confirm which board is the target.
                            alert.SetTitle(string.Format("{0}  :  {1}({2})", myItemTag.addr, myItemTag.controllerName, myItemTag.mac_address));
                            alert.SetMessage(string.Format("펌웨어 업데이트를 진행 하시겠습니까?\r\n"));

                            // The spinner lists firmware versions for the row's firm_ver_type. On
                            // confirm the selected item is cast to NodeFirmwareVersion, and its
                            // FirmwareData becomes FirmwareUpdate's version argument.
                            FuncControl.SpinnerFirmwareVersion(ref spinner, myActivity, myItemTag.firm_ver_type.ToString(), 0);
                            FuncWidgets.PasswordPhoneNumber(ref edtPassword);

                            FuncWidgets.LinearLayoutVertical(ref layout, 10, 10, 10, 10);
                            layout.AddView(spinner);
                            layout.AddView(edtPassword);
                            alert.SetView(layout);

                            alert.SetPositiveButton("확인", (senderAlert, args) =>
                            {
                                string phoneNumber = edtPassword.Text; //전화번호
                                FuncSystem.hideSoftKeyboard(myActivity, edtPassword);
                                if (FuncAuth.CheckPhoneLastNumber(phoneNumber) == true)
                                {
                                    NodeFirmwareVersion node = (NodeFirmwareVersion)spinner.SelectedItem;
                                    // FirmwareUpdate is started without being awaited. It drives
                                    // the overlay and shows its own alerts, and its bool result is
                                    // not checked here.
                                    var task = myActivity.FirmwareUpdate(myItemTag.mac_address, node.FirmwareData);
                                }
                                else
                                {
                                    FuncLog.Alert(myActivity, "전화번호가 틀립니다.");
                                }
                            });

                            alert.SetNegativeButton("취소", (senderAlert, args) =>
                            {
                                FuncSystem.hideSoftKeyboard(myActivity, edtPassword);
                            });

                            dialog = alert.Create();
                            dialog.Show();
                            FuncSystem.showSoftKeyboard(myActivity, layout, 100);
                        }
                        break;

                    // 네트워크 연결 방법 변경
                    case Resource.Id.btnChangeNetworkType:
                        {
                            alert.SetTitle(string.Format("{0}  :  {1}({2})", myItemTag.addr, myItemTag.controllerName, myItemTag.mac_address));
                            alert.SetMessage(string.Format("네트워크 접속 방법을 변경 하시겠습니까?\r\n"));

                            FuncControl.SpinnerNetworkType(ref spinner, myActivity, myItemTag.networkType);
                            FuncWidgets.PasswordPhoneNumber(ref edtPassword);

                            FuncWidgets.LinearLayoutVertical(ref layout, 10, 10, 10, 10);
                            layout.AddView(spinner);
                            layout.AddView(edtPassword);
                            alert.SetView(layout);

                            alert.SetPositiveButton("확인", (senderAlert, args) =>
                            {
                                string phoneNumber = edtPassword.Text; //전화번호
                                FuncSystem.hideSoftKeyboard(myActivity, edtPassword);
                                if (FuncAuth.CheckPhoneLastNumber(phoneNumber) == true)
                                {
                                    // The spinner's position index is sent as the NET_TYPE value,
                                    // so reordering the entries that SpinnerNetworkType fills
                                    // changes the number sent to the board.
                                    DMLGateway.CommandController(myItemTag.mac_address, Const.eCMDPowerController.NET_TYPE, spinner.SelectedItemPosition, 0, "");
                                    // The toast is shown on BeanFactory.activity rather than
                                    // myActivity, and it appears after the command whatever
                                    // CommandController returns.
                                    FuncLog.ToastLong(BeanFactory.activity, "대상 보드 네트워크 타입 변경");
                                }
                                else
                                {
                                    FuncLog.Alert(myActivity, "전화번호가 틀립니다.");
                                }
                            });

                            alert.SetNegativeButton("취소", (senderAlert, args) =>
                            {
                                FuncSystem.hideSoftKeyboard(myActivity, edtPassword);
                            });

                            dialog = alert.Create();
                            dialog.Show();
                            FuncSystem.showSoftKeyboard(myActivity, layout, 100);
                        }
                        break;

                    // SSID 변경
                    case Resource.Id.btnNetworkSSIDChange:
                        {
                            alert.SetTitle(string.Format("{0}  :  {1}({2})", myItemTag.addr, myItemTag.controllerName, myItemTag.mac_address));
                            alert.SetMessage(string.Format("무선 인터넷 SSID를 변경 하시겠습니까?\r\n"));

                            EditText edtSSID = new EditText(myActivity);
                            edtSSID.Hint = "SSID";
                            EditText edtSSIDPassword = new EditText(myActivity);
                            edtSSIDPassword.Hint = "SSID Password";
                            FuncWidgets.PasswordPhoneNumber(ref edtPassword);

                            FuncWidgets.LinearLayoutVertical(ref layout, 10, 10, 10, 10);
                            FuncWidgets.LinearLayoutVertical(ref layout, 10, 10, 10, 10);
                            layout.AddView(edtSSID);
                            layout.AddView(edtSSIDPassword);
                            layout.AddView(edtPassword);
                            alert.SetView(layout);

                            alert.SetPositiveButton("확인", (senderAlert, args) =>
                            {
                                string phoneNumber = edtPassword.Text; //전화번호
                                FuncSystem.hideSoftKeyboard(myActivity, edtPassword);
                                if (FuncAuth.CheckPhoneLastNumber(phoneNumber) == true)
                                {
                                    // The SSID and password are inserted into the custom command
                                    // string exactly as typed, with a space between the two
                                    // key=value pairs.
                                    string cmd = string.Format("APIF SSID={0} PWD={1}", edtSSID.Text, edtSSIDPassword.Text);
                                    DMLGateway.CommandControllerCustom(myItemTag.mac_address, cmd);
                                    FuncLog.ToastLong(BeanFactory.activity, "SSID 변경");
                                }
                                else
                                {
                                    FuncLog.Alert(myActivity, "전화번호가 틀립니다.");
                                }
                            });

                            alert.SetNegativeButton("취소", (senderAlert, args) =>
                            {
                                FuncSystem.hideSoftKeyboard(myActivity, edtPassword);
                            });

                            dialog = alert.Create();
                            dialog.Show();
                            FuncSystem.showSoftKeyboard(myActivity, layout, 100);
                        }
                        break;

                    // 주변 WIFI AP 재인식
                    case Resource.Id.btnReScanAP:
                        {
                            alert.SetTitle(string.Format("{0}  :  {1}({2})", myItemTag.addr, myItemTag.controllerName, myItemTag.mac_address));
                            alert.SetMessage(string.Format("Wifi AP를 재 검색 하시겠습니까?\r\n"));

                            FuncWidgets.PasswordPhoneNumber(ref edtPassword);

                            alert.SetView(edtPassword);
                            alert.SetPositiveButton("확인", (senderAlert, args) =>
                            {
                                string phoneNumber = edtPassword.Text; //전화번호
                                FuncSystem.hideSoftKeyboard(myActivity, edtPassword);
                                if (FuncAuth.CheckPhoneLastNumber(phoneNumber) == true)
                                {
                                    // Rescan, reboot and reconnect follow one pattern: a
                                    // phone-number check, one CommandController call with zero
                                    // arguments, and a long toast on BeanFactory.activity that is
                                    // shown regardless of the command's result.
                                    DMLGateway.CommandController(myItemTag.mac_address, Const.eCMDPowerController.REFRESH_AP, 0, 0, "");
                                    FuncLog.ToastLong(BeanFactory.activity, "대상 보드 WiFi AP 재 검색");
                                }
                                else
                                {
                                    FuncLog.Alert(myActivity, "전화번호가 틀립니다.");
                                }
                            });

                            alert.SetNegativeButton("취소", (senderAlert, args) =>
                            {
                                FuncSystem.hideSoftKeyboard(myActivity, edtPassword);
                            });

                            dialog = alert.Create();
                            dialog.Show();
                            FuncSystem.showSoftKeyboard(myActivity, layout, 100);
                        }
                        break;

                    // 보드 재시작 요청
                    case Resource.Id.btnControallerReboot:
                        {
                            alert.SetTitle(string.Format("{0}  :  {1}({2})", myItemTag.addr, myItemTag.controllerName, myItemTag.mac_address));
                            alert.SetMessage(string.Format("보드를 재부팅 하시겠습니까?\r\n"));

                            FuncWidgets.PasswordPhoneNumber(ref edtPassword);

                            alert.SetView(edtPassword);
                            alert.SetPositiveButton("확인", (senderAlert, args) =>
                            {
                                string phoneNumber = edtPassword.Text; //전화번호
                                FuncSystem.hideSoftKeyboard(myActivity, edtPassword);
                                if (FuncAuth.CheckPhoneLastNumber(phoneNumber) == true)
                                {
                                    DMLGateway.CommandController(myItemTag.mac_address, Const.eCMDPowerController.RESET, 0, 0, "");
                                    FuncLog.ToastLong(BeanFactory.activity, "대상 보드 재부팅 요청");
                                }
                                else
                                {
                                    FuncLog.Alert(myActivity, "전화번호가 틀립니다.");
                                }
                            });

                            alert.SetNegativeButton("취소", (senderAlert, args) =>
                            {
                                FuncSystem.hideSoftKeyboard(myActivity, edtPassword);
                            });

                            dialog = alert.Create();
                            dialog.Show();
                            FuncSystem.showSoftKeyboard(myActivity, layout, 100);

                        }
                        break;

                    // - 보드 재연결 요청
                    case Resource.Id.btnControallerReconnection:
                        {
                            alert.SetTitle(string.Format("{0}  :  {1}({2})", myItemTag.addr, myItemTag.controllerName, myItemTag.mac_address));
                            alert.SetMessage(string.Format("보드를 재접속 하시겠습니까?\r\n"));

                            FuncWidgets.PasswordPhoneNumber(ref edtPassword);

                            alert.SetView(edtPassword);
                            alert.SetPositiveButton("확인", (senderAlert, args) =>
                            {
                                string phoneNumber = edtPassword.Text; //전화번호
                                FuncSystem.hideSoftKeyboard(myActivity, edtPassword);
                                if (FuncAuth.CheckPhoneLastNumber(phoneNumber) == true)
                                {
                                    // RECONNECT is also sent after a check value is saved, both in
                                    // CheckPowerOff and in the registration case below.
                                    DMLGateway.CommandController(myItemTag.mac_address, Const.eCMDPowerController.RECONNECT, 0, 0, "");
                                    FuncLog.ToastLong(BeanFactory.activity, "대상 보드 재접속 요청");
                                }
                                else
                                {
                                    FuncLog.Alert(myActivity, "전화번호가 틀립니다.");
                                }
                            });

                            alert.SetNegativeButton("취소", (senderAlert, args) =>
                            {
                                FuncSystem.hideSoftKeyboard(myActivity, edtPassword);
                            });

                            dialog = alert.Create();
                            dialog.Show();
                            FuncSystem.showSoftKeyboard(myActivity, layout, 100);
                        }
                        break;

                    // - 전류 감지 명령
                    case Resource.Id.btnCheckCurrent:
                        {
                            // -이전 데이터 제거
                            if (DMLIR.DeleteIRAdcTemporarily(myItemTag.mac_address) == true)
                            {
                                // The measurement dialogs start only if clearing the old readings
                                // for this MAC succeeded; otherwise a failure alert is shown and
                                // nothing is measured.
                                FuncSystem.Vibrator(myActivity, 30);
                                myActivity.CheckCurrent(myItemTag.mac_address);
                            }
                            else
                            {
                                FuncLog.Alert(myActivity, "전류 감지 실패");
                            }

                        }
                        break;

                    // - 전류 감지 체크값 등록
                    case Resource.Id.btnCheckCurrentRegistration:
                        {
                            // Manual counterpart of the value CheckPowerOff suggests: the user
                            // types the RUN check value directly, with no measurement, and it is
                            // saved and followed by RECONNECT in the same way.
                            FuncWidgets.LinearLayoutVertical(ref layout, 10, 10, 10, 10);
                            EditText edtCheckValue;
                            edtCheckValue = new EditText(myActivity);

                            alert.SetTitle(string.Format("Run 상태의 전류 값을 등록 하세요."));
                            alert.SetMessage(string.Format("\r\n{0}\r\n", myItemTag.controllerName));
                            FuncWidgets.InputNumber(ref edtCheckValue, "RUN 체크값 입력");

                            layout.AddView(edtCheckValue);
                            alert.SetView(layout);

                            alert.SetPositiveButton("확인", async (senderAlert, args) =>
                            {
                                FuncSystem.hideSoftKeyboard(myActivity, edtPassword);
                                int checkValue = FuncMath.Vali(edtCheckValue.Text);
                                if (DMLGateway.UpdatePowerOnCheckValue(myItemTag.mac_address, checkValue) == true)
                                {
                                    // As in CheckPowerOff, a failed RECONNECT after a successful
                                    // save shows no message and skips the refresh.
                                    if (DMLGateway.CommandController(myItemTag.mac_address, Const.eCMDPowerController.RECONNECT, 0, 0, "") == true)
                                    {
                                        FuncLog.ToastShort(myActivity, "전류 값 등록 성공");
                                        await myActivity.RefreshList();
                                    }
                                }
                                else
                                {
                                    FuncLog.Alert(myActivity, "전류 값 등록 실패");
                                }
                            });

                            alert.SetNegativeButton("취소", (senderAlert, args) =>
                            {
                                FuncSystem.hideSoftKeyboard(myActivity, edtPassword);
                                FuncLog.Alert(myActivity, "전류 값 등록을 취소 하였습니다.");
                            });

                            dialog = alert.Create();
                            dialog.Show();
                            FuncSystem.showSoftKeyboard(myActivity, layout, 100);
                        }
                        break;

                    // 무선 인터넷 연결 이력 조회
                    case Resource.Id.btnWifiConnectHistory:
                        {
                            // The Wi-Fi history, sales, logic, Open API key and slave settings
                            // screens are each opened for a result, with mac_address as the only
                            // extra.
                            intent = new Intent(myActivity, typeof(ListWifiHistory));
                            intent.PutExtra("mac_address", myItemTag.mac_address);
                            myActivity.StartActivityForResult(intent, 0);
                        }
                        break;

                    // 판매 정보 등록
                    case Resource.Id.btnSalesRegistration:
                        {
                            intent = new Intent(myActivity, typeof(SalesRegistration));
                            intent.PutExtra("mac_address", myItemTag.mac_address);
                            myActivity.StartActivityForResult(intent, 0);
                        }
                        break;

                    // QR 코드 등록
                    case Resource.Id.btnQRCodeRegistration:
                        {
                            alert.SetTitle(string.Format("{0}  :  {1}({2})", myItemTag.addr, myItemTag.controllerName, myItemTag.mac_address));
                            alert.SetMessage(string.Format("QR코드를 등록 하시겠습니까?\r\n"));

                            EditText edtSerial = new EditText(myActivity);
                            EditText edtMacAddress = new EditText(myActivity);
                            EditText edtGroupID = new EditText(myActivity);
                            EditText edtCtrlName = new EditText(myActivity);
                            EditText edtGroupName = new EditText(myActivity);
                            EditText edtCheckValue = new EditText(myActivity);

                            // The serial and MAC fields default to the current date as yyMMdd
                            // followed by 01, which gives eight characters; both can be edited
                            // before saving.
                            edtSerial.Text = DateTime.Now.ToString("yyMMdd") + "01";
                            edtMacAddress.Text = DateTime.Now.ToString("yyMMdd") + "01";
                            // The first group's ID and name are the defaults; a store without
                            // groups leaves both fields empty.
                            edtGroupID.Text = BeanFactory.Current.listGroup.FirstOrDefault()?.groupID;
                            edtCtrlName.Text = myItemTag.controllerName;
                            edtGroupName.Text = BeanFactory.Current.listGroup.FirstOrDefault()?.groupName;
                            edtCheckValue.Text = myItemTag.mac_address;

                            // This handler is attached before ListValue fills the spinner.
                            // Whenever a selection event fires, including one the spinner raises
                            // after being filled, the group ID and name fields are overwritten
                            // from the selected NodeGroup.
                            spinner.ItemSelected += (object sender, Spinner.ItemSelectedEventArgs e) =>
                            {
                                NodeGroup node = (NodeGroup)spinner.SelectedItem;
                                edtGroupID.Text = node.groupID;
                                edtGroupName.Text = node.groupName;
                            };
                            FuncControl.Spinner<NodeGroup>.ListValue(BeanFactory.Current.listGroup, ref spinner, myActivity, 0, Const.eAlignH.Left);

                            FuncWidgets.LinearLayoutVertical(ref layout, 10, 10, 10, 10);
                            layout.AddView(FuncWidgets.TitleInputText(myActivity, "SERIAL", ref edtSerial));
                            layout.AddView(FuncWidgets.TitleInputText(myActivity, "MAC Address", ref edtMacAddress));
                            layout.AddView(FuncWidgets.TitleSpinner(myActivity, "Group", ref spinner));
                            layout.AddView(FuncWidgets.TitleInputText(myActivity, "Group ID", ref edtGroupID));
                            layout.AddView(FuncWidgets.TitleInputText(myActivity, "Ctrl Name", ref edtCtrlName));
                            layout.AddView(FuncWidgets.TitleInputText(myActivity, "Group Name", ref edtGroupName));
                            alert.SetView(layout);

                            alert.SetPositiveButton("확인", (senderAlert, args) =>
                            {
                                FuncSystem.hideSoftKeyboard(myActivity, edtPassword);
                                NodeGroup node = (NodeGroup)spinner.SelectedItem;
                                // Both the typed MAC field and the row's own mac_address are sent,
                                // together with today's date as yyyyMMdd and the fixed tag
                                // QRCodeAdd. The group choice reaches the call only through the ID
                                // and name fields the spinner has filled.
                                if (DMLGateway.QRCodeAdd(edtSerial.Text, edtMacAddress.Text, edtCtrlName.Text, edtGroupName.Text, myItemTag.mac_address, edtGroupID.Text, DateTime.Now.ToString("yyyyMMdd"), "QRCodeAdd") == true)
                                {
                                    FuncLog.ToastShort(myActivity, "QRCode 등록 성공");
                                }
                                else
                                {
                                    FuncLog.Alert(myActivity, "QRCode 등록 실패");
                                }
                            });

                            alert.SetNegativeButton("취소", (senderAlert, args) =>
                            {
                                FuncSystem.hideSoftKeyboard(myActivity, edtPassword);
                                FuncLog.Alert(myActivity, "QRCode 등록을 취소 하였습니다.");
                            });

                            dialog = alert.Create();
                            dialog.Show();
                            FuncSystem.showSoftKeyboard(myActivity, layout, 100);
                        }
                        break;

                    // 시한성 정보 등록
                    case Resource.Id.btnLogic:
                        {
                            intent = new Intent(myActivity, typeof(LogicList));
                            intent.PutExtra("mac_address", myItemTag.mac_address);
                            myActivity.StartActivityForResult(intent, 0);
                        }
                        break;

                    // Open API 인증키 등록
                    case Resource.Id.btnWifiOpenApiKey:
                        {
                            intent = new Intent(myActivity, typeof(OpenAPIKey));
                            intent.PutExtra("mac_address", myItemTag.mac_address);
                            myActivity.StartActivityForResult(intent, 0);
                        }
                        break;

                    // 슬레이브 설정
                    case Resource.Id.btnSlaveSetting:
                        {
                            intent = new Intent(myActivity, typeof(ListUnit));
                            intent.PutExtra("mac_address", myItemTag.mac_address);
                            myActivity.StartActivityForResult(intent, 0);
                        }
                        break;

                }

                // The result is false on every path after the switch; the dialogs and screens
                // started above carry on independently of it.
                return false;

            }
        }

        /// <summary>
        /// [인터페이스 구현]
        /// - 아이템 롱 클릭시 호출 , mAdapter 와 연결 되어 있다. 
        /// - 하는 역활이 여러개의 역활 일 경우들의 제어를 mAdapter 에서 모두 하면 메모리와 성능에 영향을 끼치므로 위임한다.
        /// </summary>
        /// <param name="viewHolder"></param>
        public void OnLongClick(RecyclerView.ViewHolder viewHolder)
        {
            try
            {
                // A long press only triggers a 100 ms vibration, longer than the 30 ms feedback
                // used for taps elsewhere on this screen.
                FuncSystem.Vibrator(this, 100);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
        }

        /// <summary>
        /// [인터페이스 구현]
        /// - 아이템 클릭시 호출 , mAdapter 와 연결 되어 있다. 
        /// </summary>
        /// <param name="viewHolder"></param>
        public void OnClick(RecyclerView.ViewHolder viewHolder)
        {
        }
    }
}
