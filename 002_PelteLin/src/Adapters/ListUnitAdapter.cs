/*
 * RecyclerView adapter for a list of control units. Each row shows the unit name and its type with
 * its id, and a menu icon only in MORE mode. A row tap raises ItemClick and then calls the
 * IOnClickListener, the menu icon raises ItemMenuClick, and a long press goes to the long-click
 * listener. A drag reorders the list in any work mode, renumbers every item's position and sets
 * positionChange.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using PelteLin.Common;
using PelteLin.Models;
using PelteLin.Simple;

namespace PelteLin.Adapters
{
    /// <summary>
    /// 제어 장치 목록 (Unit.List2, Widget.ActionConfigure2)
    /// </summary>
    public class ListUnitAdapter : RecyclerView.Adapter, IItemTouchHelperAdapter
    {
        #region [VARIBLE]
        /// <summary>
        /// Both click events carry the row's NodeUnit as sender and the holder's AdapterPosition as
        /// the argument.
        /// </summary>
        public event EventHandler<int> ItemClick;
        public event EventHandler<int> ItemMenuClick;
        /// <summary>
        /// Raised at the end of each bind, with the item as sender and its position.
        /// </summary>
        public event EventHandler<int> OnViewHolderBind;

        public List<NodeUnit> mListUnit = new List<NodeUnit>();

        public bool positionChange = false;

        public Const.eWorkMode eWorkMode = Const.eWorkMode.Normal;

        /// <summary>
        /// Given to every row's long-press helper as it is, even when null.
        /// </summary>
        private readonly IOnLongClickListener mLongClickListener;
        private readonly IOnClickListener mClickListener;
        #endregion

        public ListUnitAdapter(List<NodeUnit> items, IOnLongClickListener longClickListener, IOnClickListener clickListener)
        {
            try
            {
                // Keeps the caller's list itself, so drag moves reorder it in place.
                mListUnit = items;
                mLongClickListener = longClickListener;
                mClickListener = clickListener;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // No try/catch here, so an inflate error reaches the RecyclerView instead of being
            // logged.
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.list_unit_item, parent, false);

            return new UnitViewHolder(itemView, OnClick, OnMenuClick, mLongClickListener, mClickListener);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                UnitViewHolder vh = holder as UnitViewHolder;
                NodeUnit item = mListUnit[position];

                vh.NodeItem = item;
                // 장치 메뉴 Popup의 기준 View
                item.view = vh.imgUnitMenu;

                vh.txtUnitName.Text = item.unit_name;
                // Shows the type name and the unit id, as in "SENSOR #3".
                vh.txtUnitInfo.Text = string.Format("{0} #{1}", item.eUnitType, item.unit_id);
                // The menu icon shows only in MORE mode.
                vh.imgUnitMenu.Visibility = eWorkMode == Const.eWorkMode.MORE ? ViewStates.Visible : ViewStates.Gone;

                OnViewHolderBind?.Invoke(item, position);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        public override int ItemCount
        {
            get { return mListUnit == null ? 0 : mListUnit.Count; }
        }

        #region [EVENT HANDLER]
        void OnClick(object sender, int position)
        {
            ItemClick?.Invoke(sender, position);
        }

        void OnMenuClick(object sender, int position)
        {
            ItemMenuClick?.Invoke(sender, position);
        }
        #endregion

        #region [ITEM MOVE]
        /// <summary>
        /// 끌어서 순서 변경: 한 칸씩 바꾸고 position 을 다시 매긴다. 화면을 떠날 때 저장한다 (positionChange).
        /// </summary>
        public bool OnItemMove(int fromPosition, int toPosition)
        {
            try
            {
                // Unlike the group tile adapter, no work-mode check comes first, so every mode
                // allows the move.
                ExternalMethod.Move(mListUnit, fromPosition, toPosition);

                // Every item gets its new index, so a later save reads the new order from
                // position.
                for (int i = 0; i < mListUnit.Count; i++)
                {
                    mListUnit[i].position = i;
                }

                positionChange = true;
                NotifyItemMoved(fromPosition, toPosition);
                return true;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
            return false;
        }

        /// <summary>
        /// Swipe to dismiss does nothing here.
        /// </summary>
        public void OnItemDismiss(int position)
        {
        }
        #endregion

        public class UnitViewHolder : RecyclerView.ViewHolder
        {
            public NodeUnit NodeItem { get; set; }
            public TextView txtUnitName { get; private set; }
            public TextView txtUnitInfo { get; private set; }
            public ImageView imgUnitMenu { get; private set; }

            public UnitViewHolder(View itemView, Action<object, int> listener, Action<object, int> listenerMenu, IOnLongClickListener longClickListener, IOnClickListener clickListener) : base(itemView)
            {
                try
                {
                    txtUnitName = itemView.FindViewById<TextView>(Resource.Id.txtUnitName);
                    txtUnitInfo = itemView.FindViewById<TextView>(Resource.Id.txtUnitInfo);
                    imgUnitMenu = itemView.FindViewById<ImageView>(Resource.Id.imgUnitMenu);

                    itemView.Click += (sender, e) =>
                    {
                        // Uses the item bound at the time of the tap; the adapter's event is
                        // raised before the screen's click listener is called.
                        listener(NodeItem, AdapterPosition);
                        clickListener?.OnClick(this);
                    };
                    // 메뉴 클릭시 sender는 해당 장치(NodeUnit)
                    imgUnitMenu.Click += (sender, e) => listenerMenu(NodeItem, AdapterPosition);

                    // Wired on every row, whichever listener is given.
                    itemView.SetOnLongClickListener(new LongClickListenerHelper(this, longClickListener));
                }
                catch (Exception ex)
                {
                    FuncLog.LogWrite(ex);
                }
            }
        }
    }
}
