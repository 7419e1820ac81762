/*
 * Shows the units of one gateway as a three-column card grid and lets the user operate or edit
 * them. OnCreate reads the gateway MAC address from the intent and wires the spinner,
 * pull-to-refresh, back button and a DeviceControl. Init then builds the adapter and fills the
 * gateway spinner. Every load goes through RefreshList, which fetches the gateway's unit list and
 * the current unit states and hands both to the adapter through RefreshDisplay. Spinner selection,
 * pull-to-refresh, OnResume and DeviceControl's ControlComplete event all start that load. Card
 * taps reach OnClick, which checks the unit and sends a command by unit type, often after a
 * confirmation dialog; a long press opens a menu whose update item starts an edit screen for the
 * unit kept in mSelectNodeUnit.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using PelteLin.Adapters;
using PelteLin.Common;
using PelteLin.Models;
using PelteLin.Process;
using PelteLin.REST;
using PelteLin.Simple;
using Newtonsoft.Json;

namespace PelteLin.SubActivity.Gateway
{
    /// <summary>
    /// ~~~~~~~~~~~
    /// </summary>
    [Activity(Label = "ListUnit", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ListUnit : Activity, IOnLongClickListener, IOnClickListener
    {
        /// <summary>
        /// MAC address read from the intent extra "mac_address"; Init passes it to
        /// FuncControl.SpinnerGatewayList when filling the gateway spinner. It stays empty when
        /// reading the extra throws.
        /// </summary>
        private string mMACAddress = string.Empty;
        /// <summary>
        /// Group id given to the adapter and to the blank EDIT-mode card; nothing in this activity
        /// assigns it, so it stays empty.
        /// </summary>
        private string mGroupID = string.Empty;
        /// <summary>
        /// Card chosen by the last long press; OnLongClick sets it and MenuLong_MenuItemClick reads
        /// it, so the menu acts on the card whose long press opened it.
        /// </summary>
        private NodeUnit mSelectNodeUnit = new NodeUnit();


        /// <summary>
        /// ~~~~~~~~~~
        /// </summary>
        private NodeGateway mNodeGateway;

        /// <summary>
        /// ~~~~~~~~~~~~
        /// </summary>
        private RecyclerView mRecyclerView;

        /// <summary>
        /// ~~~~~~~~~~
        /// </summary>
        private Spinner mCboGateway;

        /// <summary>
        /// ~~~~~~~~~~
        /// </summary>
        public ProgressBar mProgressBar;

        /// <summary>
        /// ~~~~~~~~~~
        /// </summary>
        public TextView txtProgressBar;

        /// <summary>
        /// ~~~~~~~~~~~
        /// </summary>
        private SwipeRefreshLayout mSwipeRefreshLayout;

        /// <summary>
        /// ~~~~~~~~~~~
        /// </summary>
        private ImageView mMenuLeft;

        /// <summary>
        /// ~~~~~~~~~~~
        /// </summary>
        private ImageView mMenuRight;

        /// <summary>
        /// 리스트뷰
        /// </summary>
        public ListGroupUnitAdapter mListGroupUnitAdapter;

        /// <summary>
        /// ~~~~~~~~~~~
        /// </summary>
        private DeviceControl mDeviceControl;

        /// <summary>
        /// Units of the selected gateway, replaced on each RefreshList that gets past the network
        /// check and handed to the adapter by RefreshDisplay; null after a failed fetch, which
        /// RefreshList reports with an alert.
        /// </summary>
        public List<NodeUnit> mListGatewayUnit = new List<NodeUnit>();
        /// <summary>
        /// Current unit states from DMLStore.GetListUnitAsync, handed to the adapter together with
        /// the unit list by RefreshDisplay.
        /// </summary>
        public List<NodeUnit> mListUnitCurrent = new List<NodeUnit>();

        #region ### 생성/초기화 ###


        //######################################################################################################
        /// <summary>
        /// ~~~~~
        /// </summary>
        //######################################################################################################
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The layout must be set before any of the FindViewById calls below can return views.
            SetContentView(Resource.Layout.layout_unit_list);
            try
            {
                // Throws when the intent carries no extras, and the catch then closes the screen.
                mMACAddress = Intent.Extras.GetString("mac_address");
            }
            catch (Exception exception)
            {
                System.Console.WriteLine(exception.StackTrace);
                // Finish only requests the close and does not return from OnCreate, so the view
                // setup in the next block still runs.
                Finish();
            }

            try
            {
                mSwipeRefreshLayout = (SwipeRefreshLayout)FindViewById(Resource.Id.swipeRefreshLayout);
                // Pull-to-refresh reloads the list through MSwipeRefreshLayout_Refresh.
                mSwipeRefreshLayout.Refresh += MSwipeRefreshLayout_Refresh;

                // The left image acts as the back button; the right one only gets its background
                // here.
                mMenuLeft = FindViewById<ImageView>(Resource.Id.menu_left);
                mMenuRight = FindViewById<ImageView>(Resource.Id.menu_right);

                mCboGateway = FindViewById<Spinner>(Resource.Id.cboGateway);
                // Removing the handler before adding it leaves a single subscription, so one
                // selection starts one load.
                mCboGateway.ItemSelected -= MCboGateway_ItemSelected;
                mCboGateway.ItemSelected += MCboGateway_ItemSelected;

                mProgressBar = (ProgressBar)FindViewById(Resource.Id.progressBar1);

                mDeviceControl = new DeviceControl(this);
                // Publishes this DeviceControl on BeanFactory.Current so code outside this
                // activity can reach the same instance.
                BeanFactory.Current.DeviceControl = mDeviceControl;
                // After a control command completes, the list is reloaded so the cards show the
                // unit's new state.
                mDeviceControl.ControlComplete += MDeviceControl_ControlComplete;

                mMenuLeft.SetBackgroundResource(Resource.Drawable.btn_back);
                mMenuRight.SetBackgroundResource(Resource.Drawable.btn_menu);

                mMenuLeft.Click += BtnMenuLeft_Click;

                // Init uses mCboGateway and the views found above, so it has to run after them.
                Init();
            }
            catch (Exception ex)
            {
                // A failure during setup is only logged; the activity stays open with whatever was
                // wired before the exception.
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// 화면을 종료 한다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnMenuLeft_Click(object sender, EventArgs e)
        {
            try
            {
                FuncSystem.Vibrator(this, 30);
                // The result is set before Finish, which hands it to the caller.
                SetResult(Result.Ok);
                Finish();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// Spinner selection is where mNodeGateway gets set; RefreshList needs its MAC address, so
        /// a load that runs before the first selection throws inside RefreshList and is only
        /// logged.
        /// </summary>
        private async void MCboGateway_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                // SelectedItem is cast directly, so the spinner's adapter must hold NodeGateway
                // objects.
                mNodeGateway = (NodeGateway)((Spinner)sender).SelectedItem;
                await RefreshList();
            }
            catch (Exception ex)
            {
                // Failures from the cast or from the load are only logged.
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// ~~~~~~~~~~~~~~~
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void MDeviceControl_ControlComplete(object sender, bool e)
        {
            // Reloads right after a device command reports completion; the bool argument is not
            // read, and a delay of 0 is passed.
            await RefreshList(0, false);
        }

        /// <summary>
        /// Builds the grid and its adapter; OnCreate calls it once, after the views are found.
        /// </summary>
        private void Init()
        {
            try
            {
                mRecyclerView = FindViewById<RecyclerView>(Resource.Id.group_list);
                // With false, RecyclerView measures itself again whenever the adapter's content
                // changes, which happens on every reload.
                mRecyclerView.HasFixedSize = false;

                DividerItemDecoration dividerItemDecoration = new DividerItemDecoration(mRecyclerView.Context,
                    DividerItemDecoration.Vertical);
                // Three columns in a vertical staggered grid, so cards of different heights pack
                // into the columns.
                StaggeredGridLayoutManager staggeredGridLayoutManager =
                    new StaggeredGridLayoutManager(3, StaggeredGridLayoutManager.Vertical);

                mRecyclerView.SetLayoutManager(staggeredGridLayoutManager);

                // Fills the gateway spinner. A spinner with items reports its first selection
                // through ItemSelected, which sets mNodeGateway and starts the first load.
                FuncControl.SpinnerGatewayList(ref mCboGateway, this, false, mMACAddress);

                // A new empty list, so the adapter starts with no cards until RefreshDisplay hands
                // it fetched data.
                mListGatewayUnit = new List<NodeUnit>();
                // The activity is passed as both of the adapter's listeners, so card taps reach
                // OnClick and long presses reach OnLongClick.
                mListGroupUnitAdapter = new ListGroupUnitAdapter(mGroupID, mListGatewayUnit, this, this);
                // In ACTION mode, RefreshDisplay does not append the blank card it adds in EDIT
                // mode.
                mListGroupUnitAdapter.eWorkMode = Const.eWorkMode.ACTION;
                mListGroupUnitAdapter.OnViewHolderBind += MListGroupUnitAdapter_OnViewHolderBind;
                mRecyclerView.SetAdapter(mListGroupUnitAdapter);
            }
            catch (Exception exception)
            {
                FuncLog.LogWrite(exception);
            }
        }

        private void MListGroupUnitAdapter_OnViewHolderBind(object sender, int e)
        {

        }

        /// <summary>
        /// Pull to Refresh 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void MSwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            try
            {
                // The swipe indicator is cleared at once, and RefreshList shows this screen's own
                // progress bar while it loads.
                mSwipeRefreshLayout.Refreshing = false;
                // Network type and name are stored on the shared BeanFactory.NetworkState before
                // the reload starts.
                BeanFactory.NetworkState.NetworkType = FuncSystem.getNetworkType(this);
                BeanFactory.NetworkState.NetworkName = FuncSystem.getNetworkName(this);

                await RefreshList(500);
            }
            catch (Exception exception)
            {
                FuncLog.LogWrite(exception);
            }

            // Runs after the try block either way, so the indicator is off whether the load
            // succeeded or threw.
            mSwipeRefreshLayout.Refreshing = false;
        }
        #endregion

        #region ### 액티비티 메서드 ###
        //######################################################################################################
        /// <summary>
        /// ~~~~
        /// </summary>
        //######################################################################################################
        protected override async void OnResume()
        {
            base.OnResume();
            // Reloads each time the screen comes back to the front, including after the settings
            // and edit screens opened from this screen close. It also runs after OnCreate, so a
            // new screen can start a load here as well as from the spinner selection.
            await RefreshList();
        }
        #endregion

        #region ### 기타 메서드 ###
        //######################################################################################################
        /// <summary>
        /// ~~~~~
        /// </summary>
        //######################################################################################################
        public async Task ActionMode()
        {
            try
            {
                await RefreshList();
                // RefreshDisplay already calls NotifyDataSetChanged after a successful load, so
                // this call repeats the full redraw.
                mListGroupUnitAdapter.NotifyDataSetChanged();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }


        //######################################################################################################
        /// <summary>
        /// ~~~~~
        /// </summary>
        //######################################################################################################
        public async Task RefreshList(int pDelayed = 500, bool pShowProgress = true)
        {
            try
            {
                // A restarted app closes this screen and skips the load below.
                if (FuncSystem.IsRestartApp(this))
                {
                    Finish();
                    return;
                }

                // Each call is logged before the network check.
                FuncLog.LogWrite("ListUnit RefreshList");
                // Without internet access the load is skipped and the bar hidden, and the list
                // already shown stays as it was.
                var networkState = FuncNetwork.isNetworkState(this);
                if (networkState != Xamarin.Essentials.NetworkAccess.Internet)
                {
                    mProgressBar.Visibility = Android.Views.ViewStates.Gone;
                    return;
               }

                // Shown during the fetch; the finally block hides it on every exit, including the
                // early returns above, because those returns are inside the try.
                mProgressBar.Visibility = Android.Views.ViewStates.Visible;
                // Synchronous call keyed by the selected gateway's MAC address. mNodeGateway is
                // null until the spinner reports a selection, and in that case this line throws
                // into the catch.
                mListGatewayUnit = DMLGateway.GetViewListCurrent(mNodeGateway.mac_address, "", "", "", "");
                // The store request starts here and is awaited on the next line; its result is
                // stored even when the gateway list came back null.
                var listUnitCurrentTask = DMLStore.GetListUnitAsync("", "", "", "", 3, 0);


                mListUnitCurrent = await listUnitCurrentTask;

                // A null gateway list is reported with an alert shown through the main activity.
                // An empty list still goes to RefreshDisplay and simply shows no cards.
                if (mListGatewayUnit == null)
                {
                    FuncLog.Alert(BeanFactory.Current.MainActivity, "ICT서버와 통신이 원활하지 않습니다. 잠시 후 다시 시도해 주세요.");
                }
                else RefreshDisplay(false);
            }
            catch (Exception ex)
            {
                // Errors are only logged; the screen keeps its previous list.
                FuncLog.LogWrite(ex);
            }
            finally
            {
                mProgressBar.Visibility = Android.Views.ViewStates.Gone;
            }
        }

        //######################################################################################################
        /// <summary>
        /// ~~~~~~~~~~~~
        /// </summary>
        //######################################################################################################
        public void RefreshDisplay(bool pShowProgress = true)
        {
            try
            {
                // A null list means nothing to show. The progress bar hidden here belongs to the
                // main activity, not to this screen.
                if (mListGatewayUnit == null)
                {
                    BeanFactory.Current.MainActivity.progressBar.Visibility = Android.Views.ViewStates.Gone;
                    return;
                }
                if (mListGatewayUnit != null && mListGroupUnitAdapter != null)
                {
                    // Both lists are handed over together, so the next redraw uses the unit list
                    // and the state list from the same load.
                    mListGroupUnitAdapter.mListGroupUnit = mListGatewayUnit;
                    mListGroupUnitAdapter.mListUnitCurrent = mListUnitCurrent;

                    // Only in EDIT mode is a blank card appended at the end, built from mGroupID,
                    // the BLANK state and type, a label and 9999 as its last argument. Init sets
                    // ACTION, so this runs only after the adapter's public eWorkMode is set to
                    // EDIT.
                    if (mListGroupUnitAdapter.eWorkMode == Const.eWorkMode.EDIT)
                    {
                        NodeUnit nodeUnit = new NodeUnit(mGroupID, Const.eCardViewState.BLANK, Const.eUnitType.BLANK, "빈 공간", 9999);
                        mListGroupUnitAdapter.mListGroupUnit.Add(nodeUnit);
                    }
                    mListGroupUnitAdapter.NotifyDataSetChanged();
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
                // On failure the main activity's progress bar is hidden as well.
                BeanFactory.Current.MainActivity.progressBar.Visibility = Android.Views.ViewStates.Gone;
            }
        }

        //######################################################################################################
        /// <summary>
        /// ~~~~~
        /// </summary>
        //######################################################################################################
        public async void OnClick(RecyclerView.ViewHolder viewHolder)
        {
            try
            {
                // Handler on the main looper; the 485 relay branches use it to post a delayed
                // RefreshList, which then runs on the UI thread.
                Handler handler = new Handler(Looper.MainLooper);

                Intent intent = new Intent(this, typeof(SubActivity.Unit485.SettingFOX_2001FR));
                ListGroupUnitAdapter.DeviceViewHolder deviceHolder = (ListGroupUnitAdapter.DeviceViewHolder)viewHolder;
                // The tapped holder is published on BeanFactory.Current before any check, so it is
                // updated even by taps that end without an action.
                BeanFactory.Current.deviceViewHolder = deviceHolder;

                // Placeholder, add and the listed sensor-type cards have no tap action. They
                // return before the vibration, so such taps give no feedback.
                if (deviceHolder.NodeItem.eUnitType == Const.eUnitType.BLANK ||
                    deviceHolder.NodeItem.eUnitType == Const.eUnitType.NONE ||
                    deviceHolder.NodeItem.eUnitType == Const.eUnitType.ADD ||
                    deviceHolder.NodeItem.eUnitType == Const.eUnitType.WIND_DIRECTION ||
                    deviceHolder.NodeItem.eUnitType == Const.eUnitType.TX_R4_16 ||
                    deviceHolder.NodeItem.eUnitType == Const.eUnitType.WIND_SPEED ||
                    deviceHolder.NodeItem.eUnitType == Const.eUnitType.FX_R4 ||
                    deviceHolder.NodeItem.eUnitType == Const.eUnitType.PR_3000_FXJT_N01 ||
                    deviceHolder.NodeItem.eUnitType == Const.eUnitType.PR_3000_FSJT_N01) return;

                // Feedback is given only once the card type is one that can react.
                FuncSystem.Vibrator(this, 20);

                // The checks run in order: the board connection, then the device timeout for
                // UNIT485 units, then the expiry. The first check that fails shows its alert and
                // stops the tap.
                if (!deviceHolder.NodeItem.isConnectionState)
                {
                    FuncLog.Alert(this, "접속되지 않은 보드는 제어 할 수 없습니다.");
                    return;
                }
                if (deviceHolder.NodeItem.eUnitLocation == Const.eUnitLocation.UNIT485)
                {
                    if (deviceHolder.NodeItem.isTimeOut)
                    {
                        FuncLog.Alert(this, "접속되지 않은 기기는 제어 할 수 없습니다.");
                        return;
                    }
                }
                if (!deviceHolder.NodeItem.isValidationOfExpiration)
                {
                    FuncLog.Alert(this, "사용 기한이 종료 되었습니다.");
                    return;
                }
                // One builder serves every branch. Each confirming branch sets its message and
                // buttons and calls Create again, so the dialog created here is replaced before
                // anything is shown.
                AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                alert.SetTitle(string.Format("{0}", "권한 확인"));
                var dlg = alert.Create();

                // Dispatch by unit type. In most cases a unit with isUseConfirm set asks first
                // through the dialog, and other units get the command at once. The empty cancel
                // handlers only let the dialog close.
                switch (deviceHolder.NodeItem.eUnitType)
                {
                    // The relay schedule runs through DeviceControl with a 2000 wait value and
                    // both flags true. This branch changes no local card state itself.
                    case Const.eUnitType.SCHEDULE_RELAY:
                        if (deviceHolder.DataNodeUnit.isUseConfirm)
                        {
                            alert.SetMessage(string.Format("{0}의 실행 하시겠습니까?", deviceHolder.DataNodeUnit.unit_name));
                            alert.SetNegativeButton("취소", (senderAlert, args) =>
                            {
                            });
                            alert.SetPositiveButton("확인", (senderAlert, args) =>
                            {
                                mDeviceControl.ProcessPowerSchedule(deviceHolder.DataNodeUnit, 2000, true, true, this);
                            });
                            dlg = alert.Create();
                            dlg.Show();
                        }
                        else
                        {
                            mDeviceControl.ProcessPowerSchedule(deviceHolder.DataNodeUnit, 2000, true, true, this);
                        }
                        break;
                    // Same flow as the relay schedule, using the IR schedule command.
                    case Const.eUnitType.SCHEDULE_IR:
                        if (deviceHolder.DataNodeUnit.isUseConfirm)
                        {
                            alert.SetMessage(string.Format("{0}의 실행 하시겠습니까?", deviceHolder.DataNodeUnit.unit_name));
                            alert.SetNegativeButton("취소", (senderAlert, args) =>
                            {
                            });
                            alert.SetPositiveButton("확인", (senderAlert, args) =>
                            {
                                mDeviceControl.ProcessIRSchedule(deviceHolder.DataNodeUnit, 2000, true, true, this);
                            });
                            dlg = alert.Create();
                            dlg.Show();
                        }
                        else
                        {
                            mDeviceControl.ProcessIRSchedule(deviceHolder.DataNodeUnit, 2000, true, true, this);
                        }
                        break;

                    // The UNIT485 schedule shows this screen's progress bar during the command. On
                    // success the card's relay state is flipped locally and only that card is
                    // redrawn; on failure the bar is hidden again. After success the bar stays up
                    // until something else hides it, such as the finally block in RefreshList.
                    case Const.eUnitType.SCHEDULE_UNIT485:
                        if (deviceHolder.DataNodeUnit.isUseConfirm)
                        {
                            alert.SetMessage(string.Format("{0}의 실행 하시겠습니까?", deviceHolder.DataNodeUnit.unit_name));
                            alert.SetNegativeButton("취소", (senderAlert, args) =>
                            {
                            });
                            alert.SetPositiveButton("확인", (senderAlert, args) =>
                            {
                                mProgressBar.Visibility = Android.Views.ViewStates.Visible;
                                if (mDeviceControl.ProcessUnit485Schedule(deviceHolder.DataNodeUnit, 2000, true, false, this)) 
                                {
                                    // Local toggle, true to false or false to true, so the card
                                    // shows the new state without waiting for a reload.
                                    if (deviceHolder.DataNodeUnit.isRelayState)
                                    {
                                        deviceHolder.DataNodeUnit.isRelayState = false;
                                    }
                                    else
                                    {
                                        deviceHolder.DataNodeUnit.isRelayState = true;
                                    }
                                    mListGroupUnitAdapter.NotifyItemChanged(deviceHolder.NodeItem.position);
                                }
                                else mProgressBar.Visibility = Android.Views.ViewStates.Gone;
                            });
                            dlg = alert.Create();
                            dlg.Show();
                        }
                        else
                        {
                            // Same command, toggle and redraw as the confirmed path, run without
                            // asking.
                            mProgressBar.Visibility = Android.Views.ViewStates.Visible;
                            if (mDeviceControl.ProcessUnit485Schedule(deviceHolder.DataNodeUnit, 2000, true, false, this))
                            {
                                if (deviceHolder.DataNodeUnit.isRelayState)
                                {
                                    deviceHolder.DataNodeUnit.isRelayState = false;
                                }
                                else
                                {
                                    deviceHolder.DataNodeUnit.isRelayState = true;
                                }
                                mListGroupUnitAdapter.NotifyItemChanged(deviceHolder.NodeItem.position);
                            }
                            else mProgressBar.Visibility = Android.Views.ViewStates.Gone;
                        }
                        break;

                    // The relay prompt depends on the unit. When io_toggle_time is above 0 it asks
                    // whether to send a signal. Otherwise it names the action opposite the current
                    // state; for example, a relay whose isRelayState is true is offered its
                    // stateOffDesc text.
                    case Const.eUnitType.RELAY:
                        if (deviceHolder.DataNodeUnit.isUseConfirm)
                        {
                            if (deviceHolder.DataNodeUnit.io_toggle_time > 0)
                            {
                                alert.SetMessage(string.Format("{0}에 신호를 전달 하시겠습니까?", deviceHolder.DataNodeUnit.unit_name));
                            }
                            else
                            {
                                alert.SetMessage(string.Format("{0}의 {1} 하시겠습니까?", deviceHolder.DataNodeUnit.unit_name, deviceHolder.DataNodeUnit.isRelayState ? deviceHolder.DataNodeUnit.stateOffDesc : deviceHolder.DataNodeUnit.stateOnDesc));
                            }

                            alert.SetNegativeButton("취소", (senderAlert, args) =>
                            {
                            });
                            alert.SetPositiveButton("확인", (senderAlert, args) =>
                            {
                                // ProcessPower reports success as a bool, and only on success is
                                // the card redrawn; this branch does not flip isRelayState itself.
                                if (mDeviceControl.ProcessPower(deviceHolder.DataNodeUnit, 1000, false, true, this))
                                    mListGroupUnitAdapter.NotifyItemChanged(deviceHolder.NodeItem.position);
                            });
                            dlg = alert.Create();
                            dlg.Show();
                        }
                        else
                        {
                            if (mDeviceControl.ProcessPower(deviceHolder.DataNodeUnit, 1000, false, true, this))
                                mListGroupUnitAdapter.NotifyItemChanged(deviceHolder.NodeItem.position);
                        }
                        break;

                    // EXT asks with the unit name and its ir_action_name. The confirmed path shows
                    // the progress bar and passes true, false as the flags, while the direct path
                    // passes false, true and leaves the bar as it is.
                    case Const.eUnitType.EXT:
                        if (deviceHolder.DataNodeUnit.isUseConfirm)
                        {
                            alert.SetMessage(string.Format("{0} - {1}을(를) 실행 하시겠습니까?", deviceHolder.DataNodeUnit.unit_name, deviceHolder.DataNodeUnit.ir_action_name));
                            alert.SetNegativeButton("취소", (senderAlert, args) =>
                            {
                            });
                            alert.SetPositiveButton("확인", (senderAlert, args) =>
                            {
                                mProgressBar.Visibility = Android.Views.ViewStates.Visible;
                                if (mDeviceControl.ProcessExt(deviceHolder.DataNodeUnit, 1000, true, false, this))
                                    mListGroupUnitAdapter.NotifyItemChanged(deviceHolder.NodeItem.position);
                                else mProgressBar.Visibility = Android.Views.ViewStates.Gone;
                            });
                            dlg = alert.Create();
                            dlg.Show();
                        }
                        else
                        {
                            if (mDeviceControl.ProcessExt(deviceHolder.DataNodeUnit, 1000, false, true, this))
                                mListGroupUnitAdapter.NotifyItemChanged(deviceHolder.NodeItem.position);
                        }
                        break;

                    // Both IR paths show the progress bar and ignore the result of ProcessIR, so
                    // the card is not redrawn here.
                    case Const.eUnitType.IR:
                        if (deviceHolder.DataNodeUnit.isUseConfirm)
                        {
                            alert.SetMessage(string.Format("{0}의 실행 하시겠습니까?", deviceHolder.DataNodeUnit.unit_name));
                            alert.SetNegativeButton("취소", (senderAlert, args) =>
                            {
                            });
                            alert.SetPositiveButton("확인", (senderAlert, args) =>
                            {
                                mProgressBar.Visibility = Android.Views.ViewStates.Visible;
                                mDeviceControl.ProcessIR(deviceHolder.DataNodeUnit, 1000, true, false, this);
                            });
                            dlg = alert.Create();
                            dlg.Show();
                        }
                        else
                        {
                            mProgressBar.Visibility = Android.Views.ViewStates.Visible;
                            mDeviceControl.ProcessIR(deviceHolder.DataNodeUnit, 1000, true, false, this);
                        }
                        break;

                    // An environment sensor acts only when it is a SUPPLY sensor with function 2,
                    // and then it asks whether to reset the accumulated flow data. Any other
                    // sensor reaches break with no action.
                    case Const.eUnitType.ENVIRONMENT_SENSOR:

                        if (deviceHolder.DataNodeUnit.nodePurpose.codeValue == Const.eEnvironmentSensor.SUPPLY.ToString() &&
                            deviceHolder.DataNodeUnit.function == 2)
                        {
                            alert.SetMessage(string.Format("{0}의 유량의 누적 데이터를 초기화 하시겠습니까?", deviceHolder.DataNodeUnit.unit_name));
                            alert.SetNegativeButton("취소", (senderAlert, args) =>
                            {
                            });
                            alert.SetPositiveButton("확인", (senderAlert, args) =>
                            {
                                mDeviceControl.CommandControlller(deviceHolder.DataNodeUnit, Const.eCMDPowerController.INIT_SENS, deviceHolder.DataNodeUnit.iUnit_id - 90, 0, 10000, true, true, this);
                            });
                            dlg = alert.Create();
                            dlg.Show();
                        }
                        break;

                    // Both types ask for a number through AlertNumberAsync, bounded by -32765 and
                    // 65535 and prefilled with reg_val. The awaited value is checked against the
                    // same bounds before it is used.
                    case Const.eUnitType.WANGJO_VRV:
                    case Const.eUnitType.WANGJO_STAND:

                        NodeUnit nodeUnit = deviceHolder.DataNodeUnit;
                        int enteredValue = await FuncWidgets.AlertNumberAsync(this, "데이터 등록", string.Format("{0}의 데이터를 등록 하시겠습니까?", nodeUnit.unit_name), -32765, 65535,
                            nodeUnit.reg_val);

                        // Out-of-range input, for example 70000, shows a toast with the allowed
                        // range and returns without sending a command.
                        if (enteredValue >= -32765 && enteredValue <= 65535)
                        {
                            // The SETTING command template must exist in the unit's command list.
                            // If it is missing, ctrl is null and the format calls
                            // throw into the catch below.
                            NodeCode ctrl = nodeUnit.ctrl485ControlCommand.Find(i => i.subKey == Const.eCtrl485Command.SETTING.ToString());
                            // The command is codeValue formatted with the unit id, and the value
                            // is codeValue2 formatted with the entered number; for example, an
                            // entry of 120 goes in as the text "120" wherever codeValue2 has {0}.
                            string cmd = string.Format(ctrl.codeValue, nodeUnit.iUnit_id);
                            string value = string.Format(ctrl.codeValue2, enteredValue.ToString());
                            mProgressBar.Visibility = Android.Views.ViewStates.Visible;
                            // A false result hides the bar here; on true the bar stays visible.
                            if (!mDeviceControl.CommandControl485(nodeUnit.mac_address, nodeUnit.iUnit_id, cmd, value, 0, 2000, true, false, null))
                            {
                                mProgressBar.Visibility = Android.Views.ViewStates.Gone;
                            }
                        }
                        else
                        {
                            FuncLog.ToastLong(this, string.Format("{0} ~ {1} 까지만 입력이 가능합니다.", -32765, 65535));
                            return;
                        }
                        break;

                    case Const.eUnitType.LSLV_G100:
                    case Const.eUnitType.LSLV_KEYPAD:
                    case Const.eUnitType.LS_ELECTRIC_SENSOR:
                    case Const.eUnitType.RM_5C2:
                    case Const.eUnitType.WANGJO_RELAY8:
                    {
                        // Relay-like 485 units share one flow. The wait is 1000, or 2000 when
                        // ref_mac_address is not empty, and the same value goes to
                        // ProcessUnit485Relay and serves as the delay before a reload.
                        var waitTime = 1000;
                        if (deviceHolder.DataNodeUnit.ref_mac_address != string.Empty)
                        {
                            waitTime = 2000;
                        }

                        if (deviceHolder.DataNodeUnit.isUseConfirm)
                        {
                            // The prompt follows the relay rule: a signal prompt when
                            // io_toggle_time is above 0, otherwise the power action opposite the
                            // current state.
                            if (deviceHolder.DataNodeUnit.io_toggle_time > 0)
                            {
                               alert.SetMessage(string.Format("{0}에 신호를 전달 하시겠습니까?",
                                    deviceHolder.DataNodeUnit.unit_name));
                            }
                            else
                            {
                                alert.SetMessage(string.Format("{0}의 전원을 {1} 하시겠습니까?",
                                    deviceHolder.DataNodeUnit.unit_name,
                                    deviceHolder.DataNodeUnit.isRelayState
                                        ? deviceHolder.DataNodeUnit.stateOffDesc
                                        : deviceHolder.DataNodeUnit.stateOnDesc));
                            }
                            alert.SetNegativeButton("취소", (senderAlert , args) =>
                            {
                            });
                            alert.SetPositiveButton("확인", (senderAlert , args) =>
                            {
                                if (mDeviceControl.ProcessUnit485Relay(
                                    deviceHolder.DataNodeUnit,
                                    waitTime,
                                    false,
                                    true, this))
                                {
                                    // The cached relay state is flipped on success so the card
                                    // shows the result of the command.
                                    if (deviceHolder.DataNodeUnit.isRelayState)
                                    {
                                        deviceHolder.DataNodeUnit.isRelayState = false;
                                    }
                                    else
                                    {
                                        deviceHolder.DataNodeUnit.isRelayState = true;
                                    }

                                    // For a unit with a ref_mac_address, the whole list is
                                    // reloaded waitTime milliseconds later (2000 in this case)
                                    // through the main-looper handler; otherwise only this card is
                                    // redrawn.
                                    if (deviceHolder.DataNodeUnit.ref_mac_address != string.Empty)
                                    {
                                        // 다른 답지 파일에서 정보를 가져올 때.
                                        Action action = async () =>
                                        {
                                            await RefreshList();
                                        };
                                        handler.PostDelayed(action, waitTime);
                                    }
                                    else
                                        mListGroupUnitAdapter.NotifyItemChanged(
                                            deviceHolder.NodeItem.position);
                                }
                            });
                            dlg = alert.Create();
                            dlg.Show();
                        }
                        else
                        {
                            // Same command, toggle and reload rule as the confirmed path, run
                            // without asking.
                            if (mDeviceControl.ProcessUnit485Relay(
                                deviceHolder.DataNodeUnit,
                                waitTime,
                                false,
                                true, this))
                            {
                                if (deviceHolder.DataNodeUnit.isRelayState)
                                {
                                    deviceHolder.DataNodeUnit.isRelayState = false;
                                }
                                else
                                {
                                    deviceHolder.DataNodeUnit.isRelayState = true;
                                }

                                if (deviceHolder.DataNodeUnit.ref_mac_address != string.Empty)
                                {
                                    // 다른 답지 파일에서 정보를 가져올 때.
                                    Action action = async () =>
                                    {
                                        await RefreshList();
                                    };
                                    handler.PostDelayed(action, waitTime);
                                }
                                else
                                    mListGroupUnitAdapter.NotifyItemChanged(deviceHolder.NodeItem.position);
                            }
                        }

                        break;
                    }

                    // Opens the unit's settings screen with its MAC address, type, name and id,
                    // but only for users with Operation or Manager rights; other users get no
                    // response. When that screen closes, OnResume reloads the list.
                    case Const.eUnitType.FOX_2001FR:
                        if (BeanFactory.User.UserAuth.Operation || BeanFactory.User.UserAuth.Manager)
                        {
                            intent = new Intent(this, typeof(SubActivity.Unit485.SettingFOX_2001FR_Main));
                            intent.PutExtra("mac_address", deviceHolder.DataNodeUnit.mac_address);
                            intent.PutExtra("unit_type", deviceHolder.DataNodeUnit.unit_type);
                            intent.PutExtra("unit_name", deviceHolder.DataNodeUnit.unit_name);
                            intent.PutExtra("unit_id", deviceHolder.DataNodeUnit.unit_id);

                            StartActivityForResult(intent, 0);
                        }
                        break;
                    // Same as the FOX_2001FR case, but opens the DSFOX_XR10 settings screen.
                    case Const.eUnitType.DSFOX_XR10:
                        if (BeanFactory.User.UserAuth.Operation || BeanFactory.User.UserAuth.Manager)
                        {
                            intent = new Intent(this, typeof(SubActivity.Unit485.SettingDSFOX_XR10));
                            intent.PutExtra("mac_address", deviceHolder.DataNodeUnit.mac_address);
                            intent.PutExtra("unit_type", deviceHolder.DataNodeUnit.unit_type);
                            intent.PutExtra("unit_name", deviceHolder.DataNodeUnit.unit_name);
                            intent.PutExtra("unit_id", deviceHolder.DataNodeUnit.unit_id);

                            StartActivityForResult(intent, 0);
                        }
                        break;

                    // These unit types pass the checks above but have no tap action.
                    case Const.eUnitType.PAC: //실내공기청정
                    case Const.eUnitType.VRF: //멀티공조
                    case Const.eUnitType.DESSICANT:
                    case Const.eUnitType.DUAL:
                    case Const.eUnitType.HUMIDIFIERS: //가습기?
                    case Const.eUnitType.VENTILATION: // / 환기장치 // {CC 40 0C 01 10 03 01 00 00 00 FF 00 00 01 00 00 00 30 5A} 운전하기 - CC 40 0C 01 10 02 01 FF 01 00 FF 00 00 01 00 00 00 30 5A
                        break;
                    // These types always ask. isUseConfirm chooses between the prompt to stop and
                    // the prompt to start automatic operation, and the confirmed request sends its
                    // inverse as isUse, so true becomes false.
                    case Const.eUnitType.AUTO_MODE_NEW:
                    case Const.eUnitType.AUTO_MODE:
                    case Const.eUnitType.SA_IR1:
                        if (deviceHolder.DataNodeUnit.isUseConfirm)
                        {
                            alert.SetMessage(string.Format("{0}에 자동 동작을  미사용 하시겠습니까?", deviceHolder.DataNodeUnit.unit_name));
                        }
                        else
                        {
                            alert.SetMessage(string.Format("{0}의 자동 동작을  사용 하시겠습니까?", deviceHolder.DataNodeUnit.unit_name, deviceHolder.DataNodeUnit.isRelayState ? deviceHolder.DataNodeUnit.stateOffDesc : deviceHolder.DataNodeUnit.stateOnDesc));
                        }

                        alert.SetNegativeButton("취소", (senderAlert, args) =>
                        {
                        });
                        alert.SetPositiveButton("확인", (senderAlert, args) =>
                        {
                            NodeModeSetting modeSetting = new NodeModeSetting();
                            // The gateway is looked up by the unit's MAC address in
                            // BeanFactory.Current.listGateway; when nothing matches, Find returns
                            // null and nodeGateway is null.
                            NodeGateway gateway = BeanFactory.Current.listGateway.Find(n => n.mac_address == deviceHolder.DataNodeUnit.mac_address);
                            modeSetting.nodeGateway = gateway;
                            modeSetting.macAddress = deviceHolder.DataNodeUnit.mac_address;
                            // The unit id is used as the event key, sent with position 0 and a
                            // 3000 wait value.
                            modeSetting.eventKey = deviceHolder.DataNodeUnit.unit_id;
                            modeSetting.isUse = !deviceHolder.DataNodeUnit.isUseConfirm;
                            modeSetting.position = 0;

                            mDeviceControl.ProcessEventUseFlag(modeSetting, 3000);
                        });

                        dlg = alert.Create();
                        dlg.Show();
                        break;
                }

            }
            catch (Exception ex)
            {
                // Any failure is logged and this screen's progress bar is hidden, so a branch that
                // showed the bar does not leave it on.
                FuncLog.LogWrite(ex);
                mProgressBar.Visibility = Android.Views.ViewStates.Gone;
            }
        }

        public void OnLongClick(RecyclerView.ViewHolder viewHolder)
        {
            try
            {
                Intent intent = new Intent(this, typeof(SubActivity.Mode.AutoAdd));
                intent.PutExtra("mode_classify", Const.eModeClassify.EVENT.ToString());

                ListGroupUnitAdapter.DeviceViewHolder deviceHolder = (ListGroupUnitAdapter.DeviceViewHolder)viewHolder;
                // Kept for MenuLong_MenuItemClick, which runs later when a menu item is chosen.
                mSelectNodeUnit = deviceHolder.NodeItem;

                // Schedule, SA_IR1, EXT, add and blank cards get no menu. All other cards show it
                // only to users with Operation or Manager rights.
                if (mSelectNodeUnit.eUnitType != Const.eUnitType.SA_IR1 &&
                    mSelectNodeUnit.eUnitType != Const.eUnitType.SCHEDULE_IR &&
                    mSelectNodeUnit.eUnitType != Const.eUnitType.SCHEDULE_RELAY &&
                    mSelectNodeUnit.eUnitType != Const.eUnitType.EXT &&
                    mSelectNodeUnit.eUnitType != Const.eUnitType.ADD &&
                    mSelectNodeUnit.eUnitType != Const.eUnitType.BLANK)
                {
                    if (BeanFactory.User.UserAuth.Operation || BeanFactory.User.UserAuth.Manager)
                    {
                        // Each long press builds a new popup anchored to the card, with its own
                        // MenuItemClick subscription.
                        AndroidX.AppCompat.Widget.PopupMenu menuLong = new AndroidX.AppCompat.Widget.PopupMenu(this, deviceHolder.cardView);
                        menuLong.Inflate(Resource.Menu.menu_event_long);
                        // The connect item is hidden, leaving the other items of menu_event_long.
                        menuLong.Menu.FindItem(Resource.Id.menu_event_connect).SetVisible(false);
                        menuLong.MenuItemClick += MenuLong_MenuItemClick;
                        menuLong.Show();
                    }
                }
                // Logged on every long press, whether or not a menu opened.
                FuncLog.LogWrite("OnLongClick");
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        private async void MenuLong_MenuItemClick(object sender , AndroidX.AppCompat.Widget.PopupMenu.MenuItemClickEventArgs e)
        {
            // Feedback is given before any item is handled, including items that have no case.
            FuncSystem.Vibrator(this, 30);
            try
            {
                Intent intent = new Intent(this, typeof(SubActivity.Mode.AutoAdd));
                intent.PutExtra("mode_classify", Const.eModeClassify.EVENT.ToString());
                // Only menu_event_update has a case; other items do nothing.
                switch (e.Item.ItemId)
                {
                    case Resource.Id.menu_event_update:
                    {
                        // The unit-list request starts before the type check and is awaited only
                        // in the branches that use it; the other branches go on without awaiting
                        // it.
                        var listNodeUnitTask = DMLGroup.GetViewListUnitAsync("", "", "", "", 3, 0);
                        // Auto-mode units open the event editor in UPDATE mode, keyed by MAC
                        // address and unit id, after the fetched list is stored in
                        // BeanFactory.Current.listNodeUnit.
                        if (mSelectNodeUnit.eUnitType == Const.eUnitType.AUTO_MODE ||
                            mSelectNodeUnit.eUnitType == Const.eUnitType.AUTO_MODE_NEW)
                        {
                            BeanFactory.Current.listNodeUnit = await listNodeUnitTask;
                            intent.PutExtra("mac_address", mSelectNodeUnit.mac_address);
                            intent.PutExtra("schedule_key", mSelectNodeUnit.unit_id);
                            intent.PutExtra("mode", Const.eMode.UPDATE.ToString());
                            FuncSystem.ShowActivity(this, intent);
                        }
                        else if (mSelectNodeUnit.eUnitType == Const.eUnitType.SA_IR1 ||
                                 mSelectNodeUnit.eUnitType == Const.eUnitType.SCHEDULE_IR ||
                                 mSelectNodeUnit.eUnitType == Const.eUnitType.SCHEDULE_RELAY)
                        {

                        }
                        else if (mSelectNodeUnit.eUnitType == Const.eUnitType.SCHEDULE_UNIT485)
                        {
                            // UNIT485 schedules open the schedule editor in UPDATE mode, with the
                            // MAC address and the unit id as schedule_key.
                            intent = new Intent(this, typeof(SubActivity.Unit485.ScheduleData2));
                            intent.PutExtra("mac_address", mSelectNodeUnit.mac_address);
                            intent.PutExtra("schedule_key", mSelectNodeUnit.unit_id);
                            intent.PutExtra("mode", Const.eMode.UPDATE.ToString());
                            FuncSystem.ShowActivity(this, intent);
                        }
                        else if (mSelectNodeUnit.eUnitType == Const.eUnitType.EXT ||
                                 mSelectNodeUnit.eUnitType == Const.eUnitType.ADD ||
                                 mSelectNodeUnit.eUnitType == Const.eUnitType.BLANK)
                        {

                        }
                        else
                        {
                            // All other types open the unit editor in UPDATE mode, with the
                            // fetched unit list placed in BeanFactory.Current.registerListUnit
                            // before the screen starts.
                            List<NodeUnit> listNodeUnit = await listNodeUnitTask;
                            BeanFactory.Current.registerListUnit = listNodeUnit;

                            intent = new Intent(this, typeof(SubActivity.Unit.Add));
                            intent.PutExtra("mode", Const.eMode.UPDATE.ToString());
                            intent.PutExtra("mac_address", mSelectNodeUnit.mac_address);
                            intent.PutExtra("unit_type", mSelectNodeUnit.unit_type);
                            intent.PutExtra("unit_id", mSelectNodeUnit.unit_id);

                            // Sensors are sent with a fixed reg_addr "0" and func "1". Other units
                            // send their own values; for example, function 3 with start address
                            // 100 gives func "3" and reg_addr "100".
                            if (mSelectNodeUnit.eUnitType == Const.eUnitType.SENSOR
                                || mSelectNodeUnit.eUnitType == Const.eUnitType.ENVIRONMENT_SENSOR)
                            {
                                intent.PutExtra("reg_addr", "0");
                                intent.PutExtra("func", "1");
                            }
                            else
                            {
                                intent.PutExtra("func", mSelectNodeUnit.function.ToString());
                                intent.PutExtra("reg_addr", mSelectNodeUnit.req_start_address.ToString());
                            }

                            intent.PutExtra("ir_code", mSelectNodeUnit.ir_code.ToString());
                            intent.PutExtra("create_time", mSelectNodeUnit.create_time);
                            FuncSystem.ShowActivity(this, intent);
                        }
                    }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors from the fetch or from starting the screen are only logged.
                FuncLog.LogWrite(ex);
            }
        }
        #endregion
    }
}
