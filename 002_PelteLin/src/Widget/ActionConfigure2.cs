/*
 * Lets the user choose which device a newly placed home-screen widget controls. On creation the
 * screen marks its result as canceled, reads the widget id from the launching intent, fills the
 * user spinner from users stored on the phone and reselects the last user chosen. Picking a user
 * refills the gateway spinner, and picking a gateway loads the device list over the network,
 * filters it by that gateway's MAC address and shows it in the current sort order. A long press on
 * a device saves its settings in preferences under keys that end in the widget id, broadcasts a
 * widget update and returns OK; a short press only shows a hint.
 */
using System.Collections.Generic;

using Android.App;

using Android.OS;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Android.Appwidget;
using Android.Content;
using Android.Content.PM;
using System.Linq;
using Android.Views;
using Android.Graphics;

using AndroidX.AppCompat.Widget;


using PelteLin.Simple;
using PelteLin.Common;
using PelteLin.Adapters;
using PelteLin.REST;
using PelteLin.Models;
using System;

namespace PelteLin.Widget
{
    [Activity(Label = "RemoteFarm"
        , ScreenOrientation = ScreenOrientation.Portrait
        , Name = "welvobex.Remote.RemoteFarm.WidgetConfigure")]

    public class ActionConfigure2 : Activity, IOnLongClickListener, IOnClickListener
    {

        /// <summary>
        /// Id of the widget being configured, read from the launching intent; 0 means the intent
        /// carried none.
        /// </summary>
        int mAppWidgetId;
        AppWidgetManager appWidgetManager;
        RemoteViews remoteView;

        /// <summary>
        /// Starts as an empty instance and is replaced whenever the user spinner selection changes,
        /// so OnLongClick always has an object to read the user id from.
        /// </summary>
        NodeUser mNodeUser = new NodeUser();
        /// <summary>
        /// Replaced on each gateway selection; RefreshList also handles a null value by showing
        /// units from every gateway.
        /// </summary>
        NodeGateway mNodeGateway = new NodeGateway();
        NodeStore mNodeStore = new NodeStore();
        NodeCode mNodeControlGroup = new NodeCode();
        object mNodeItem = new object();

        Const.eUnitGroup mEnumDeviceGroup;

        ImageView mMenuLeft, mMenuRight;

        TextView btnSortMenu;
        LinearLayout laySort;

        /// <summary>
        /// Unsorted source list for the current gateway; RefreshDisplaySort builds a new sorted
        /// copy from it each time, so changing the sort order never loses the original order.
        /// </summary>
        List<NodeUnit> mListNodeGroupUnit = new List<NodeUnit>();

        Spinner cboUserID, cboGateway;
        RecyclerView mRecyclerView;
        TextView mTxtTitle;

        ListUnitAdapter mListGroupUnitAdapter;
        /// <summary>
        /// None is displayed the same way as address ascending, so a fresh screen shows units
        /// ordered by address.
        /// </summary>
        Const.eSortMethod eSortMethod = Const.eSortMethod.None;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                // Every step of setup runs inside Init's own handler, so a failure is logged and
                // the activity stays open with whatever views were already set up.
                Init();
            }
            catch (System.Exception ex) { FuncLog.LogWrite(ex); }
        }

        private void Init()
        {
            try
            {
                // Fills in the default server prefix only when no earlier screen has set it, so a
                // widget configured before the main app has run can still reach the server.
                if (FuncHttpUtilManager.url_prex == null || FuncHttpUtilManager.url_prex == string.Empty)
                {
                    FuncHttpUtilManager.url_prex = "https://app-server.example:8443/RemoteShop/RemoteShop2_v1";
                }

                FuncLog.LogWrite("Widget Configure");

                FuncSystem.getPhoneInfo(this);
                // Under the app widget configure contract a canceled result tells the host not to
                // add the widget, so leaving by back or by the left menu button discards the
                // placement; only OnLongClick switches it to OK.
                SetResult(Result.Canceled);
                SetContentView(Resource.Layout.action_configure);
                Intent intent = Intent;
                Bundle extras = intent.Extras;
                intent.AddFlags(ActivityFlags.NewTask);
                if (extras != null)
                {
                    // The default of 0 is used when the extra is missing, which the check below
                    // treats as an invalid id.
                    mAppWidgetId = extras.GetInt(AppWidgetManager.ExtraAppwidgetId, 0);
                }

                if (mAppWidgetId == 0)
                {
                    Finish();
                }

                this.mMenuLeft = (ImageView)FindViewById(Resource.Id.imgMenuLeft);
                this.mMenuRight = (ImageView)FindViewById(Resource.Id.imgMenuRight);

                this.btnSortMenu = (TextView)FindViewById(Resource.Id.btnSort);
                this.laySort = (LinearLayout)FindViewById(Resource.Id.laySort);

                this.mTxtTitle = (TextView)FindViewById(Resource.Id.txtTitle);


                mMenuLeft.SetBackgroundResource(Resource.Drawable.back_btn_s);
                mMenuRight.SetBackgroundResource(Resource.Drawable.tabMenu);

                mMenuLeft.Click += BtnMenuLeft_Click;
                laySort.Click += LaySort_Click;

                mTxtTitle.Text = "위젯 설정";

                cboUserID = (Spinner)FindViewById(Resource.Id.cboUserID);
                cboGateway = (Spinner)FindViewById(Resource.Id.cboGateway);
                mRecyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);

                cboUserID.ItemSelected += CboUserID_ItemSelected;
                cboGateway.ItemSelected += CboGateway_ItemSelected;

                mRecyclerView.HasFixedSize = true;

                // A grid with a span of 1 shows the units as a single-column list.
                GridLayoutManager gridLayoutManager = new GridLayoutManager(this, 1);
                mRecyclerView.SetLayoutManager(gridLayoutManager);

                mListNodeGroupUnit = new List<NodeUnit>();
                // The activity passes itself as both listeners, so taps on rows reach OnClick and
                // long presses reach OnLongClick.
                mListGroupUnitAdapter = new ListUnitAdapter(mListNodeGroupUnit, this, this);
                mListGroupUnitAdapter.ItemClick += ListGroupUnitAdapter_ItemClick;
                mListGroupUnitAdapter.OnViewHolderBind += ListGroupUnitAdapter_OnViewHolderBind;
                mRecyclerView.SetAdapter(mListGroupUnitAdapter);
                // Filling the user spinner triggers its ItemSelected handler, which starts the
                // user, then gateway, then device list chain.
                getUserIDList();
            }
            catch (System.Exception ex) { FuncLog.LogWrite(ex); }
        }

        private void getUserIDList()
        {

            try
            {
                var cboUserID = (Spinner)FindViewById(Resource.Id.cboUserID);
                // The users come from the phone's local store, not from the server.
                var listUser = DMLUser.GetListUserFromPhone();


                FuncControl.Spinner<NodeUser>.ListValue(listUser, ref cboUserID, this);

                // 저장된 User
                string configureUserID = FuncSystem.getPreferencesString(this, Const.eSaveKey.widget_configure_user_id.ToString());

                // Matches the user id that OnLongClick saved the last time a widget was
                // configured; if none matches, the spinner keeps its default selection.
                var savedUser = listUser.Find(n => n.userID == configureUserID);
                if (savedUser != null)
                {
                    // Selecting by the stored position assumes the spinner lists users in the same
                    // order as listUser, since both come from the same list.
                    cboUserID.SetSelection(savedUser.position);
                }

            }
            catch (System.Exception ex) { FuncLog.LogWrite(ex); }
        }

        private void BtnMenuLeft_Click(object sender, System.EventArgs e)
        {
            try
            {

                Finish();
            }
            catch (System.Exception ex) { FuncLog.LogWrite(ex); }
        }

        // 정렬 메뉴
        private void LaySort_Click(object sender, System.EventArgs e)
        {
            try
            {
                FuncSystem.Vibrator(this, 30);

                var menuButton = sender as LinearLayout;
                // The popup is anchored to the sort layout that was tapped, which is why sender is
                // cast to LinearLayout.
                var menuPopup = new AndroidX.AppCompat.Widget.PopupMenu(this, menuButton);
                menuPopup.Inflate(Resource.Menu.sort);
                menuPopup.MenuItemClick += MenuSort_MenuItemClick;
                menuPopup.Show();
            }
            catch (System.Exception ex) { FuncLog.LogWrite(ex); }
        }

        // 메뉴 선택 시 선택 값 정렬
        private void MenuSort_MenuItemClick(object sender, AndroidX.AppCompat.Widget.PopupMenu.MenuItemClickEventArgs e)
        {
            try
            {
                // An item id not listed here leaves the sort method unchanged, and the list is
                // simply redrawn in the current order.
                switch (e.Item.ItemId)
                {
                    case Resource.Id.action_sort_addr_up:
                        this.eSortMethod = Const.eSortMethod.AddrAsc;
                        break;
                    case Resource.Id.action_sort_addr_down:
                        this.eSortMethod = Const.eSortMethod.AddrDesc;
                        break;
                    case Resource.Id.action_sort_name_up:
                        this.eSortMethod = Const.eSortMethod.NameAsc;
                        break;
                    case Resource.Id.action_sort_name_down:
                        eSortMethod = Const.eSortMethod.NameDesc;
                        break;
                    case Resource.Id.action_sort_latest_up:
                        this.eSortMethod = Const.eSortMethod.LatestAsc;
                        break;
                    case Resource.Id.action_sort_latest_down:
                        this.eSortMethod = Const.eSortMethod.LatestDesc;
                        break;
                }

                // Re-sorting works on the already loaded list, so changing the order needs no
                // network call.
                RefreshDisplaySort();

            }
            catch (System.Exception ex) { FuncLog.LogWrite(ex); }
        }

        private void CboUserID_ItemSelected(object sender, Android.Widget.AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                // The spinner holds NodeUser objects, so the selected item is cast back to read
                // its user id.
                mNodeUser = (NodeUser)((Spinner)sender).SelectedItem;
                // Writes the chosen id into the shared static user object, so other code that
                // reads BeanFactory.User sees the user chosen here.
                BeanFactory.User.UserID = mNodeUser.userID;

                // gateway
                FuncControl.SpinnerGatewayList(mNodeUser.userID, ref cboGateway, this, true);
            }
            catch (System.Exception ex) { FuncLog.LogWrite(ex); }
        }

        private void ListGroupUnitAdapter_ItemClick(object sender, int e)
        {
            try
            {
                // Tapping a row only gives haptic feedback; widget setup happens in OnLongClick.
                FuncSystem.Vibrator(this, 30);
            }
            catch (System.Exception ex) { FuncLog.LogWrite(ex); }
        }

        private void ListGroupUnitAdapter_OnViewHolderBind(object sender, int e)
        {

        }

        private void CboGateway_ItemSelected(object sender, Android.Widget.AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                mNodeGateway = (NodeGateway)((Spinner)sender).SelectedItem;
                // Each gateway change reloads the whole unit list from the server rather than
                // filtering a cached copy.
                RefreshList();
            }
            catch (System.Exception ex) { FuncLog.LogWrite(ex); }
        }


        private async void RefreshList()
        {
            try
            {
                // A null title means Init has not reached its view lookups, so the adapter may not
                // exist yet and the method returns without loading.
                if (this.mTxtTitle == null) return;

                var state = FuncNetwork.isNetworkState(this);
                // Without internet access the method returns early, and the list keeps showing the
                // previous gateway's units.
                if (state != Xamarin.Essentials.NetworkAccess.Internet)
                {
                    // 네트워크 연결 실패
                    return;
                }

                // 그룹 리스트
                List<NodeUnit> listNodeUnit = await DMLGroup.GetViewListUnitAsync();

                // An empty or missing gateway MAC keeps every unit; otherwise only units whose
                // mac_address exactly equals the gateway's are kept, e.g. of three units where two
                // match, two are shown.
                if(mNodeGateway == null || mNodeGateway.mac_address == "")
                {
                    mListNodeGroupUnit = listNodeUnit;
                }
                else
                {
                    mListNodeGroupUnit = listNodeUnit.Where(n => n.mac_address == mNodeGateway.mac_address).ToList();
                }


                // The adapter was built with the earlier list object and this method reassigns the
                // field, so the adapter only sees the new units through the sorted copy that
                // RefreshDisplaySort hands it.
                RefreshDisplaySort();
            }
            catch (System.Exception ex) { FuncLog.LogWrite(ex); }
        }

        // 선택한 정렬 상태로 표시
        private void RefreshDisplaySort()
        {
            try
            {
                switch (eSortMethod)
                {
                    // None falls through to AddrAsc; for units with (sortType, iUnit_id) of (2,5),
                    // (1,9) and (1,3), the order shown is (1,3), (1,9), (2,5).
                    case Const.eSortMethod.None:
                    case Const.eSortMethod.AddrAsc:
                        btnSortMenu.Text = "주소 ↑";
                        // Ascending sorts by sortType, then by iUnit_id; descending uses the same
                        // keys reversed, so the two address orders mirror each other.
                        this.mListGroupUnitAdapter.mListUnit = this.mListNodeGroupUnit
                            .OrderBy(i => i.sortType)
                            .ThenBy(i => i.iUnit_id).ToList();
                        break;
                    case Const.eSortMethod.AddrDesc:
                        btnSortMenu.Text = "주소 ↓";
                        this.mListGroupUnitAdapter.mListUnit = this.mListNodeGroupUnit
                            .OrderByDescending(i => i.sortType)
                            .ThenByDescending(i => i.iUnit_id).ToList();
                        break;
                    case Const.eSortMethod.LatestAsc:
                        btnSortMenu.Text = "등록순 ↑";
                        this.mListGroupUnitAdapter.mListUnit = this.mListNodeGroupUnit
                            .OrderBy(i => i.create_time).ToList();
                        break;
                    case Const.eSortMethod.LatestDesc:
                        btnSortMenu.Text = "등록순 ↓";
                        this.mListGroupUnitAdapter.mListUnit = this.mListNodeGroupUnit
                            .OrderByDescending(i => i.create_time).ToList();
                        break;
                    case Const.eSortMethod.NameAsc:
                        btnSortMenu.Text = "장치명 ↑";
                        this.mListGroupUnitAdapter.mListUnit = this.mListNodeGroupUnit
                            .OrderBy(i => i.unit_name).ToList();
                        break;
                    case Const.eSortMethod.NameDesc:
                        btnSortMenu.Text = "장치명 ↓";
                        this.mListGroupUnitAdapter.mListUnit = this.mListNodeGroupUnit
                            .OrderByDescending(i => i.unit_name).ToList();
                        break;
                }
                // Because the adapter gets a whole new list, a full data-set refresh is issued
                // rather than per-item notifications.
                mListGroupUnitAdapter.NotifyDataSetChanged();
            }
            catch (System.Exception ex) { FuncLog.LogWrite(ex); }
        }


        /// <summary>
        /// 목록 중 장치 선택시 이벤트
        /// </summary>
        /// <param name="viewHolder"></param>
        public void OnLongClick(RecyclerView.ViewHolder viewHolder)
        {
            try
            {
                FuncSystem.Vibrator(this, 30);

                // The adapter's view holder carries the NodeItem for the row that was pressed; all
                // saved unit values come from it.
                ListUnitAdapter.UnitViewHolder unitViewHolder = (ListUnitAdapter.UnitViewHolder)viewHolder;


                var hashMap = new Dictionary<string, string>();


                AppWidgetManager appWidgetManager = AppWidgetManager.GetInstance(this);
                RemoteViews remoteView = new RemoteViews(this.PackageName, Resource.Layout.flex_widget);

                // User id and gateway MAC go under fixed keys shared by all widgets, so they only
                // remember the latest choice, which getUserIDList reads back next time.
                FuncSystem.setPreferences(this, Const.eSaveKey.widget_configure_user_id.ToString(), mNodeUser.userID);
                FuncSystem.setPreferences(this, Const.eSaveKey.widget_configure_gateway.ToString(), mNodeGateway.mac_address);


                Intent resultValue = new Intent();

                // 유니트 타입
                FuncSystem.setPreferences(
                    this,
                    string.Format("{0}_{1}", Const.eSaveKey.widget_unit_type.ToString(), mAppWidgetId),
                    unitViewHolder.NodeItem.eUnitType.ToString()
                    );

                // 유니트 아이디
                FuncSystem.setPreferences(
                    this,
                    string.Format("{0}_{1}", Const.eSaveKey.widget_key.ToString(), mAppWidgetId),
                    unitViewHolder.NodeItem.unit_id
                    );

                // 유니트 맥어드레스
                FuncSystem.setPreferences(
                    this,
                    string.Format("{0}_{1}", Const.eSaveKey.widget_mac_address.ToString(), mAppWidgetId),
                    unitViewHolder.NodeItem.mac_address
                    );

                // 유니트 펑션
                if (unitViewHolder.NodeItem.function <= 0)
                {
                    FuncSystem.setPreferences(
                        this,
                        string.Format("{0}_{1}", Const.eSaveKey.widget_func.ToString(), mAppWidgetId),
                        ""
                        );
                }
                else
                {
                    FuncSystem.setPreferences(
                        this,
                        string.Format("{0}_{1}", Const.eSaveKey.widget_func.ToString(), mAppWidgetId),
                        unitViewHolder.NodeItem.function.ToString()
                        );
                }

                // 레지스터 주소
                if (unitViewHolder.NodeItem.req_start_address <= 0)
                {
                    FuncSystem.setPreferences(
                        this,
                        string.Format("{0}_{1}", Const.eSaveKey.widget_reg_addr.ToString(), mAppWidgetId),
                        ""
                        );
                }
                else
                {
                    FuncSystem.setPreferences(
                        this,
                        string.Format("{0}_{1}", Const.eSaveKey.widget_reg_addr.ToString(), mAppWidgetId),
                        unitViewHolder.NodeItem.req_start_address.ToString()
                        );
                }

                // The configure contract expects the result intent to carry the same widget id
                // that was received.
                resultValue.PutExtra(AppWidgetManager.ExtraAppwidgetId, mAppWidgetId);
                var updateIntent = new Intent(AppWidgetManager.ActionAppwidgetUpdate);
                var ids = AppWidgetManager.GetInstance(this).GetAppWidgetIds(new ComponentName(this, this.Class.Name));
                updateIntent.SetAction(AppWidgetManager.ActionAppwidgetUpdate);
                // Restricting the broadcast to this package keeps the update from reaching other
                // apps' widget providers.
                updateIntent.SetPackage(this.PackageName);
                updateIntent.PutExtra(AppWidgetManager.ExtraAppwidgetId, mAppWidgetId);
                updateIntent.PutExtra(AppWidgetManager.ExtraAppwidgetIds, new int[] { mAppWidgetId });
                // The update broadcast goes to this app's provider and carries only this widget's
                // id so the provider can redraw it using the preferences saved above. It is sent
                // before the result is set and the screen closes.
                this.SendBroadcast(updateIntent);
                // Only this path sets OK; every other exit keeps the canceled result set in Init.
                SetResult(Result.Ok, resultValue);

                Finish();

            }
            catch (System.Exception ex) { FuncLog.LogWrite(ex); }
        }

        public void OnClick(RecyclerView.ViewHolder viewHolder)
        {
            try
            {
                FuncSystem.Vibrator(this, 30);
                // A short press only reminds the user that a long press adds the widget.
                FuncLog.ToastShort(this, "추가할 위젯을 길게 누르세요.");
            }
            catch (System.Exception ex) { FuncLog.LogWrite(ex); }
        }

    }
}
