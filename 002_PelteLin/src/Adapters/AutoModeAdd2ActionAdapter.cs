/*
 * RecyclerView adapter for the units run by an auto mode. Each row shows the unit name and a
 * spinner filled from that unit's lstState, with the entry whose Key equals the unit's actionKey
 * selected. The screen sets mMode, and the spinners are disabled in the INFO and DELETE modes.
 * Errors while creating or binding rows are logged; on a failed inflate OnCreateViewHolder returns
 * null.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using PelteLin.Common;
using PelteLin.Models;

namespace PelteLin.Adapters
{
    /// <summary>
    /// AutoAdd2 의 실행 기기 목록: 기기마다 이름과 동작 상태를 보여 주고, 저장된 동작(actionKey)을 선택해 둔다.
    /// </summary>
    public class AutoModeAdd2ActionAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Compared with the eMode names as strings; the empty default leaves the spinners enabled.
        /// </summary>
        public string mMode = string.Empty;
        public List<NodeAutoModeUnit> mListUnitData = new List<NodeAutoModeUnit>();
        private readonly Context mContext;

        public AutoModeAdd2ActionAdapter(List<NodeAutoModeUnit> list, Context context)
        {
            // Keeps the caller's list itself rather than a copy, so the caller's changes show
            // after a notify.
            mListUnitData = list;
            mContext = context;
        }

        public override int ItemCount => mListUnitData.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            try
            {
                View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.holderAutoModeAdd2Action, parent, false);
                return new ActionViewHolder(itemView);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
            return null;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                ActionViewHolder vh = holder as ActionViewHolder;
                NodeAutoModeUnit item = mListUnitData[position];
                vh.txtUnitName.Text = item.unitName;
                FuncControl.SpinnerCode(item.lstState, ref vh.cboUnitState, mContext, false);

                // 저장된 동작이 있으면 선택 (없으면 맨 앞의 "NONE")
                int index = item.lstState.FindIndex(n => n.Key == item.actionKey);
                // Set after the spinner is filled from lstState; FindIndex gives -1 when no Key
                // matches, which is clamped to the first entry.
                vh.cboUnitState.SetSelection(index < 0 ? 0 : index);
                // Enabled for any other mode value, including the empty default.
                vh.cboUnitState.Enabled = (mMode != Const.eMode.INFO.ToString() && mMode != Const.eMode.DELETE.ToString());
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// Holds the row's name text and state spinner, looked up once when the row is created.
        /// </summary>
        public class ActionViewHolder : RecyclerView.ViewHolder
        {
            public TextView txtUnitName;
            public Spinner cboUnitState;

            public ActionViewHolder(View itemView) : base(itemView)
            {
                txtUnitName = itemView.FindViewById<TextView>(Resource.Id.txt_unit_name);
                cboUnitState = itemView.FindViewById<Spinner>(Resource.Id.cbo_unit_state);
            }
        }
    }
}
