/*
 * Shows the current store's 485 schedules as a single-column card list that can be reordered by
 * dragging, and opens edit, copy, execute and delete actions for each card. RefreshList fetches
 * the schedules from DMLSchedule for the current store and, unless the manager toggle is checked,
 * keeps only non-manager ones before handing the list to ListScheduleUnitAdapter. Dragging runs
 * the adapter's OnItemMove, which reorders the list, renumbers each item's position and sets
 * positionChange. RefreshList and OnPause send the reordered list back and clear that flag only
 * when the save succeeds. The view holder passes menu-icon taps through the adapter's
 * ItemMenuClick to the activity, which opens a read-only view or a popup menu.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using PelteLin.Common;
using PelteLin.Models;
using PelteLin.REST;
using Android.Graphics;
using AndroidX.RecyclerView.Widget;
using System.Linq;
using AndroidX.SwipeRefreshLayout.Widget;
using AndroidX.AppCompat.Widget;
using PelteLin.Simple;
using AndroidX.CardView.Widget;
using System.Threading.Tasks;

namespace PelteLin.SubActivity.Unit485
{
    /// <summary>
    /// Activity locked to portrait. It implements IOnLongClickListener so the adapter's view
    /// holders can report long presses back to it.
    /// </summary>
    [Activity(Label = "Schedule", ScreenOrientation = ScreenOrientation.Portrait)]
    public class Schedule : Activity , IOnLongClickListener
    {
        private SwipeRefreshLayout mSwipeRefreshLayout;
        private ProgressDialog mProgress;
        private RecyclerView mRecyclerView;
        private Context mContext;

        /// <summary>
        /// Public so it can be reached from outside; Init turns dragEnabled on after attaching it.
        /// </summary>
        public ItemTouchHelperCallback mItemTouchHelperCallback;
        private ItemTouchHelper mItemTouchHelper;
        private ListScheduleUnitAdapter mListScheduleUnitAdapter;

        private ImageView mMenuLeft;
        private ImageView mMenuRight;
        private TextView mTxtTitle;

        /// <summary>
        /// Replaced on every refresh, and the same reference is then handed to the adapter, so
        /// reordering inside the adapter also changes this list.
        /// </summary>
        private List<NodeScheduleUnit485> mListScheduleUnit485 = new List<NodeScheduleUnit485>();
        /// <summary>
        /// When checked, manager schedules are listed too; when unchecked, RefreshList drops every
        /// item with useManager set.
        /// </summary>
        ToggleButton swManager;
        /// <summary>
        /// Builds the header and handlers, then calls Init. Data is not loaded here, because
        /// OnResume runs RefreshList each time the screen appears. Any exception is logged and the
        /// activity stays open.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                SetContentView(Resource.Layout.sublayout_node_schedule);
                mContext = this;

                mProgress = new ProgressDialog(this);
                mProgress.SetMessage("지금 처리 중입니다.\r\n잠시만 기다려 주세요.");
                mProgress.SetCancelable(false);

                mMenuLeft = (ImageView)FindViewById(Resource.Id.menuLeft);
                mMenuRight = (ImageView)FindViewById(Resource.Id.menuRight);
                mTxtTitle = (TextView)FindViewById(Resource.Id.txtTitle);

                mMenuLeft.SetBackgroundResource(Resource.Drawable.icon_left);
                mMenuRight.SetBackgroundResource(Resource.Drawable.ic_menu_plus_square);

                mTxtTitle.Text = "그룹 스케줄 설정";


                this.mMenuLeft.Click += BtnMenuLeft_Click;
                this.mMenuRight.Click += BtnMenuRight_Click;


               

                this.mSwipeRefreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);
                mSwipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;

                // Init looks up views in the layout, so it must run after SetContentView.
                Init();
            }
            catch (Exception e)
            {
                FuncLog.LogWrite(e);
            }
        }

        /// <summary>
        /// Sets up the manager toggle, the list, its adapter and the drag helper. The adapter
        /// starts on an empty list that RefreshList later replaces.
        /// </summary>
        private void Init()
        {
            //RecyclerView 에디 셋팅
            try
            {



                swManager = (ToggleButton)FindViewById(Resource.Id.swManager);
                // The toggle starts checked only for manager users. It is set before the
                // CheckedChange handler is attached, so this first setting does not trigger a
                // refresh.
                if ((!(swManager == null)) && BeanFactory.User.UserAuth.Manager)
                {
                    swManager.Checked = true;
                }
                swManager.CheckedChange += SwManager_CheckedChange;

                // listFilteredGateway is built here but is not read anywhere in this class.
                List<NodeGateway> listFilteredGateway = BeanFactory.Current.listGateway.FindAll(n => n.eFirmwareVersionType == Const.eFirmwareType.GW_485_AI || n.eFirmwareVersionType == Const.eFirmwareType.LORA_GW || n.eFirmwareVersionType==Const.eFirmwareType.NONE).ToList();

                this.mRecyclerView = (RecyclerView)FindViewById(Resource.Id.recyclerview);
                // A span count of 1 lays the cards out in a single column.
                var layoutManager = new GridLayoutManager(this, 1);
                mRecyclerView.SetLayoutManager(layoutManager);
                var decoration = new RecyclerDecoration(2);
                mRecyclerView.AddItemDecoration(decoration);

                mListScheduleUnit485 = new List<NodeScheduleUnit485>();
                mListScheduleUnitAdapter = new ListScheduleUnitAdapter(mListScheduleUnit485, this);
                mRecyclerView.SetAdapter(mListScheduleUnitAdapter);
                mListScheduleUnitAdapter.ItemMenuClick += MListScheduleUnitAdapter_ItemMenuClick;

                // The callback wraps the adapter, whose OnItemMove reorders the items while the
                // user drags.
                mItemTouchHelperCallback = new ItemTouchHelperCallback(mListScheduleUnitAdapter);
                mItemTouchHelper = new ItemTouchHelper(mItemTouchHelperCallback);
                mItemTouchHelper.AttachToRecyclerView(mRecyclerView);
                mItemTouchHelperCallback.dragEnabled = true;
            }
            catch (Exception e)
            {
                FuncLog.LogWrite(e);
            }
        }
        /// <summary>
        /// The sender is the card's menu ImageView, whose Tag OnBindViewHolder set to the schedule
        /// item; the position argument is not used. A non-manager user who taps a manager schedule
        /// gets ScheduleData2 in INFO mode for that mac address and key. Every other case opens the
        /// popup menu.
        /// </summary>
        private void MListScheduleUnitAdapter_ItemMenuClick(object sender, int e)
        {
            try
            {
                ImageView image = (ImageView)sender;
                NodeScheduleUnit485 itemTag = (NodeScheduleUnit485)image.Tag;

                Intent nextIntent = new Intent(mContext, typeof(ScheduleData2));


                //관리 스케줄 일때
                if (itemTag.useManager == true)
                {
                    //사용자 정보가 관리자가 아닌경우
                    if (BeanFactory.User.UserAuth.Manager == false)
                    {
                        nextIntent.PutExtra("mac_address", itemTag.macAddress);
                        nextIntent.PutExtra("schedule_key", itemTag.ScheduleKey);
                        nextIntent.PutExtra("mode", Const.eMode.INFO.ToString());

                        FuncSystem.ShowActivity(this, nextIntent);

                    }
                    else
                    {
                        ShowPopupMenu(image);
                    }
                }
                else
                {
                    ShowPopupMenu(image);
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// Reloads the list so the filter in RefreshList matches the new toggle state.
        /// </summary>
        private async void SwManager_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            await RefreshList();

        }

        /// <summary>
        /// Closes the progress dialog if it is still showing when the activity stops.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();

            if ((mProgress != null) && (mProgress.IsShowing))
            {
                mProgress.Dismiss();
            }
        }

        /// <summary>
        /// Saves a pending drag order when leaving the screen. base.OnPause runs first, before the
        /// save is awaited. The flag is cleared only when the save reports success. After a failure
        /// it stays set, so the next RefreshList sends the order again.
        /// </summary>
        protected override async void OnPause()
        {
            base.OnPause();

            if ((mListScheduleUnitAdapter != null) && (mListScheduleUnitAdapter.positionChange ==true)) 
            {
                //드래그해서 추서변경
                bool isUpdate = await DMLSchedule.Unit485UpdateFlagListAsync(mListScheduleUnitAdapter.lstScheduleUnit485); ;
                mListScheduleUnitAdapter.positionChange = !isUpdate;
                if(isUpdate ==false)
                {
                    FuncLog.Alert(this, "485기기 스케줄 설정을 등록하는데 실패하였습니다.");
                }
            }

        }

        /// <summary>
        /// base.OnResume runs first, before the refresh is awaited. The catch covers only the refresh.
        /// </summary>
        protected override async void OnResume()
        {
            // Runs before anything is awaited; the try block below covers only the restart check
            // and the refresh.
            base.OnResume();

            try
            {

                //에러발생 앱 재실행(R + L 스위치)인경우
                if (FuncSystem.IsRestartApp(this) == true)
                {
                    // Finish only asks for the activity to close; execution still goes on to the
                    // refresh below.
                    Finish();
                }

              await  RefreshList();

            }
            catch (Exception e)
            {
                FuncLog.LogWrite(e);
            }
        }


        /// <summary>
        /// Opens ScheduleData2 in ADD mode with no mac address or key. No result handler is
        /// overridden here, so the new entry appears through OnResume's refresh when this screen
        /// returns.
        /// </summary>
        private void BtnMenuRight_Click(object sender, EventArgs e)
        {
            Intent nextIntent = new Intent(mContext, typeof(ScheduleData2));
            nextIntent.PutExtra("mode", Const.eMode.ADD.ToString());

            StartActivityForResult(nextIntent, 0);

        }


        /// <summary>
        /// SetResult is called before Finish, which hands the result to the caller.
        /// </summary>
        private void BtnMenuLeft_Click(object sender, EventArgs e)
        {
            // The 30 ms vibration is outside the try block, so a failure there skips SetResult and
            // Finish.
            FuncSystem.Vibrator(this, 30);

            try
            {
                SetResult(Result.Ok);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }

            this.Finish();
        }

        #region PopupMenu

        /// <summary>
        /// The view's Tag holds the schedule item set in OnBindViewHolder. The menu listener gets
        /// the activity, the adapter and that item, so it can act on the item and refresh the list.
        /// </summary>
        private void ShowPopupMenu(View view)
        {
            NodeScheduleUnit485 itemTag = (NodeScheduleUnit485)view.Tag;

            AndroidX.AppCompat.Widget.PopupMenu popupMenu = new AndroidX.AppCompat.Widget.PopupMenu(this, view);
            popupMenu.MenuInflater.Inflate(Resource.Menu.menu_schedule_node, popupMenu.Menu);
            popupMenu.SetOnMenuItemClickListener(new MyOnMenuItemClickListener(this, mListScheduleUnitAdapter, itemTag));
            popupMenu.Show();
        }
        /// <summary>
        /// Handles popup menu choices for one schedule item, which is captured when the popup is
        /// built.
        /// </summary>
        public class MyOnMenuItemClickListener :
        Java.Lang.Object, AndroidX.AppCompat.Widget.PopupMenu.IOnMenuItemClickListener
        {
            readonly Schedule myActivity;
            private ListScheduleUnitAdapter myAdapter;
            private NodeScheduleUnit485 myItemTag;

            public MyOnMenuItemClickListener(Schedule pActivity, ListScheduleUnitAdapter adapter, NodeScheduleUnit485 itemTag)
            {
                this.myActivity = pActivity;
                this.myAdapter = adapter;
                this.myItemTag = itemTag;
            }

            /// <summary>
            /// The intent, dialog builder and EditText are created on every click, but each case
            /// uses only some of them. It returns false for every item, including the ones it
            /// handles.
            /// </summary>
            public bool OnMenuItemClick(IMenuItem item)
            {
                Intent nextIntent = new Intent(myActivity.ApplicationContext, typeof(ScheduleData2));

                Android.App.AlertDialog.Builder alert = new AlertDialog.Builder(myActivity);
                EditText edtPassword = new EditText(myActivity);
                String password = string.Empty;

                switch (item.ItemId)
                {
                    case Resource.Id.action_excution:
                        #region Excution
                        alert.SetTitle(string.Format("{0}", "확인"));
                        alert.SetMessage(string.Format("{0}의 스케줄을 실행 하시겠습니까?", myItemTag.Comment));

                        // Confirming sends the schedule command for this item through FuncCommand;
                        // cancelling only hides the keyboard.
                        alert.SetPositiveButton("확인", (senderAlert, args) =>
                        {
                            FuncSystem.hideSoftKeyboard(myActivity, edtPassword);
                            FuncCommand.CommandScheduleUnit485(myItemTag, myActivity);
                        });

                        alert.SetNegativeButton("취소", (senderAlert, args) =>
                        {
                            FuncSystem.hideSoftKeyboard(myActivity, edtPassword);
                        });

                        Dialog dialog = alert.Create();
                        dialog.Show();
                        FuncSystem.showSoftKeyboard(myActivity, edtPassword, 100);
                        #endregion
                        break;
                    case Resource.Id.action_update:

                        // Update and clone send the same mac address and schedule key and differ
                        // only in the mode extra. Both are started with request code 0.
                        nextIntent.PutExtra("mac_address", myItemTag.macAddress);
                        nextIntent.PutExtra("schedule_key", myItemTag.ScheduleKey);

                        nextIntent.PutExtra("mode", Const.eMode.UPDATE.ToString());

                        myActivity.StartActivityForResult(nextIntent, 0);
                        break;
                    case Resource.Id.action_clone:

                        nextIntent.PutExtra("mac_address", myItemTag.macAddress);
                        nextIntent.PutExtra("schedule_key", myItemTag.ScheduleKey);

                        nextIntent.PutExtra("mode", Const.eMode.COPY.ToString());

                        myActivity.StartActivityForResult(nextIntent, 0);
                        break;
                    case Resource.Id.action_delete:
                        #region Delete
                        alert.SetTitle("485기기 스케줄 삭제 \r\n");
                        FuncWidgets.PasswordPhoneNumber(ref edtPassword);
                        // The message is the item's comment, its day-of-week text and an HH:MM
                        // time taken from the first four characters of ActionTime. For example,
                        // "0730" becomes "07:30". Substring needs ActionTime to be at least four
                        // characters long.
                        alert.SetMessage(string.Format("{0} {1}", myItemTag.Comment, string.Format("{0} {1:00}:{2:00}", FuncStateString.DayOfWeekStringFromBinary(myItemTag.DayOfWeek), myItemTag.ActionTime.Substring(0, 2), myItemTag.ActionTime.Substring(2, 2))));

                        FuncWidgets.PasswordPhoneNumber(ref edtPassword);
                        alert.SetView(edtPassword);

                        alert.SetPositiveButton("확인", async (senderAlert, args) =>
                        {

                            // Deletion goes ahead only if the typed text passes
                            // CheckPhoneLastNumber. DeleteUnit485 is called synchronously, and the
                            // list is reloaded only after it reports success.
                            password = edtPassword.Text;

                            FuncSystem.hideSoftKeyboard(myActivity, edtPassword);
                            if (FuncAuth.CheckPhoneLastNumber(password).Equals(true))
                            {
                                bool issuccess = false;
                                issuccess = DMLSchedule.DeleteUnit485(myItemTag.ScheduleKey);

                                if (issuccess == true)
                                {
                                    await myActivity.RefreshList();
                                }
                                else
                                {
                                    FuncLog.Alert(myActivity, "485기기 스케줄이 정상적으로 삭제 되지 않았습니다.");
                                }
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

                        alert.Show();
                        FuncSystem.showSoftKeyboard(myActivity, edtPassword, 100);



                        #endregion
                        break;

                }
                return false;
            }


        }
        #endregion

        /// <summary>
        /// Refreshing is set to false after the awaited reload so the spinner stops. RefreshList
        /// catches its own exceptions, so this line is still reached when loading fails.
        /// </summary>
        private async void SwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            await RefreshList();
            mSwipeRefreshLayout.Refreshing = false;
        }


        /// <summary>
        /// First sends any pending drag order, then loads the store's 485 schedules with three
        /// empty filter arguments. It applies the manager filter and pushes the result to the
        /// adapter. It returns true only when the filtered list is not empty, and false for a null
        /// result, an empty list or an exception. The shown callers await it but do not use the
        /// result.
        /// </summary>
        private async Task<bool> RefreshList() 
        {
            try
            {

                // positionChange is cleared once the order is saved, so a drag is sent once; a
                // failed save keeps it set and is tried again.
                if((mListScheduleUnitAdapter != null) && (mListScheduleUnitAdapter.positionChange == true))
                {
                    //드래그해서 추서변경
                    bool isUpdate = await DMLSchedule.Unit485UpdateFlagListAsync(mListScheduleUnitAdapter.lstScheduleUnit485); ;
                    mListScheduleUnitAdapter.positionChange = !isUpdate;
                    if (isUpdate == false)
                    {
                        FuncLog.Alert(this, "485기기 스케줄 설정을 등록하는데 실패하였습니다.");
                    }
                }
                // GetUnit485Schedule is called without await. If it returns null, the adapter
                // keeps showing the previous list.
                mListScheduleUnit485 = DMLSchedule.GetUnit485Schedule(BeanFactory.Current.nodeStore.store_id, "" , "", "");
                if (mListScheduleUnit485 != null)
                {
                    if (swManager.Checked == false)
                    {
                        // With the toggle off, only items with useManager false remain. For
                        // example, three manager schedules and two others leave two cards.
                        mListScheduleUnit485 = mListScheduleUnit485.Where(n => n.useManager == false).ToList();
                    }
                    mListScheduleUnitAdapter.lstScheduleUnit485 = mListScheduleUnit485;
                    mListScheduleUnitAdapter.NotifyDataSetChanged();

                    if (mListScheduleUnit485.Count > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                FuncLog.LogWrite(e);
            }

          return false;
        }

        /// <summary>
        /// Called through LongClickListenerHelper from a card's long press; it only gives a 100 ms
        /// vibration.
        /// </summary>
        public void OnLongClick(RecyclerView.ViewHolder viewHolder)
        {
            try
            {
                FuncSystem.Vibrator(this, 100);
            }
            catch (Exception e)
            {
                FuncLog.LogWrite(e);
            }
        }
    }

    /// <summary>
    /// Binds schedule items to cards and reorders them during drags. lstScheduleUnit485 is public
    /// and is replaced by Schedule.RefreshList. positionChange stays true from the first move until
    /// Schedule saves the order successfully.
    /// </summary>
    public class ListScheduleUnitAdapter : RecyclerView.Adapter ,IItemTouchHelperAdapter
    {

        public event EventHandler<NodeScheduleUnit485> OnMove;
        public event EventHandler<int> ItemClick;
        public event EventHandler<int> ItemMenuClick;

        public bool positionChange = false;

        public List<NodeScheduleUnit485> lstScheduleUnit485;

        private readonly Schedule myParent;
        private IOnLongClickListener mLongClickListener;

        public ListScheduleUnitAdapter(List<NodeScheduleUnit485> items, Schedule pList)
        {
            this.lstScheduleUnit485 = items;
            this.myParent = pList;
            mLongClickListener = pList;

        }
        /// <summary>
        /// Each holder gets the click callbacks and the activity as long-click listener, so events
        /// from a card come back through this adapter or the activity.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.sublayout_node_schedule_item, parent, false);

            return new ListScheduleUnitAdapter2ViewHolder(itemView, OnClick, OnMenuClick , mLongClickListener);
        }

        /// <summary>
        /// Manager schedules get a lavender background and the scheduler icon, and others get grey
        /// and the watch icon. Developer users also see the ScheduleKey after the title. Exceptions
        /// while binding are logged, which leaves that card partly filled.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ListScheduleUnitAdapter2ViewHolder vh = holder as ListScheduleUnitAdapter2ViewHolder;

            try
            {
                NodeScheduleUnit485 item = lstScheduleUnit485[position];

                vh.imgActionMenu.Visibility = ViewStates.Visible;

                if(item.useManager)
                {
                    vh.layCardViewSub1.SetBackgroundColor(Color.ParseColor("#DCD3E7"));
                }
                else
                {
                    vh.layCardViewSub1.SetBackgroundColor(Color.ParseColor("#EEEEEE"));
                }
                vh.txtTitle.Text =  $"{lstScheduleUnit485[position].Comment}";
                if (BeanFactory.User.Developer)
                {
                    vh.txtTitle.Text = $"{vh.txtTitle.Text} - {lstScheduleUnit485[position].ScheduleKey}";
                }

                vh.txtTitle.SetTextColor(Android.Graphics.Color.ParseColor("#000000"));

                // ActionTime is shown as hours and minutes split at its second character. For
                // example, "0730" shows as "07 : 30".
                vh.txtActionTime.Text = $"{lstScheduleUnit485[position].ActionTime.Substring(0, 2)} : {lstScheduleUnit485[position].ActionTime.Substring(2, 2)}";

                vh.txtDayOfWeek.Text = FuncStateString.DayOfWeekStringFromBinary(item.DayOfWeek);

                if (lstScheduleUnit485[position].useManager)
                {
                    vh.imgTitleLeft.SetImageResource(Resource.Drawable.ic_scheduler);
                }
                else
                {
                    vh.imgTitleLeft.SetImageResource(Resource.Drawable.ic_watch);
                }


                // Both tags hold the item; the menu click handler reads it back from the
                // ImageView's Tag.
                vh.imgActionMenu.Tag = item as Java.Lang.Object;
                vh.cardView.Tag = item as Java.Lang.Object;

                 


            }
            catch(Exception e)
            {
                FuncLog.LogWrite(e);
            }
        }
        /// <summary>
        /// Reads the current list, so lstScheduleUnit485 must not be null.
        /// </summary>
        public override int ItemCount
        {
            get { return lstScheduleUnit485.Count; }
        }



        //클릭한 인덱스 반환시 사용
        void OnClick(object sender, int position)
        {
            if (ItemClick != null)
            {
                ItemClick(sender, position);
            }
            


        }

        /// <summary>
        /// Forwards the menu ImageView and the holder position to any ItemMenuClick subscriber.
        /// Nothing is raised when there are no subscribers.
        /// </summary>
        void OnMenuClick(object sender, int position)
        {
            if (ItemMenuClick != null)
            {
                ItemMenuClick(sender, position);
            }

        }

        #region EtcMethod

        /// <summary>
        /// OnMove is raised with the dragged item before the list changes. Swap is applied to each
        /// adjacent pair between the two positions, moving the item one step at a time. Moving from
        /// 1 to 3 swaps (1,2) and then (2,3), so the item lands at 3 and the items at 2 and 3 shift
        /// up to 1 and 2. Every item's position is then reset to its index, and positionChange is
        /// set for the later save. It returns false only if an exception occurs.
        /// </summary>
        public bool OnItemMove(int fromPosition, int toPosition)
        {
            try
            {

                if (OnMove !=null)
                {
                    NodeScheduleUnit485 item = lstScheduleUnit485[fromPosition];
                    OnMove(this, item);

                }
                

                if (fromPosition < toPosition)
                {
                    for (int i = fromPosition; i < toPosition; i++)
                    {
                        ExternalMethod.Swap(lstScheduleUnit485, i, i + 1);
                    }
                }
                else
                {
                    for (int i = fromPosition; i > toPosition; i--)
                    {
                        ExternalMethod.Swap(lstScheduleUnit485, i, i - 1);
                    }
                }

                for (int i = 0; i < lstScheduleUnit485.Count; i++)
                {
                    lstScheduleUnit485[i].position = i;
                }

                positionChange = true;

                NotifyItemMoved(fromPosition, toPosition);

                return true;
            }
            catch (Exception e)
            {
                FuncLog.LogWrite(e);
            }
            return false;
        }
        /// <summary>
        /// Nothing is removed on dismiss; the list changes only through moves and refreshes.
        /// </summary>
        public  void OnItemDismiss(int position)
        {
        }
        #endregion
    }
    /// <summary>
    /// Holds the views of one schedule card and wires its menu-icon tap and long press.
    /// </summary>
    public class ListScheduleUnitAdapter2ViewHolder : RecyclerView.ViewHolder
    {
        public ImageView imgTitleLeft { get; private set; }
        public LinearLayout layCardViewSub1 { get; private set; }

        public TextView txtTitle { get; private set; }
        public TextView txtActionTime { get; private set; }
        public TextView txtDayOfWeek { get; private set; }
        public CardView cardView { get; private set; }
        public LinearLayout layCardView { get; private set; }


        public ImageView imgActionMenu { get; private set; }


        /// <summary>
        /// The listener argument is accepted but not attached to any view. Only listenerMenu and
        /// the long-click listener are wired.
        /// </summary>
        public ListScheduleUnitAdapter2ViewHolder(View itemView, Action<object,int> listener, Action<object, int> listenerMenu , IOnLongClickListener longClicklistener) : base(itemView)
        {
            try
            {
                layCardViewSub1 = itemView.FindViewById<LinearLayout>(Resource.Id.layCardViewSub1);
                cardView = itemView.FindViewById<CardView>(Resource.Id.cardView);
                layCardView = itemView.FindViewById<LinearLayout>(Resource.Id.layCardView);

                imgTitleLeft = itemView.FindViewById<ImageView>(Resource.Id.imgTitleLeft);

                txtTitle = itemView.FindViewById<TextView>(Resource.Id.txtTitle);
                txtActionTime = itemView.FindViewById<TextView>(Resource.Id.txtActionTime);
                txtDayOfWeek = itemView.FindViewById<TextView>(Resource.Id.txtDayOfWeek);


                this.imgActionMenu = itemView.FindViewById<ImageView>(Resource.Id.imgActionMenu);
                this.imgActionMenu.Click += (sender, e) =>
                {
                    // The ImageView itself is passed as the sender so the activity can read the
                    // item from its Tag. Position is read at tap time, so it reflects any earlier
                    // moves.
                    listenerMenu(this.imgActionMenu, this.Position);
                };



                // The helper gets this holder and the activity, so a long press reaches
                // Schedule.OnLongClick.
                itemView.SetOnLongClickListener(new LongClickListenerHelper(this, longClicklistener));

            }
            catch (Exception e)
            {
                FuncLog.LogWrite(e);
            }

        }
    }
}
