/*
 * RecyclerView adapter that binds a group's NodeUnit list to card tiles. Each bind writes the
 * item's position, looks up a live entry in mListUnitCurrent when the screen has set it, fills the
 * name and a state text, and shows the delete mark. The screen sets eWorkMode, which decides what
 * happens next: in DELETE a tap toggles the tile's mark, in EDIT a drag reorders the list and sets
 * positionChange, and otherwise taps go to the screen's listener. Long presses are wired only when
 * that listener also implements IOnLongClickListener.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.RecyclerView.Widget;
using PelteLin.Common;
using PelteLin.Models;
using PelteLin.Simple;

namespace PelteLin.Adapters
{
    /// <summary>
    /// Tiles of a group's units (the dashboard page, and a gateway's unit grid). A tap or a long
    /// press goes to the screen's listener in action mode; in delete mode a tap marks the tile, and
    /// in edit mode a tile can be dragged to another place.
    /// </summary>
    public class ListGroupUnitAdapter : RecyclerView.Adapter, IItemTouchHelperAdapter
    {
        #region 변수
        /// <summary>
        /// Raised at the end of each bind, with the group list item as sender and its position as
        /// the argument.
        /// </summary>
        public event EventHandler<int> OnViewHolderBind;

        public string mGroupID = string.Empty;

        /// <summary>
        /// The caller's list; drag moves reorder it in place.
        /// </summary>
        public List<NodeUnit> mListGroupUnit = new List<NodeUnit>();

        /// <summary>
        /// Current values of the units, when the screen has them: a tile shows the matching entry.
        /// </summary>
        public List<NodeUnit> mListUnitCurrent;

        /// <summary>
        /// Default mode: a tap is forwarded to the screen.
        /// </summary>
        public Const.eWorkMode eWorkMode = Const.eWorkMode.ACTION;

        /// <summary>
        /// Set by a drag move.
        /// </summary>
        public bool positionChange = false;

        private Context mContext;
        private IOnClickListener mClickListener;
        private IOnLongClickListener mLongClickListener;
        #endregion

        public ListGroupUnitAdapter(string pGroupID, List<NodeUnit> items, Context pContext, IOnClickListener pListener)
        {
            try
            {
                mGroupID = pGroupID;
                mListGroupUnit = items;
                mContext = pContext;
                mClickListener = pListener;
                // The same listener object, cast; the cast gives null when it has no long-click
                // side, and holders then get no long-click handler.
                mLongClickListener = pListener as IOnLongClickListener;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            try
            {
                View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.holderGroupUnit, parent, false);

                // The adapter's OnClick is passed in, so every tap goes through the mode check
                // first.
                DeviceViewHolder vh = new DeviceViewHolder(itemView, OnClick, mLongClickListener);

                return vh;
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
                DeviceViewHolder vh = holder as DeviceViewHolder;

                NodeUnit item = mListGroupUnit[position];
                // Writes the list index into the item on each bind, so position stays current
                // after a reorder.
                item.position = position;

                // NodeItem is always the group list entry, used for delete marking and the Tag;
                // DataNodeUnit is what the tile shows and may be replaced below.
                vh.NodeItem = item;
                vh.DataNodeUnit = item;

                if (mListUnitCurrent != null)
                {
                    // A unit counts as the same when MAC address, unit id and start address all
                    // match; Find takes the first such entry.
                    NodeUnit current = mListUnitCurrent.Find(n => n.mac_address == item.mac_address && n.unit_id == item.unit_id &&
                        n.req_start_address == item.req_start_address);
                    if (current != null)
                        vh.DataNodeUnit = current;
                }

                vh.txtUnitName.Text = item.unit_name;
                vh.txtUnitValue.Text = StateText(vh.DataNodeUnit);

                // 삭제 모드에서 선택한 UNIT 표시
                vh.imgActionDelete.Visibility = (eWorkMode == Const.eWorkMode.DELETE && item.eCardViewState == Const.eCardViewState.DELETE) ? ViewStates.Visible : ViewStates.Gone;

                // The card's Tag holds the group list item, not the current-data entry.
                vh.cardView.Tag = item;

                OnViewHolderBind?.Invoke(item, position);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// What a tile shows under the unit name.
        /// </summary>
        private string StateText(NodeUnit unit)
        {
            // Checks run in order and the first match wins: a disconnected unit shows the
            // disconnected text even when it is a sensor with a value, and the timeout text
            // applies only to UNIT485 units.
            if (unit.isConnectionState == false)
                return "접속 끊김";

            if (unit.eUnitLocation == Const.eUnitLocation.UNIT485 && unit.isTimeOut)
                return "응답 없음";

            if (unit.isValidationOfExpiration == false)
                return "사용 기한 종료";

            switch (unit.eUnitType)
            {
                case Const.eUnitType.SENSOR:
                case Const.eUnitType.ENVIRONMENT_SENSOR:
                    // Sensors show unit_value; the 485 kinds show reg_val, and V_485_LEN2 shows
                    // the two-word reg_val_2word.
                    return unit.unit_value.ToString();
                case Const.eUnitType.V_485:
                case Const.eUnitType.V_485_SAVE:
                case Const.eUnitType.V_485_2:
                case Const.eUnitType.V_485_SAVE_2:
                    return unit.reg_val.ToString();
                case Const.eUnitType.V_485_LEN2:
                    return unit.reg_val_2word.ToString();
                case Const.eUnitType.AUTO_MODE:
                case Const.eUnitType.AUTO_MODE_NEW:
                    // Auto mode units show whether smart operation is on, from isUseConfirm.
                    return unit.isUseConfirm ? "스마트 동작 사용" : "스마트 동작 미사용";
                case Const.eUnitType.IR:
                case Const.eUnitType.IR_1CH:
                case Const.eUnitType.EXT:
                case Const.eUnitType.SCHEDULE_IR:
                    return "실행";
                default:
                    // Any other type shows the relay state with its own on or off description.
                    return unit.isRelayState ? unit.stateOnDesc : unit.stateOffDesc;
            }
        }

        public override int ItemCount
        {
            // A null list counts as empty.
            get { return mListGroupUnit == null ? 0 : mListGroupUnit.Count; }
        }

        /// <summary>
        /// A tap: in delete mode it marks or unmarks the tile, otherwise the screen handles it.
        /// </summary>
        void OnClick(DeviceViewHolder vh)
        {
            try
            {
                // In delete mode a tap flips the mark: DELETE becomes NORMAL and any other state
                // becomes DELETE; NotifyItemChanged rebinds the tile so the mark appears or
                // disappears.
                if (eWorkMode == Const.eWorkMode.DELETE)
                {
                    vh.NodeItem.eCardViewState = vh.NodeItem.eCardViewState == Const.eCardViewState.DELETE ? Const.eCardViewState.NORMAL : Const.eCardViewState.DELETE;
                    NotifyItemChanged(vh.AdapterPosition);
                    return;
                }

                // Outside delete mode the holder goes to the screen's listener when one was given.
                if (mClickListener != null)
                    mClickListener.OnClick(vh);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        #region EtcMethod
        /// <summary>
        /// Moves the tile one place at a time, so the others keep their order (edit mode only).
        /// </summary>
        public bool OnItemMove(int fromPosition, int toPosition)
        {
            try
            {
                // A move is refused (false) in every mode but EDIT.
                if (eWorkMode != Const.eWorkMode.EDIT)
                    return false;

                ExternalMethod.Move(mListGroupUnit, fromPosition, toPosition);

                // Every item is renumbered to its new index; after a move from 3 to 1, the items
                // now at 0, 1, 2 and 3 carry those numbers.
                for (int i = 0; i < mListGroupUnit.Count; i++)
                {
                    mListGroupUnit[i].position = i;
                }

                positionChange = true;

                // Tells the view about the move without rebinding every tile.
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

        public class DeviceViewHolder : RecyclerView.ViewHolder
        {
            public CardView cardView { get; private set; }
            public LinearLayout layCardView { get; private set; }
            public TextView txtUnitName { get; private set; }
            public TextView txtUnitValue { get; private set; }
            public ImageView imgActionDelete { get; private set; }

            public NodeUnit NodeItem { get; set; }
            public NodeUnit DataNodeUnit { get; set; }

            /// <summary>
            /// A tap always reaches the adapter; a long press is wired only when a long-click
            /// listener is given.
            /// </summary>
            public DeviceViewHolder(View itemView, Action<DeviceViewHolder> listener, IOnLongClickListener longClickListener) : base(itemView)
            {
                try
                {
                    cardView = itemView.FindViewById<CardView>(Resource.Id.cardView);
                    layCardView = itemView.FindViewById<LinearLayout>(Resource.Id.layCardView);
                    txtUnitName = itemView.FindViewById<TextView>(Resource.Id.txtUnitName);
                    txtUnitValue = itemView.FindViewById<TextView>(Resource.Id.txtUnitValue);
                    imgActionDelete = itemView.FindViewById<ImageView>(Resource.Id.imgActionDelete);
                    // The delete mark's image is set once here; binding only changes whether it is
                    // visible.
                    imgActionDelete.SetImageResource(Resource.Drawable.x_red);

                    itemView.Click += (sender, e) => listener(this);

                    if (longClickListener != null)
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
