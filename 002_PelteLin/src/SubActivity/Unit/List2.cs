/*
 * Shows the registered units for the gateway picked in a spinner, lets the user sort and
 * drag-reorder them, and opens the add, update, copy, delete and per-type setting screens.
 * OnCreate finds the views and calls Init, which fills the gateway spinner and attaches the
 * adapter. Picking a gateway saves its MAC and calls RefreshList, which loads units through
 * DMLGroup, drops schedule types, publishes the result to BeanFactory.Current.registerListUnit and
 * calls RefreshDisplaySort. RefreshDisplaySort filters mList by mNodeGateway, sorts by eSortMethod
 * into the adapter, and may send requests to units. OnPause and OnDestroy save the adapter's order
 * when its positionChange flag is set.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Android.Views.InputMethods;
using PelteLin.Adapters;
using PelteLin.Common;
using PelteLin.REST;
using Newtonsoft.Json;
using System.Linq;
using PelteLin.Models;
using PelteLin.Simple;
using AndroidX.SwipeRefreshLayout.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.AppCompat.App;
using PelteLin.SubActivity.Unit485;
using PelteLin;

namespace PelteLin.SubActivity.Unit
{
    [Android.App.Activity(Label = "List2", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class List2 : Android.App.Activity, IOnLongClickListener, IOnClickListener
    {
        /// <summary>
        /// Full unit list across all gateways, with schedule types removed. RefreshList replaces
        /// it, and RefreshDisplaySort reads it to build the per-gateway view.
        /// </summary>
        private List<NodeUnit> mList = new List<NodeUnit>();
        /// <summary>
        /// Taken from BeanFactory.User.UserID in OnCreate and sent as the "group_id" extra when the
        /// Add screen opens in ADD mode.
        /// </summary>
        private string mGroupID = "";

        private AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout mSwipeRefreshLayout;
        public ProgressBar progressBar;

        /// <summary>
        /// Gateway currently chosen in cboGateway, set only by CboGateway_ItemSelected. While it is
        /// null, OnResume schedules no refresh and RefreshDisplaySort shows every unit in mList.
        /// </summary>
        private NodeGateway mNodeGateway;
        /// <summary>
        /// Created once in Init. RefreshDisplaySort swaps its mListUnit on every redraw, and
        /// OnPause and OnDestroy read that list back to save the order.
        /// </summary>
        private ListUnitAdapter mListAdapter;
        private ItemTouchHelper mItemTouchHelper;

        private ImageView mMenuLeft;
        private ImageView mMenuRight;
        private TextView btnSortMenu;
        private LinearLayout laySort;
        private Spinner cboGateway;
        private RecyclerView mRecyclerView;
        private TextView mTxtTitle;

        /// <summary>
        /// Sort choice set by MenuSort_MenuItemClick. RefreshDisplaySort handles None in the same
        /// branch as AddrAsc, which matches the label OnCreate puts on btnSortMenu.
        /// </summary>
        private Const.eSortMethod eSortMethod;

        /// <summary>
        /// Views must be found before Init runs, because Init attaches the adapter to
        /// mRecyclerView. Any exception here is only logged, so a failure can leave the screen
        /// partly wired.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                SetContentView(Resource.Layout.list_unit);

                // Stored once here and later passed to the Add screen as the group id.
                mGroupID = BeanFactory.User.UserID;

                mSwipeRefreshLayout = FindViewById<AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout>(Resource.Id.swipe_refresh_layout);
                // A pull-to-refresh reloads the whole list through RefreshList.
                mSwipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;
                progressBar = FindViewById<ProgressBar>(Resource.Id.progressBar);

                mMenuLeft = FindViewById<ImageView>(Resource.Id.menuLeft);
                mMenuRight = FindViewById<ImageView>(Resource.Id.menuRight);
                btnSortMenu = FindViewById<TextView>(Resource.Id.btnSortMenu);
                // The starting label is the same text the AddrAsc and None branch of
                // RefreshDisplaySort writes.
                btnSortMenu.Text = "주소 ↑";
                laySort = FindViewById<LinearLayout>(Resource.Id.laySort);

                mTxtTitle = FindViewById<TextView>(Resource.Id.txtTitle);

                mRecyclerView = FindViewById<RecyclerView>(Resource.Id.mRecyclerView);
                mRecyclerView.HasFixedSize = true;

                // A grid with a span count of 1 lays rows out as a single-column list.
                GridLayoutManager lGridLayoutManager = new GridLayoutManager(this, 1);
                mRecyclerView.SetLayoutManager(lGridLayoutManager);

                mMenuLeft.SetBackgroundResource(Resource.Drawable.ic_action_bar_close);
                mMenuRight.SetBackgroundResource(Resource.Drawable.ic_action_bar_add);

                mTxtTitle.Text = "제어 장치 관리";

                mMenuLeft.Click += BtnMenuLeft_Click;
                mMenuRight.Click += MMenuRight_Click;
                laySort.Click += LaySort_Click;

                // Init is called last. RefreshList, which the spinner selection leads to, returns
                // early while mTxtTitle is null, so the title view has to exist first.
                Init();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /**
         * 초기화
         */
        private void Init()
        {
            // mList is empty at this point, so the adapter shows no rows until the first gateway
            // selection runs RefreshList.
            try
            {
                //-------------------------------------------------------------------------
                //그룹(게이트웨이)
                cboGateway = (Spinner)FindViewById(Resource.Id.cboGateway);
                // Selecting a gateway is the path that loads data: the handler saves the MAC and
                // calls RefreshList.
                cboGateway.ItemSelected += CboGateway_ItemSelected;

                // Reads the MAC that CboGateway_ItemSelected stores under this same key and hands
                // it to SpinnerGatewayList along with the spinner.
                string list_mac_address = FuncSystem.getPreferencesString(this, Const.eSaveKey.list_mac_address.ToString());
                FuncControl.SpinnerGatewayList(ref cboGateway, this, false, list_mac_address);

                //-------------------------------------------------------------------------
                //장치 리스트 구성
                mList = new List<NodeUnit>();
                // On the new empty list this leaves it empty. It is called again in RefreshList
                // once real data arrives.
                ExcludeScheduleItems();

                // The adapter starts with this list object. Later redraws replace
                // mListAdapter.mListUnit instead of changing mList.
                mListAdapter = new ListUnitAdapter(mList, this, this);
                // MORE mode means MMenuRight_Click takes its else branch and opens the Add screen.
                // That click shows the removal dialog only when the mode is DELETE.
                mListAdapter.eWorkMode = Const.eWorkMode.MORE;
                mListAdapter.ItemClick += MListGroupUnitAdapter_ItemClick;
                mListAdapter.ItemMenuClick += MListGroupUnitAdapter_ItemMenuClick;
                // Two handlers share ItemMenuClick. They run in subscription order, so the
                // settings popup is shown first.
                mListAdapter.ItemMenuClick += MListGroupUnitAdapter_ItemDeleteClick;
                // Each bind reports its position, which is how the progress alert is closed after
                // the last row is drawn.
                mListAdapter.OnViewHolderBind += MListGroupUnitAdapter_OnViewHolderBind;
                mRecyclerView.SetAdapter(mListAdapter);
                // Drag is enabled on the adapter's callback. OnPause and OnDestroy save the
                // adapter's list when positionChange is set.
                mItemTouchHelper = new ItemTouchHelper(new ItemTouchHelperCallback(mListAdapter) { dragEnabled = true });
                mItemTouchHelper.AttachToRecyclerView(mRecyclerView);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }

            // Runs after the try block, so the bar is hidden even if setup threw.
            if (progressBar != null)
                progressBar.Visibility = ViewStates.Gone;
        }

        /**
         * 우측 상단 추가 메뉴 클릭
         * @param sender
         * @param e
         */
        private void MMenuRight_Click(object sender, System.EventArgs e)
        {
            // Behaviour depends on the adapter's work mode: DELETE asks for confirmation, and any
            // other mode opens the Add screen for the selected gateway.
            try
            {
                FuncSystem.Vibrator(this);

                InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(Activity.InputMethodService);
                EditText edtPassword = new EditText(this);
                AndroidX.AppCompat.App.AlertDialog.Builder builder = new AndroidX.AppCompat.App.AlertDialog.Builder(this);

                // If the spinner has no selection, this is null and reading mac_address further
                // down throws. The catch only logs it, so no screen opens.
                NodeGateway nodeGateway = (NodeGateway)cboGateway.SelectedItem;

                if (mListAdapter.eWorkMode == Const.eWorkMode.DELETE)
                {
                    builder.SetTitle(String.Format("{0}", "제어 장치 제거"));
                    builder.SetMessage(String.Format("선택한 제어장치를 제거 하시겠습니까?\r\n"));
                    // FuncWidgets configures the input field, and the dialog uses it as its
                    // content view.
                    FuncWidgets.PasswordPhoneNumber(ref edtPassword);
                    builder.SetView(edtPassword);
                    builder.SetPositiveButton("확인", (senderAlert, args) =>
                    {
                        string pw = edtPassword.Text;
                        FuncSystem.hideSoftKeyboard(this, edtPassword);

                        // Input that CheckPhoneLastNumber rejects shows an alert and leaves the
                        // lambda.
                        if (FuncAuth.CheckPhoneLastNumber(pw) == false)
                        {
                            FuncLog.Alert(this, "전화번호가 틀립니다.");
                            return;
                        }
                    });
                    builder.SetNegativeButton("취소", (senderAlert, args) =>
                    {
                        FuncSystem.hideSoftKeyboard(this, edtPassword);
                    });

                    AndroidX.AppCompat.App.AlertDialog mDialog = builder.Create();
                    mDialog.Show();

                    // The keyboard is requested after Show, once the field is attached to a
                    // visible dialog.
                    FuncSystem.showSoftKeyboard(this, edtPassword);
                }
                else
                {
                    // The Add screen gets the group id, the gateway MAC and ADD mode. When the
                    // user returns, OnResume reloads the list because mNodeGateway is already set.
                    Intent myIntent = new Intent(this, typeof(Add));
                    myIntent.PutExtra("group_id", mGroupID);
                    myIntent.PutExtra("mac_address", nodeGateway.mac_address);
                    myIntent.PutExtra("mode", Const.eMode.ADD.ToString());

                    StartActivityForResult(myIntent, 0);
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /**
         * 장치 설정
         * @param sender
         * @param e
         */
        private void MListGroupUnitAdapter_ItemMenuClick(object sender, int e)
        {
            try
            {
                // The adapter raises this event with the NodeUnit itself as sender. Its view field
                // is the anchor for the popup.
                NodeUnit item = (NodeUnit)sender;
                ShowPopupMenu(item, item.view);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        private void LaySort_Click(object sender, EventArgs e)
        {
            try
            {
                FuncSystem.Vibrator(this);

                // The sender is laySort, so the sort popup anchors under the sort bar.
                LinearLayout layout = sender as LinearLayout;

                AndroidX.AppCompat.Widget.PopupMenu popupMenu = new AndroidX.AppCompat.Widget.PopupMenu(this, layout);
                popupMenu.Inflate(Resource.Menu.menu_list_sort);
                // A choice made in the popup goes to MenuSort_MenuItemClick, which re-sorts the
                // list.
                popupMenu.MenuItemClick += MenuSort_MenuItemClick;
                popupMenu.Show();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        private async void MenuSort_MenuItemClick(object sender, AndroidX.AppCompat.Widget.PopupMenu.MenuItemClickEventArgs e)
        {
            try
            {
                // Maps each menu id to a sort method. An unknown id leaves eSortMethod unchanged,
                // and the list is still redrawn.
                switch (e.Item.ItemId)
                {
                    case Resource.Id.addr_asc:
                        eSortMethod = Const.eSortMethod.AddrAsc;
                        break;
                    case Resource.Id.addr_desc:
                        eSortMethod = Const.eSortMethod.AddrDesc;
                        break;
                    case Resource.Id.name_asc:
                        eSortMethod = Const.eSortMethod.NameAsc;
                        break;
                    case Resource.Id.name_desc:
                        eSortMethod = Const.eSortMethod.NameDesc;
                        break;
                    case Resource.Id.latest_asc:
                        eSortMethod = Const.eSortMethod.LatestAsc;
                        break;
                    case Resource.Id.latest_desc:
                        eSortMethod = Const.eSortMethod.LatestDesc;
                        break;
                    default:
                        break;
                }

                // Re-sorts the data already in mList without loading it again from DMLGroup.
                await RefreshDisplaySort();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        private async Task RefreshDisplaySort()
        {
            // Works in three steps: filter mList by gateway, sort the result into the adapter,
            // then, during setup, send requests to connected units that report no version.
            try
            {
                List<NodeUnit> listUnit = new List<NodeUnit>();

                //-------------------------------------------------
                //선택된 게이트웨이
                if (mNodeGateway == null || mNodeGateway.mac_address == "")
                {
                    // With no gateway or an empty MAC, listUnit becomes mList itself, not a copy.
                    // The positions on those shared NodeUnits are renumbered 0 to n-1.
                    listUnit = mList;
                    for (int i = 0; i < listUnit.Count; i++)
                        listUnit[i].position = i;
                }
                else
                {
                    // With a gateway, only units whose MAC matches are copied into the new list.
                    // Positions keep the numbering ExcludeScheduleItems gave across the full list,
                    // so units at full indexes 2 and 5 still hold positions 2 and 5.
                    foreach (var item in mList)
                    {
                        if (item.mac_address == mNodeGateway.mac_address)
                            listUnit.Add(item);
                    }
                }

                //-------------------------------------------------
                //정렬
                if (mListAdapter == null)
                    return;

                // Each branch sets the button label and assigns a freshly sorted list to
                // mListUnit. LINQ OrderBy is stable, so ties keep the filtered order.
                switch (eSortMethod)
                {
                    // None falls through to the address-ascending branch, so an unset sort still
                    // orders by address.
                    case Const.eSortMethod.None:
                    case Const.eSortMethod.AddrAsc:
                        {
                            btnSortMenu.Text = "주소 ↑";
                            // Keys are applied in order: sortType, then iUnit_id, then
                            // req_start_address. Two units with equal sortType and iUnit_id 3 and
                            // 1 come out with 1 first. Start addresses only matter when both
                            // earlier keys tie.
                            mListAdapter.mListUnit = listUnit.OrderBy(i => i.sortType).ThenBy(i => i.iUnit_id).ThenBy(i => i.req_start_address).ToList();
                        }
                        break;
                    case Const.eSortMethod.AddrDesc:
                        {
                            btnSortMenu.Text = "주소 ↓";
                            // All three keys are reversed, so the result is the exact reverse of
                            // the ascending order apart from the order of ties.
                            mListAdapter.mListUnit = listUnit.OrderByDescending(i => i.sortType).ThenByDescending(i => i.iUnit_id).ThenByDescending(i => i.req_start_address).ToList();
                        }
                        break;
                    case Const.eSortMethod.LatestAsc:
                        {
                            btnSortMenu.Text = "등록순 ↑";
                            mListAdapter.mListUnit = listUnit.OrderBy(i => i.create_time).ToList();
                        }
                        break;
                    case Const.eSortMethod.LatestDesc:
                        {
                            btnSortMenu.Text = "등록순 ↓";
                            mListAdapter.mListUnit = listUnit.OrderByDescending(i => i.create_time).ToList();
                        }
                        break;
                    case Const.eSortMethod.NameAsc:
                        {
                            btnSortMenu.Text = "장치명 ↑";
                            mListAdapter.mListUnit = listUnit.OrderBy(i => i.unit_name).ToList();
                        }
                        break;
                    case Const.eSortMethod.NameDesc:
                        {
                            btnSortMenu.Text = "장치명 ↓";
                            mListAdapter.mListUnit = listUnit.OrderByDescending(i => i.unit_name).ToList();
                        }
                        break;
                    // An unrecognised value leaves mListUnit as it was, and the adapter is still
                    // told to redraw.
                    default:
                        break;
                }

                // Redrawing binds the rows, and binding the last row closes the progress alert in
                // MListGroupUnitAdapter_OnViewHolderBind.
                mListAdapter.NotifyDataSetChanged();

                //초기 진입시만 리프레쉬
                if (BeanFactory.User.Setup == true)
                {
                    // Runs only while BeanFactory.User.Setup is true. It covers every shown unit
                    // that is connected, whose unitVersion reads as 0 or less, and whose type is
                    // in the list below.
                    foreach (var item in listUnit)
                    {
                        if (item.isConnectionState == true && ExternalMethod.ToDouble(item.unitVersion) <= 0)
                        {
                            if (item.eUnitType == Const.eUnitType.MOTOR_CONTROL ||
                                item.eUnitType == Const.eUnitType.MOTOR_MTC485_AC || item.eUnitType == Const.eUnitType.MOTOR_MTC485_DC || item.eUnitType == Const.eUnitType.MT_5AC || item.eUnitType == Const.eUnitType.MT_5DC || item.eUnitType == Const.eUnitType.MT_8DC || item.eUnitType == Const.eUnitType.MT_FDC || item.eUnitType == Const.eUnitType.RELAY_CONTROL || item.eUnitType == Const.eUnitType.RM_30L || item.eUnitType == Const.eUnitType.MC_220 || item.eUnitType == Const.eUnitType.PC_CONTROL ||
                                item.eUnitType == Const.eUnitType.LSLV_G100 ||  
                                item.eUnitType == Const.eUnitType.RM_5C2 || item.eUnitType == Const.eUnitType.SM_420 || item.eUnitType == Const.eUnitType.SM_BCT || item.eUnitType == Const.eUnitType.IR_1CH || item.eUnitType == Const.eUnitType.DI_D04 || item.eUnitType == Const.eUnitType.DI_W06)
                            {
                                //장치 요청 전송
                                await FuncCommand.CommandControl485Async(item.mac_address, ExternalMethod.ToInt(item.unit_id), item.NodeCodeVer.codeValue, item.NodeCodeVer.codeValue2, 0, null);
                                // The awaited send and the 100 ms pause make the requests go out
                                // one after another, about 100 ms apart.
                                await Task.Delay(100);
                            }
                        }
                    }
                }

                // With no rows nothing binds, so the last-position check in OnViewHolderBind never
                // fires. The alert is closed here instead.
                if (listUnit.Count <= 0)
                    FuncLog.AlertProgressEnd("잠시만 기다려 주십시요.");
            }
            catch(Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /**
         * OnviewHold으로 모든 레이아웃이 그려지면
         */
        private void MListGroupUnitAdapter_OnViewHolderBind(object sender, int e)
        {
            // The progress alert is closed once the last position is bound.
            if (e == mListAdapter.ItemCount - 1)
            {
                // e is the bound position. With 5 rows, ItemCount - 1 is 4, so the alert closes
                // when position 4 binds.
                FuncLog.AlertProgressEnd("잠시만 기다려 주십시요.");
            }
        }

        /**
         * 게이트웨이 선택
         * @param sender
         * @param e
         */
        private async void CboGateway_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                // The sender is the spinner, so its selected item becomes the current gateway.
                mNodeGateway = (NodeGateway)((Spinner)sender).SelectedItem;

                // The saved MAC is read by Init the next time this screen is created.
                FuncSystem.setPreferences(this, Const.eSaveKey.list_mac_address.ToString(), mNodeGateway.mac_address);
                // Reloads from DMLGroup rather than only re-filtering. RefreshDisplaySort then
                // narrows the result to this gateway.
                await RefreshList();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /**
         * 장치 제거 아답터 클릭
         * @param sender
         * @param e
         */
        private void MListGroupUnitAdapter_ItemDeleteClick(object sender, int e)
        {
        }

        /**
         * 장치 아답터 클릭
         * @param sender
         * @param e
         */
        private void MListGroupUnitAdapter_ItemClick(object sender, int e)
        {

        }

        /**
        * Activity가 오른쪽 끝에서 부터 화면에 보여질때
        */
        protected override void OnResume()
        {
            // Finish does not stop this method, so the refresh below may still be scheduled, and
            // base.OnResume runs in every case.
            try
            {
                //앱이 재시작 되야 하면
                if (FuncSystem.IsRestartApp(this) == true)
                {
                    Finish();
                }

                //Activity가 화면에 보여질때
                if (mNodeGateway != null)
                {
                    // The refresh runs only when returning with a gateway already chosen. On first
                    // launch the spinner selection loads the data.
                    Handler mHandler = new Handler(Looper.MainLooper);
                    Action action = new Action(async () =>
                    {
                        await RefreshList();
                    });
                    // The async refresh is posted to the main looper with a 100 ms delay, so it
                    // runs after OnResume has returned.
                    mHandler.PostDelayed(action, 100);
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }

            base.OnResume();
        }

        protected override void OnPause()
        {
            // When the adapter reports a moved position, its current list is saved through
            // DMLGroup.SetGroupUnitList. The flag is not cleared here, so OnDestroy saves the same
            // list again.
            try
            {
                //화면 리스트 position변경이 있으면
                if (mListAdapter.positionChange == true)
                {
                    DMLGroup.SetGroupUnitList(mListAdapter.mListUnit);
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
            base.OnPause();
        }

        protected override void OnDestroy()
        {
            try
            {
                //화면 리스트 position변경이 있으면
                if (mListAdapter.positionChange == true)
                {
                    DMLGroup.SetGroupUnitList(mListAdapter.mListUnit);
                    // Clearing the flag after saving stops a second save of the same order.
                    mListAdapter.positionChange = false;
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }

            base.OnDestroy();
        }

        private void Menu_MenuItemClick(object sender, Android.Widget.PopupMenu.MenuItemClickEventArgs e)
        {
            FuncSystem.Vibrator(this);

            try
            {
                Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
                EditText edtPassword = new EditText(this);
                InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                string pw = string.Empty;

                edtPassword.InputType = Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberVariationPassword;
                edtPassword.Gravity = GravityFlags.Center;
                edtPassword.Hint = "전화번호 마지막 4자리";
                builder.SetView(edtPassword);

                int id = e.Item.ItemId;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        private void BtnMenuLeft_Click(object sender, EventArgs e)
        {
            // Returns Result.Ok to whatever activity started this one and closes the screen.
            try
            {
                FuncSystem.Vibrator(this);

                // SetResult comes before Finish, which hands the result to the caller.
                SetResult(Result.Ok);
                Finish();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        private async void SwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            // The swipe spinner is cleared right away. RefreshList shows progressBar while it
            // works.
            mSwipeRefreshLayout.Refreshing = false;
            await RefreshList();
        }

        private async Task RefreshList()
        {
            try
            {
                // A null title means OnCreate did not finish finding views, so there is nothing to
                // refresh.
                if (mTxtTitle == null)
                {
                    return;
                }

                if (progressBar != null)
                    progressBar.Visibility = ViewStates.Visible;

                // Replaces mList with a fresh load from DMLGroup, using the fixed arguments shown.
                mList = await DMLGroup.GetViewListUnitAsync("", "", "", "", 3, 0);

                // Reads the previous registerListUnit before it is replaced below. Units with a
                // ref_mac_address are written to the console as id/name/ref MAC/ref info.
                foreach (var item in BeanFactory.Current.registerListUnit)
                {
                    if (item.ref_mac_address != "")
                    {
                        Console.WriteLine(string.Format("{0}/{1}/{2}/{3}", item.unit_id, item.unit_name, item.ref_mac_address, item.ref_info));
                    }
                }
                // Schedule units are removed before the list is published, so registerListUnit
                // never holds them after this point.
                ExcludeScheduleItems();

                // Other screens read the filtered full list through
                // BeanFactory.Current.registerListUnit.
                BeanFactory.Current.registerListUnit = mList;

                //화면 새로 그려
                await RefreshDisplaySort();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
            // Runs after the try block, so the bar is hidden whether or not the load succeeded.
            if (progressBar != null)
                progressBar.Visibility = ViewStates.Gone;
        }

        /**
         * 예약 장치 제외
         */
        private void ExcludeScheduleItems()
        {
            try
            {
                //메인화면에 보여지고 있는 리스트
                List<NodeUnit> nodeUnits = BeanFactory.Current.listMainGroup.mListGroupUnitAdapter.mListGroupUnit;

                // Drops the three schedule types and renumbers the rest. For example, [relay,
                // SCHEDULE_IR, motor] becomes [relay, motor] with positions 0 and 1.
                mList = mList.Where(n => !(n.eUnitType == Const.eUnitType.SCHEDULE_IR)).Where(n => !(n.eUnitType == Const.eUnitType.SCHEDULE_RELAY)).Where(n => !(n.eUnitType == Const.eUnitType.SCHEDULE_UNIT485)).ToList();
                for (int i = 0; i < mList.Count; i++)
                    mList[i].position = i;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /**
         * 장치 설정 Popup Menu 표시
         * @param nodeUnit
         * @param anchorView
         */
        private void ShowPopupMenu(NodeUnit nodeUnit, View view)
        {
            try
            {
                // The popup anchors on the row view that was tapped, and its items come from
                // popup_setting.
                AndroidX.AppCompat.Widget.PopupMenu popupMenu = new AndroidX.AppCompat.Widget.PopupMenu(this, view);
                popupMenu.MenuInflater.Inflate(Resource.Menu.popup_setting, popupMenu.Menu);

                // && binds tighter than ||, so each version test applies only to the type it is
                // paired with. An RM_30L at 1.01 hides the setting item and one at 1.02 shows it,
                // while MT_8DC always shows it. The FOX and CONOTEC types depend on the gateway's
                // firm_verF, which needs mNodeGateway to be set.
                if (nodeUnit.eUnitType == Const.eUnitType.ENV_TEMP_HUMI ||
                    nodeUnit.eUnitType == Const.eUnitType.EC10_SOIL_C ||
                    nodeUnit.eUnitType == Const.eUnitType.SM_BCT ||
                    nodeUnit.eUnitType == Const.eUnitType.SM_420 ||

                    nodeUnit.eUnitType == Const.eUnitType.KD5870B ||
                    nodeUnit.eUnitType == Const.eUnitType.RS_CO2_N01_2 ||
                    nodeUnit.eUnitType == Const.eUnitType.SM7870B ||

                    nodeUnit.eUnitType == Const.eUnitType.JF_PRESSURE ||


                    nodeUnit.eUnitType == Const.eUnitType.PYR20 ||
                    nodeUnit.eUnitType == Const.eUnitType.ZTS_300AL_RA_N01 ||
                    nodeUnit.eUnitType == Const.eUnitType.ALS20 ||

                    nodeUnit.eUnitType == Const.eUnitType.TX_R4_16 ||
                    nodeUnit.eUnitType == Const.eUnitType.FX_R4 ||
                    nodeUnit.eUnitType == Const.eUnitType.IS_TM_485_NH_200 ||
                    nodeUnit.eUnitType == Const.eUnitType.WIND_DIRECTION ||
                    nodeUnit.eUnitType == Const.eUnitType.WIND_SPEED ||

                    nodeUnit.eUnitType == Const.eUnitType.FND_4DIGIT ||
                    nodeUnit.eUnitType == Const.eUnitType.FND_6DIGIT ||

                    nodeUnit.eUnitType == Const.eUnitType.CNT_TM100 ||
                    nodeUnit.eUnitType == Const.eUnitType.CNT_TMC100 ||

                    nodeUnit.eUnitType == Const.eUnitType.RM_5C2 && nodeUnit.unitVersion_f >= 0.07 ||
                    nodeUnit.eUnitType == Const.eUnitType.RM_30L && nodeUnit.unitVersion_f >= 1.02 ||
                    nodeUnit.eUnitType == Const.eUnitType.MC_220 && nodeUnit.unitVersion_f >= 1.02 ||
                    nodeUnit.eUnitType == Const.eUnitType.MT_5AC && nodeUnit.unitVersion_f >= 1.01 ||
                    nodeUnit.eUnitType == Const.eUnitType.MT_5DC && nodeUnit.unitVersion_f >= 1.01 ||
                    nodeUnit.eUnitType == Const.eUnitType.MT_8DC ||
                    nodeUnit.eUnitType == Const.eUnitType.MT_FDC ||

                    nodeUnit.eUnitType == Const.eUnitType.XKC_Y25_RS485 ||

                    nodeUnit.eUnitType == Const.eUnitType.FOX_8300R1 && mNodeGateway.firm_verF >= 8.61 ||
                    nodeUnit.eUnitType == Const.eUnitType.FOX_300AR1 && mNodeGateway.firm_verF >= 8.61 ||
                    nodeUnit.eUnitType == Const.eUnitType.CONOTEC_TEMP_HUMI && mNodeGateway.firm_verF >= 8.61 ||
                    nodeUnit.eUnitType == Const.eUnitType.CONOTEC_TEMP && mNodeGateway.firm_verF >= 8.61 ||
                    nodeUnit.eUnitType == Const.eUnitType.FOX_2001FR ||
                    nodeUnit.eUnitType == Const.eUnitType.DSFOX_XR10 ||
                    nodeUnit.eUnitType == Const.eUnitType.ZL_7850R)
                {
                    popupMenu.Menu.FindItem(Resource.Id.menu_setting).SetVisible(true);
                }
                else
                {
                    popupMenu.Menu.FindItem(Resource.Id.menu_setting).SetVisible(false);
                }
                // The listener stores this activity, the adapter and the tapped unit, so it
                // handles the choice for that one unit.
                popupMenu.SetOnMenuItemClickListener(new MyOnMenuItemClickListener(this, mListAdapter, nodeUnit));
                popupMenu.Show();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        public void OnLongClick(RecyclerView.ViewHolder viewHolder)
        {
            try
            {
                // A short vibration is the only response to a long press. The drag itself is
                // handled by ItemTouchHelper.
                FuncSystem.Vibrator(this, 100);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        public void OnClick(RecyclerView.ViewHolder viewHolder)
        {
        }

        /// <summary>
        /// Handles a popup choice for the single unit captured when the popup opened. It starts Add
        /// or a setting screen from the owning activity.
        /// </summary>
        private class MyOnMenuItemClickListener : Java.Lang.Object, AndroidX.AppCompat.Widget.PopupMenu.IOnMenuItemClickListener
        {
            readonly List2 myActivity;
            readonly ListUnitAdapter myAdapter;
            readonly NodeUnit myItemTag;

            public MyOnMenuItemClickListener(List2 pActivity, ListUnitAdapter adapter, NodeUnit itemTag)
            {
                myActivity = pActivity;
                myAdapter = adapter;
                myItemTag = itemTag;
            }

            public bool OnMenuItemClick(IMenuItem item)
            {
                FuncSystem.Vibrator(myActivity);

                InputMethodManager mIMEMgr = (InputMethodManager)myActivity.GetSystemService(Context.InputMethodService);
                // Update, copy and delete all use this Add intent and differ only in the mode
                // extra. The setting case replaces it with a type-specific screen.
                Intent myIntent = new Intent(myActivity, typeof(Add));

                switch (item.ItemId)
                {
                    case Resource.Id.menu_update:
                        {
                            // For the listed control types, a request is sent to the unit through
                            // CommandControl485 before the update screen opens. The unit itself is
                            // passed as the last argument.
                            if (myItemTag.eUnitType == Const.eUnitType.MOTOR_CONTROL ||
                                myItemTag.eUnitType == Const.eUnitType.MOTOR_MTC485_AC || myItemTag.eUnitType == Const.eUnitType.MOTOR_MTC485_DC || myItemTag.eUnitType == Const.eUnitType.MT_5AC || myItemTag.eUnitType == Const.eUnitType.MT_5DC || myItemTag.eUnitType == Const.eUnitType.MT_8DC || myItemTag.eUnitType == Const.eUnitType.MT_FDC || myItemTag.eUnitType == Const.eUnitType.RELAY_CONTROL || myItemTag.eUnitType == Const.eUnitType.PC_CONTROL || myItemTag.eUnitType == Const.eUnitType.RM_30L || myItemTag.eUnitType == Const.eUnitType.MC_220 ||
                                myItemTag.eUnitType == Const.eUnitType.RM_5C2 || myItemTag.eUnitType == Const.eUnitType.SM_BCT || myItemTag.eUnitType == Const.eUnitType.SM_420 || myItemTag.eUnitType == Const.eUnitType.IR_1CH || myItemTag.eUnitType == Const.eUnitType.DI_D04 || myItemTag.eUnitType == Const.eUnitType.DI_W06)
                            {
                                FuncCommand.CommandControl485(myItemTag.mac_address, ExternalMethod.ToInt(myItemTag.unit_id), myItemTag.NodeCodeVer.codeValue, myItemTag.NodeCodeVer.codeValue2, 0, null, myItemTag);
                            }

                            // The extras identify the unit to the Add screen: MAC, type, id,
                            // function, register address, IR code and creation time.
                            myIntent.PutExtra("mode", Const.eMode.UPDATE.ToString());
                            myIntent.PutExtra("mac_address", myItemTag.mac_address);
                            myIntent.PutExtra("unit_type", myItemTag.unit_type);
                            myIntent.PutExtra("unit_id", myItemTag.unit_id);
                            myIntent.PutExtra("func", myItemTag.function.ToString());
                            myIntent.PutExtra("reg_addr", myItemTag.req_start_address.ToString());
                            myIntent.PutExtra("ir_code", myItemTag.ir_code.ToString());
                            myIntent.PutExtra("create_time", myItemTag.create_time);
                            myActivity.StartActivityForResult(myIntent, 0);
                        }
                        break;
                    case Resource.Id.menu_copy:
                        {
                            myIntent.PutExtra("mode", Const.eMode.COPY.ToString());
                            myIntent.PutExtra("mac_address", myItemTag.mac_address);
                            myIntent.PutExtra("unit_type", myItemTag.unit_type);
                            myIntent.PutExtra("unit_id", myItemTag.unit_id);
                            myIntent.PutExtra("func", myItemTag.function.ToString());
                            myIntent.PutExtra("reg_addr", myItemTag.req_start_address.ToString());
                            myIntent.PutExtra("ir_code", myItemTag.ir_code.ToString());
                            myIntent.PutExtra("create_time", myItemTag.create_time);
                            myActivity.StartActivityForResult(myIntent, 0);
                        }
                        break;
                    case Resource.Id.menu_delete:
                        {
                            myIntent.PutExtra("mode", Const.eMode.DELETE.ToString());
                            myIntent.PutExtra("mac_address", myItemTag.mac_address);
                            myIntent.PutExtra("unit_type", myItemTag.unit_type);
                            myIntent.PutExtra("unit_id", myItemTag.unit_id);
                            myIntent.PutExtra("func", myItemTag.function.ToString());
                            myIntent.PutExtra("reg_addr", myItemTag.req_start_address.ToString());
                            myIntent.PutExtra("ir_code", myItemTag.ir_code.ToString());
                            myIntent.PutExtra("create_time", myItemTag.create_time);
                            myActivity.StartActivityForResult(myIntent, 0);
                        }
                        break;
                    case Resource.Id.menu_setting:
                        {
                            // Each type that ShowPopupMenu shows the setting item for has a case
                            // here. The default keeps the Add intent.
                            switch (myItemTag.eUnitType)
                            {
                                case Const.eUnitType.ENV_TEMP_HUMI:
                                    myIntent = new Intent(myActivity, typeof(SettingSHT20Modbus));
                                    break;
                                case Const.eUnitType.EC10_SOIL_C:
                                    myIntent = new Intent(myActivity, typeof(SettingEC10_SOIL_C));
                                    break;
                                case Const.eUnitType.SM_BCT:
                                    myIntent = new Intent(myActivity, typeof(SettingSM_BCT));
                                    break;
                                case Const.eUnitType.SM_420:
                                    myIntent = new Intent(myActivity, typeof(SettingSM_420));
                                    break;

                                // These sensor types share SettingAddress rather than having their
                                // own screen.
                                case Const.eUnitType.WIND_DIRECTION:
                                case Const.eUnitType.WIND_SPEED:
                                case Const.eUnitType.TX_R4_16:
                                case Const.eUnitType.FX_R4:
                                case Const.eUnitType.IS_TM_485_NH_200:

                                case Const.eUnitType.KD5870B:
                                case Const.eUnitType.JF_PRESSURE:
                                case Const.eUnitType.PYR20:
                                case Const.eUnitType.ALS20:
                                case Const.eUnitType.RS_CO2_N01_2:
                                case Const.eUnitType.SM7870B:
                                case Const.eUnitType.ZTS_300AL_RA_N01:
                                case Const.eUnitType.XKC_Y25_RS485:
                                    myIntent = new Intent(myActivity, typeof(SettingAddress));
                                    break;
                                case Const.eUnitType.FND_4DIGIT:
                                    myIntent = new Intent(myActivity, typeof(SettingFND_4Digit));
                                    break;
                                case Const.eUnitType.FND_6DIGIT:
                                    myIntent = new Intent(myActivity, typeof(SettingFND_6Digit));
                                    break;
                                case Const.eUnitType.CNT_TM100:
                                    myIntent = new Intent(myActivity, typeof(SettingCNT_TM100));
                                    break;
                                case Const.eUnitType.CNT_TMC100:
                                    myIntent = new Intent(myActivity, typeof(SettingCNT_TMC100));
                                    break;
                                case Const.eUnitType.RM_5C2:
                                    myIntent = new Intent(myActivity, typeof(SettingRM_5C2));
                                    break;
                                case Const.eUnitType.RM_30L:
                                    myIntent = new Intent(myActivity, typeof(SettingRM_30L));
                                    break;
                                case Const.eUnitType.MC_220:
                                    myIntent = new Intent(myActivity, typeof(SettingMC_220));
                                    break;
                                case Const.eUnitType.MT_5AC:
                                case Const.eUnitType.MT_5DC:
                                case Const.eUnitType.MT_FDC:
                                case Const.eUnitType.MT_8DC:
                                    myIntent = new Intent(myActivity, typeof(SettingMotorControl));
                                    break;

                                // Three types share the SettingFOX_8300R1 screen.
                                case Const.eUnitType.CONOTEC_TEMP_HUMI:
                                case Const.eUnitType.FOX_300AR1:
                                case Const.eUnitType.FOX_8300R1:
                                    myIntent = new Intent(myActivity, typeof(SettingFOX_8300R1));
                                    break;
                                case Const.eUnitType.CONOTEC_TEMP:
                                    myIntent = new Intent(myActivity, typeof(SettingFOX_2001CC));
                                    break;
                                case Const.eUnitType.FOX_2001FR:
                                    myIntent = new Intent(myActivity, typeof(SettingFOX_2001FR));
                                    break;
                                case Const.eUnitType.DSFOX_XR10:
                                    myIntent = new Intent(myActivity, typeof(SettingDSFOX_XR10));
                                    break;
                                case Const.eUnitType.ZL_7850R:
                                    myIntent = new Intent(myActivity, typeof(SettingZL_7850R));
                                    break;
                                default:
                                    break;
                            }

                            // start_address and reg_addr both carry req_start_address, and
                            // unit_name is sent only to setting screens.
                            myIntent.PutExtra("mac_address", myItemTag.mac_address);
                            myIntent.PutExtra("unit_type", myItemTag.unit_type);
                            myIntent.PutExtra("start_address", myItemTag.req_start_address.ToString());
                            myIntent.PutExtra("unit_name", myItemTag.unit_name);
                            myIntent.PutExtra("unit_id", myItemTag.unit_id);
                            myIntent.PutExtra("func", myItemTag.function.ToString());
                            myIntent.PutExtra("reg_addr", myItemTag.req_start_address.ToString());
                            myIntent.PutExtra("create_time", myItemTag.create_time);
                            myActivity.StartActivityForResult(myIntent, 0);
                        }
                        break;
                }

                // Returns false for every item, including the ones handled above.
                return false;
            }
        }
    }
}
