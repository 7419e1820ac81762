/*
 * Binds the gateway list to rows showing address, name, MAC address and firmware version, with a
 * selection check box in delete mode and a menu icon otherwise. Row taps become ItemClick, or
 * toggle isDelete in delete mode. Menu taps become ItemMenuClick. Long presses go to the owning
 * List activity. OnItemMove reorders mList in place and sets positionChange, which nothing here
 * resets, so the owner must read and clear it.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using PelteLin.Common;
using PelteLin.Models;
using PelteLin.Simple;

namespace PelteLin.SubActivity.Gateway
{
    /// <summary>
    /// - 게이트웨이 목록 어댑터 (Gateway.List)
    /// </summary>
    public class ListGatewayAdapter : RecyclerView.Adapter, IItemTouchHelperAdapter
    {
        /// <summary>
        /// Raised with the tapped row's position, and only outside delete mode.
        /// </summary>
        public event EventHandler<int> ItemClick;
        public event EventHandler<int> ItemMenuClick;

        public Const.eWorkMode eWorkMode = Const.eWorkMode.NONE;
        /// <summary>
        /// Set to true by every successful move.
        /// </summary>
        public bool positionChange = false;
        public List<NodeGateway> mList;

        private IOnLongClickListener mLongClickListener;

        public ListGatewayAdapter(List<NodeGateway> items, List pActivity)
        {
            mList = items;
            // The List activity passed in serves as the long-press listener for every row.
            mLongClickListener = pActivity;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.list_gateway_item, parent, false);

            return new GatewayViewHolder(itemView, OnClick, OnMenuClick, mLongClickListener);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            GatewayViewHolder vh = holder as GatewayViewHolder;

            try
            {
                NodeGateway item = mList[position];

                // Address 3 with name Barn shows as "3  :  Barn".
                vh.txtGatewayName.Text = string.Format("{0}  :  {1}", item.addr, item.controllerName);
                vh.txtGatewayInfo.Text = string.Format("{0}  v{1}", item.mac_address, item.firm_verF);

                // 삭제 모드: 선택 표시
                vh.chkSelect.Visibility = eWorkMode == Const.eWorkMode.DELETE ? ViewStates.Visible : ViewStates.Gone;
                // The check state is taken from the item on every bind, so recycled rows show
                // their own item's selection.
                vh.chkSelect.Checked = item.isDelete;
                vh.imgMenu.Visibility = eWorkMode == Const.eWorkMode.DELETE ? ViewStates.Gone : ViewStates.Visible;

                // The menu icon carries the bound gateway in its Tag.
                vh.imgMenu.Tag = item;
            }
            catch (Exception e)
            {
                FuncLog.LogWrite(e);
            }
        }

        public override int ItemCount
        {
            // A null list shows no rows.
            get { return mList == null ? 0 : mList.Count; }
        }

        void OnClick(object sender, int position)
        {
            // 삭제 모드에서는 선택 표시를 바꾼다.
            if (eWorkMode == Const.eWorkMode.DELETE)
            {
                // A tap on the row or on its check box flips isDelete. The rebind then sets the
                // box to match the flag.
                mList[position].isDelete = !mList[position].isDelete;
                NotifyItemChanged(position);
                return;
            }

            ItemClick?.Invoke(sender, position);
        }

        void OnMenuClick(object sender, int position)
        {
            ItemMenuClick?.Invoke(sender, position);
        }

        #region EtcMethod

        public bool OnItemMove(int fromPosition, int toPosition)
        {
            try
            {
                // Reorders the backing list before notifying, so the next bind reads the new
                // order.
                ExternalMethod.Move(mList, fromPosition, toPosition);

                positionChange = true;

                NotifyItemMoved(fromPosition, toPosition);

                return true;
            }
            catch (Exception e)
            {
                FuncLog.LogWrite(e);
            }
            // On failure the exception is logged and false tells ItemTouchHelper the move did not
            // happen.
            return false;
        }

        public void OnItemDismiss(int position)
        {
        }

        #endregion

        public class GatewayViewHolder : RecyclerView.ViewHolder
        {
            public TextView txtGatewayName { get; private set; }
            public TextView txtGatewayInfo { get; private set; }
            public CheckBox chkSelect { get; private set; }
            public ImageView imgMenu { get; private set; }

            /// <summary>
            /// Handlers read AdapterPosition when a click happens, not when the row is bound, so
            /// positions stay correct after moves.
            /// </summary>
            public GatewayViewHolder(View itemView, Action<object, int> listener, Action<object, int> listenerMenu, IOnLongClickListener longClicklistener) : base(itemView)
            {
                try
                {
                    txtGatewayName = itemView.FindViewById<TextView>(Resource.Id.txtGatewayName);
                    txtGatewayInfo = itemView.FindViewById<TextView>(Resource.Id.txtGatewayInfo);
                    chkSelect = itemView.FindViewById<CheckBox>(Resource.Id.chkGatewaySelect);
                    imgMenu = itemView.FindViewById<ImageView>(Resource.Id.imgGatewayMenu);

                    itemView.Click += (sender, e) => listener(itemView, this.AdapterPosition);
                    // The check box routes to the row handler, so in delete mode it toggles the
                    // same flag as tapping the row.
                    chkSelect.Click += (sender, e) => listener(itemView, this.AdapterPosition);
                    imgMenu.Click += (sender, e) => listenerMenu(imgMenu, this.AdapterPosition);

                    // The helper consumes the long press, so a long-pressed row does not also
                    // raise ItemClick.
                    itemView.SetOnLongClickListener(new LongClickListenerHelper(this, longClicklistener));
                }
                catch (Exception e)
                {
                    FuncLog.LogWrite(e);
                }
            }
        }
    }
}
