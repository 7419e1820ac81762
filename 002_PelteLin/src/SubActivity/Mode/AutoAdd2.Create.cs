/*
 * Prepares the automatic-mode edit screen from its launch extras (mac_address, schedule_key,
 * mode). With a schedule_key, it loads that setting through DMLAutoMode.GetInformation. When the
 * setting has an eventGroupID, it copies that gateway's settings of the same group out of
 * BeanFactory.Current.listMode. It then awaits the gateway's unit list and calls
 * getUnitActionList(false); an exception anywhere is logged, and whatever was loaded up to that
 * point stays.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.RecyclerView.Widget;
using PelteLin.Adapters;
using PelteLin.Common;
using PelteLin.Models;
using PelteLin.REST;
using PelteLin.Simple;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelteLin.SubActivity.Mode
{
    //-------------------------------------------------------------------------------------------
    [Activity(Label = "AutoAdd2", ScreenOrientation = ScreenOrientation.Portrait)]
    public partial class AutoAdd2 : Activity, IOnLongClickListener, IOnClickListener
    {
        #region :: 변수 ::
        /// <summary>
        /// Stays null when no schedule_key came in, which also skips the event group lookup below.
        /// </summary>
        private NodeModeSetting mNodeEventSetting = null;
        private List<NodeModeSetting> mlstAutoModeUnit = new List<NodeModeSetting>();
        private List<NodeUnit> mListNodeGroupUnit = new List<NodeUnit>();
        private List<NodeAutoModeUnit> mListNodeUnitAction = new List<NodeAutoModeUnit>();
        private AutoModeAdd2ActionAdapter mAutoModeAdd2ActionAdapter;
        private RecyclerView recyclerViewAction;

        private string mMacAddress = string.Empty;
        private string mEventKey = string.Empty;
        private string mMode = string.Empty;
        #endregion

        //-------------------------------------------------------------------------------------------
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                SetContentView(Resource.Layout.Mode_AutoAdd2);
                recyclerViewAction = FindViewById<RecyclerView>(Resource.Id.recyclerViewAction);

                // A missing Extras bundle throws here and lands in the catch below; a missing key
                // only leaves its field null.
                mMacAddress = Intent.Extras.GetString("mac_address");
                mEventKey = Intent.Extras.GetString("schedule_key");
                mMode = Intent.Extras.GetString("mode");

                // 수정일때 서버에서 설정 얻기, 같은 이벤트 그룹의 설정은 목록에서 찾음
                if (!string.IsNullOrEmpty(mEventKey))
                {
                    mNodeEventSetting = DMLAutoMode.GetInformation(mMacAddress, mEventKey);
                }
                if (mNodeEventSetting != null && !string.IsNullOrEmpty(mNodeEventSetting.eventGroupID) && BeanFactory.Current.listMode != null)
                {
                    // Both fields must match: with mac A and group g1, entries (A,g1), (A,g2) and
                    // (B,g1) leave only (A,g1).
                    mlstAutoModeUnit = BeanFactory.Current.listMode.Where(n => n.macAddress == mMacAddress && n.eventGroupID == mNodeEventSetting.eventGroupID).ToList();
                }

                // OnCreate returns to Android at this await, so the screen shows before the units
                // arrive; getUnitActionList runs only after they do, and a failed request is still
                // caught below.
                mListNodeGroupUnit = await DMLGroup.GetViewListUnitAsync("", mMacAddress, "", "", 3, 0);
                getUnitActionList(false);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        public void OnLongClick(RecyclerView.ViewHolder viewHolder)
        {
        }

        public void OnClick(RecyclerView.ViewHolder viewHolder)
        {
        }
    }
}
