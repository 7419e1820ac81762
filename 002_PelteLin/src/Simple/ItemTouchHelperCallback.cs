/*
 * Bridges RecyclerView's ItemTouchHelper to an IItemTouchHelperAdapter. Drags and swipes are
 * forwarded as adapter positions. Both gestures are off until the public flags are set. A drag
 * started explicitly through ItemTouchHelper.StartDrag still reaches OnMove, because
 * IsLongPressDragEnabled only governs long-press drags.
 */
using AndroidX.RecyclerView.Widget;

namespace PelteLin.Simple
{
    /// <summary>
    /// ItemTouchHelper 의 끌기/밀기를 IItemTouchHelperAdapter 로 넘긴다.
    /// </summary>
    public class ItemTouchHelperCallback : ItemTouchHelper.Callback
    {
        private readonly IItemTouchHelperAdapter mAdapter;

        /// <summary>
        /// Read by IsLongPressDragEnabled each time, so it can be toggled after the helper is
        /// attached.
        /// </summary>
        public bool dragEnabled = false;
        public bool swipeEnabled = false;

        public ItemTouchHelperCallback(IItemTouchHelperAdapter adapter)
        {
            mAdapter = adapter;
        }

        public override bool IsLongPressDragEnabled => dragEnabled;

        public override bool IsItemViewSwipeEnabled => swipeEnabled;

        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            // Vertical drags only, so in a grid an item moves by rows, not sideways.
            int dragFlags = ItemTouchHelper.Up | ItemTouchHelper.Down;
            int swipeFlags = ItemTouchHelper.Start | ItemTouchHelper.End;
            return MakeMovementFlags(dragFlags, swipeFlags);
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            // Returning the adapter's result tells ItemTouchHelper whether the move was applied.
            return mAdapter.OnItemMove(viewHolder.AdapterPosition, target.AdapterPosition);
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            // The swipe direction is ignored; only the position is passed on.
            mAdapter.OnItemDismiss(viewHolder.AdapterPosition);
        }
    }
}
