/*
 * One dashboard page: a three-column grid of a group's unit tiles above a horizontal strip of its
 * cameras. RefreshList fetches the units and, optionally, the cameras from DMLGroup. It swaps the
 * data into the adapters and hides MainActivity's progress bar. EditMode, DeleteMode and
 * ActionMode switch the tile adapter's work mode. CCTVStop, PageSelected and the minimize handler
 * stop camera playback, so a page that leaves view or rebuilds its strip does not keep streaming.
 * Init must run before any of these, or they fail inside their own try and are only logged.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using PelteLin.Adapters;
using PelteLin.Common;
using PelteLin.Models;
using PelteLin.REST;
using PelteLin.Simple;

namespace PelteLin.SubActivity.Fragments
{
    /// <summary>
    /// One dashboard page of the main screen: the group's units as tiles and the group's cameras.
    /// Taps and long presses on a tile go to MainActivity.
    /// </summary>
    public class ListMainGroup : Fragment
    {
        #region 변수
        private View mView;

        /// <summary>
        /// An empty id means no group: RefreshList then shows no tiles and skips the camera fetch.
        /// </summary>
        public string mGroupID = string.Empty;

        private RecyclerView mRecyclerView;
        private RecyclerView mRecyclerViewCCTV;

        public ListGroupUnitAdapter mListGroupUnitAdapter;
        public ItemTouchHelper mItemTouchHelper;
        private ItemTouchHelperCallback mItemTouchHelperCallback;

        private ListCCTVAdaper2 mListCCTVAdapter;

        /// <summary>
        /// Starts empty so the adapter created in Init has a list to bind before the first refresh.
        /// </summary>
        private List<NodeUnit> mListGroupUnit = new List<NodeUnit>();
        private List<NodeCCTV> mListCCTV = new List<NodeCCTV>();
        #endregion

        public ListMainGroup(string groupID, int index) : base()
        {
            mGroupID = groupID;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The inflated view is cached, so Init runs once per fragment instance and later calls
            // reuse the same recycler views.
            if (mView != null)
            {
                return mView;
            }

            mView = inflater.Inflate(Resource.Layout.fragment_list_main_group, container, false);

            try
            {
                Init();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }

            return mView;
        }

        private void Init()
        {
            try
            {
                MainActivity main = BeanFactory.Current.MainActivity;

                mRecyclerView = mView.FindViewById<RecyclerView>(Resource.Id.recyclerViewGroupUnit);
                mRecyclerView.SetLayoutManager(new GridLayoutManager(Activity, 3));

                // The adapter holds this list reference; RefreshList later replaces the reference
                // on the adapter directly.
                mListGroupUnitAdapter = new ListGroupUnitAdapter(mGroupID, mListGroupUnit, Activity, main);
                // The page starts in whatever mode MainActivity is in when it is built.
                mListGroupUnitAdapter.eWorkMode = main.mWorkMode;
                mRecyclerView.SetAdapter(mListGroupUnitAdapter);

                // 편집 모드에서 길게 누르면 MainActivity 가 StartDrag 를 부른다.
                mItemTouchHelperCallback = new ItemTouchHelperCallback(mListGroupUnitAdapter);
                // The callback's drag and swipe flags stay false, so tiles move only when a drag
                // is started explicitly.
                mItemTouchHelper = new ItemTouchHelper(mItemTouchHelperCallback);
                mItemTouchHelper.AttachToRecyclerView(mRecyclerView);

                mRecyclerViewCCTV = mView.FindViewById<RecyclerView>(Resource.Id.recyclerViewGroupCCTV);
                // No adapter is set here; ShowCCTV sets one once cameras are loaded.
                mRecyclerViewCCTV.SetLayoutManager(new LinearLayoutManager(Activity, LinearLayoutManager.Horizontal, false));
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        #region 화면 갱신
        /// <summary>
        /// Reloads the group's units, and its cameras when pCCTVRefresh is set.
        /// </summary>
        public async Task RefreshList(bool pCCTVRefresh = true)
        {
            try
            {
                List<NodeUnit> listUnit = new List<NodeUnit>();
                // With no group, listUnit stays an empty list, which clears the tiles below.
                if (mGroupID != string.Empty)
                    listUnit = await DMLGroup.GetViewListUnitAsync(mGroupID);

                // A null result keeps the current tiles instead of blanking them.
                if (listUnit != null)
                {
                    mListGroupUnit = listUnit;

                    if (mListGroupUnitAdapter != null)
                    {
                        mListGroupUnitAdapter.mListGroupUnit = mListGroupUnit;
                        mListGroupUnitAdapter.NotifyDataSetChanged();
                    }
                }

                // Units are refreshed first, so tiles update even if the camera fetch throws.
                if (pCCTVRefresh && mGroupID != string.Empty)
                {
                    List<NodeCCTV> listCCTV = await DMLGroup.GetListCCTVAsync(mGroupID);
                    ShowCCTV(listCCTV);
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }

            // Outside the try, so the progress bar is hidden even when loading failed.
            if (BeanFactory.Current.MainActivity != null)
                BeanFactory.Current.MainActivity.progressBar.Visibility = ViewStates.Gone;
        }

        private void ShowCCTV(List<NodeCCTV> listCCTV)
        {
            try
            {
                // Null if Init failed to find the view.
                if (mRecyclerViewCCTV == null)
                    return;

                // Stops the old adapter's cameras before it is replaced or the strip is hidden.
                CCTVStop(true);

                if (listCCTV == null || listCCTV.Count <= 0)
                {
                    // With no cameras the strip is hidden and the old, already stopped adapter
                    // stays in place.
                    mRecyclerViewCCTV.Visibility = ViewStates.Gone;
                    return;
                }

                mListCCTV = listCCTV;
                // A new adapter is built on each load, and the minimize handler is attached to
                // each new one.
                mListCCTVAdapter = new ListCCTVAdaper2(mListCCTV);

                // 알림으로 들어온 CCTV 를 먼저 보여준다.
                int index = mListCCTV.FindIndex(n => n.cctvCRTime == BeanFactory.NotificationInfo.cctv_id);
                // Checking for an empty id keeps a camera whose cctvCRTime is empty from matching.
                // For ids [a, b, c] and a notification for b, index is 1, so playback starts on b.
                // The id is then cleared, so later refreshes do not jump to it again.
                if (BeanFactory.NotificationInfo.cctv_id != string.Empty && index >= 0)
                {
                    mListCCTVAdapter.currentPoistion = index;
                    BeanFactory.NotificationInfo.cctv_id = string.Empty;
                }

                mListCCTVAdapter.OnMinimizeClick += MListCCTVAdapter_OnMinimizeClick;
                mRecyclerViewCCTV.SetAdapter(mListCCTVAdapter);
                mRecyclerViewCCTV.Visibility = ViewStates.Visible;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        private void MListCCTVAdapter_OnMinimizeClick(object sender, int e)
        {
            try
            {
                CCTVStop(true);
                // The strip stays hidden until a later ShowCCTV finds cameras.
                mRecyclerViewCCTV.Visibility = ViewStates.Gone;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// The pager moved: this page's cameras stop.
        /// </summary>
        public void PageSelected()
        {
            CCTVStop(true);
        }

        public void CCTVStop(bool pAll)
        {
            try
            {
                // Nothing is playing before the first camera load.
                if (mListCCTVAdapter == null)
                    return;

                // With pAll false, only the current camera stops, and only when a position is set
                // (0 or more).
                if (pAll)
                    mListCCTVAdapter.CCTVStop();
                else if (mListCCTVAdapter.currentPoistion >= 0)
                    mListCCTVAdapter.CCTVStop(mListCCTVAdapter.currentPoistion);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }
        #endregion

        #region 모드
        public void EditMode()
        {
            try
            {
                // Throws if Init failed, because the adapter would then be null; the exception is
                // caught and logged.
                mListGroupUnitAdapter.eWorkMode = Const.eWorkMode.EDIT;
                mListGroupUnitAdapter.NotifyDataSetChanged();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        public void DeleteMode()
        {
            try
            {
                // Clears each tile's card state first, so no tile carries a previous state into
                // delete mode.
                foreach (NodeUnit nodeUnit in mListGroupUnitAdapter.mListGroupUnit)
                    nodeUnit.eCardViewState = Const.eCardViewState.NORMAL;

                mListGroupUnitAdapter.eWorkMode = Const.eWorkMode.DELETE;
                mListGroupUnitAdapter.NotifyDataSetChanged();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// Back to action mode: the tiles are reloaded as the server now holds them.
        /// </summary>
        public async Task ActionMode()
        {
            try
            {
                // The mode is set before reloading, so the rebind after the refresh draws
                // action-mode tiles. Cameras are not refetched.
                mListGroupUnitAdapter.eWorkMode = Const.eWorkMode.ACTION;
                await RefreshList(false);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }
        #endregion
    }
}
