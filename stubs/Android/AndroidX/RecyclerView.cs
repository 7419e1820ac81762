// Stand-in for AndroidX RecyclerView, ItemTouchHelper, SwipeRefreshLayout, ViewPager2 and Fragment.
// A RecyclerView makes one holder a row and binds again only when its adapter notifies a change.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public partial class RecyclerView : ViewGroup, Host.IRows
    {
        public RecyclerView(Context context) : base(context) { }
        Adapter adapter;
        readonly List<ViewHolder> holders = new List<ViewHolder>();
        bool dirty;
        LayoutManager layoutManager;
        /// <summary>
        /// The layout manager is only stored here; rows come out in adapter order, one holder each,
        /// whatever its orientation or span count.
        /// </summary>
        public void SetLayoutManager(LayoutManager lm) => layoutManager = lm;
        public bool HasFixedSize { get; set; }
        /// <summary>
        /// Decorations are dropped in this stub, so no divider or item offset is applied;
        /// RecyclerView asks each added decoration for offsets and drawing.
        /// </summary>
        public void AddItemDecoration(ItemDecoration d) { }
        public void SetAdapter(Adapter a)
        {
            if (adapter != null) adapter.owners.Remove(this);
            adapter = a;
            a?.owners.Add(this);
            foreach (var h in holders) h.owner = null;
            holders.Clear();
            MarkDirty();
        }
        public int RowCount { get { Sync(); return holders.Count; } }
        public View RowView(int row) { Sync(); return holders[row].ItemView; }
        public void ClickRow(int row) => RowView(row).PerformClick();
        public void LongClickRow(int row) => RowView(row).PerformLongClick();
        public override IEnumerable<View> Children { get { Sync(); return holders.Select(h => h.ItemView); } }
        internal List<ViewHolder> Holders => holders;

        internal void MarkDirty()
        {
            if (dirty) return;
            dirty = true;
            Looper.MainLooper.Post(Sync);
        }

        /// <summary>As a layout pass: a holder for each row, bound where new or changed.</summary>
        public void Sync()
        {
            if (adapter == null) { holders.Clear(); dirty = false; return; }
            if (syncing) return;
            syncing = true;
            try
            {
                dirty = false;
                int n = adapter.ItemCount;
                if (holders.Count > n) holders.RemoveRange(n, holders.Count - n);
                for (int i = 0; i < n; i++)
                {
                    int type = adapter.GetItemViewType(i);
                    if (i >= holders.Count || holders[i].ItemViewType != type)
                    {
                        var h = adapter.OnCreateViewHolder(this, type);
                        h.ItemViewType = type; h.owner = this; h.ItemView.Parent = this;
                        if (i >= holders.Count) holders.Add(h); else holders[i] = h;
                        h.stale = true;
                    }
                    if (holders[i].stale) { holders[i].stale = false; holders[i].position = i; adapter.OnBindViewHolder(holders[i], i); }
                    holders[i].position = i;
                }
            }
            finally { syncing = false; }
        }
        bool syncing;

        internal void Changed(int start, int count)
        {
            for (int i = start; i < start + count && i < holders.Count; i++) holders[i].stale = true;
            MarkDirty();
        }
        internal void AllChanged() { foreach (var h in holders) h.stale = true; MarkDirty(); }
        internal void Inserted(int start, int count)
        {
            if (start <= holders.Count) for (int i = 0; i < count; i++) { var h = adapter.OnCreateViewHolder(this, adapter.GetItemViewType(start + i)); h.ItemViewType = adapter.GetItemViewType(start + i); h.owner = this; h.ItemView.Parent = this; h.stale = true; holders.Insert(Math.Min(start + i, holders.Count), h); }
            MarkDirty();
        }
        internal void Removed(int start, int count)
        {
            for (int i = 0; i < count && start < holders.Count; i++) holders.RemoveAt(start);
            MarkDirty();
        }
        internal void Moved(int from, int to)
        {
            if (from < holders.Count && to < holders.Count) { var h = holders[from]; holders.RemoveAt(from); holders.Insert(to, h); for (int i = 0; i < holders.Count; i++) holders[i].position = i; }
            MarkDirty();
        }

        public override string Describe()
        {
            Sync();
            var lines = holders.Select((h, i) => "  " + i + ": " + Host.Phone.RowTexts(h.ItemView));
            return holders.Count + " rows" + (holders.Count > 0 ? "\n" + string.Join("\n", lines) : "");
        }

        public abstract partial class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> owners = new List<RecyclerView>();
            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads) => OnBindViewHolder(holder, position);
            public virtual int GetItemViewType(int position) => 0;
            /// <summary>
            /// The default id is the position in this stub; RecyclerView's default is NO_ID (-1).
            /// </summary>
            public virtual long GetItemId(int position) => position;
            public void NotifyDataSetChanged() { foreach (var o in owners) o.AllChanged(); }
            public void NotifyItemChanged(int position) { foreach (var o in owners) o.Changed(position, 1); }
            public void NotifyItemRemoved(int position) { foreach (var o in owners) o.Removed(position, 1); }
            public void NotifyItemMoved(int from, int to) { foreach (var o in owners) o.Moved(from, to); }
        }

        public abstract partial class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView; }
            public View ItemView { get; }
            internal RecyclerView owner;
            internal bool stale;
            internal int position = -1;
            public int ItemViewType { get; internal set; }
            public int AdapterPosition => owner == null ? -1 : position;
            /// <summary>
            /// Layout and adapter position are always equal here; in RecyclerView they can differ
            /// while adapter changes wait for the next layout pass.
            /// </summary>
            public int LayoutPosition => AdapterPosition;
        }

        public abstract partial class LayoutManager : Java.Lang.Object { }
        public abstract partial class ItemDecoration : Java.Lang.Object
        {
            public virtual void GetItemOffsets(Android.Graphics.Rect outRect, View view, RecyclerView parent, State state) { }
        }
        public partial class State : Java.Lang.Object { }
    }

    public partial class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Vertical = 1, Horizontal = 0;
        public LinearLayoutManager(Context context) { }
        /// <summary>
        /// reverse is ignored in this stub, where LinearLayoutManager would lay rows out from the
        /// end.
        /// </summary>
        public LinearLayoutManager(Context context, int orientation, bool reverse) { Orientation = orientation; }
        public int Orientation { get; set; } = Vertical;
    }
    public partial class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context) { SpanCount = spanCount; }
        public int SpanCount { get; set; }
    }
    public partial class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public const int Vertical = 1, Horizontal = 0;
        public DividerItemDecoration(Context context, int orientation) { }
    }

    /// <summary>Drag reorder: the console's `drag ID FROM TO` moves through the callback as a finger would.</summary>
    public partial class ItemTouchHelper : RecyclerView.ItemDecoration
    {
        public const int Up = 1, Down = 2, Left = 4, Right = 8, Start = 16, End = 32;
        public const int ActionStateIdle = 0, ActionStateSwipe = 1, ActionStateDrag = 2;
        readonly Callback callback;
        RecyclerView recycler;
        public ItemTouchHelper(Callback callback) { this.callback = callback; }
        public void AttachToRecyclerView(RecyclerView rv) { recycler = rv; if (rv != null) attached.AddOrUpdate(rv, this); }
        public static readonly System.Runtime.CompilerServices.ConditionalWeakTable<RecyclerView, ItemTouchHelper> attached = new System.Runtime.CompilerServices.ConditionalWeakTable<RecyclerView, ItemTouchHelper>();
        public void StartDrag(RecyclerView.ViewHolder holder) { dragging = holder; }
        RecyclerView.ViewHolder dragging;

        /// <summary>Moves row 'from' to row 'to' one step at a time, as a drag does; false when no drag starts
        /// (neither StartDrag nor the callback's long-press drag).</summary>
        public bool Drag(int from, int to)
        {
            recycler.Sync();
            var h = dragging ?? recycler.Holders[from];
            // GetMovementFlags is never consulted, so a drag runs even when the callback gives no
            // drag flags; ItemTouchHelper starts a drag only in directions the flags allow.
            if (callback.IsLongPressDragEnabled == false && dragging == null) return false;
            callback.OnSelectedChanged(h, ActionStateDrag);
            int at = from;
            while (at != to)
            {
                int next = at + Math.Sign(to - at);
                recycler.Sync();
                if (!callback.OnMove(recycler, recycler.Holders[at], recycler.Holders[next])) break;
                at = next;
            }
            callback.OnSelectedChanged(null, ActionStateIdle);
            callback.ClearView(recycler, h);
            dragging = null;
            return true;
        }

        public abstract partial class Callback : Java.Lang.Object
        {
            public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);
            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);
            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);
            public virtual bool IsLongPressDragEnabled => true;
            public virtual bool IsItemViewSwipeEnabled => true;
            public virtual void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState) { }
            public virtual void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) { }
            /// <summary>
            /// Packs flags differently from ItemTouchHelper, which also puts the swipe flags in
            /// bits 8 to 15 and both sets in bits 0 to 7: for drag Up|Down (3) with no swipe, this
            /// gives 3&lt;&lt;16 = 196608, while ItemTouchHelper gives 196611.
            /// </summary>
            public static int MakeMovementFlags(int dragFlags, int swipeFlags) => dragFlags << 16 | swipeFlags;
        }
    }
}

namespace Android.Graphics
{
    public partial class Rect : Java.Lang.Object { public int Left, Top, Right, Bottom; }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public partial class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context) { }
        public bool Refreshing { get; set; }
        public event EventHandler Refresh;
        public void Pull() { Refreshing = true; Refresh?.Invoke(this, EventArgs.Empty); }
        public override string Describe() => Refreshing ? "(refreshing)" : null;
        static SwipeRefreshLayout()
        {
            Host.Phone.Refreshers.Add(v =>
            {
                for (var x = v; x != null; x = x.Parent) if (x is SwipeRefreshLayout s) { s.Pull(); return true; }
                foreach (var c in v.Children) if (c is SwipeRefreshLayout s) { s.Pull(); return true; }
                return false;
            });
        }
    }
}

namespace AndroidX.Fragment.App
{
    public partial class Fragment : Java.Lang.Object
    {
        public Fragment() { }
        public Android.App.Activity Activity { get; internal set; }
        public View View { get; internal set; }
        public virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Android.OS.Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroy() { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Android.Content.Intent data) { }
        public void StartActivity(Android.Content.Intent intent) => Activity.StartActivity(intent);

        /// <summary>Attach, create the view and resume, as a host does when the fragment is first shown.</summary>
        public View Attach(Android.App.Activity activity, ViewGroup container)
        {
            if (View != null) return View;
            Activity = activity;
            activity?.fragments.Add(this);
            OnCreate(null);
            View = OnCreateView(new LayoutInflater(activity), container, null);
            if (View != null) OnViewCreated(View, null);
            OnStart();
            OnResume();
            return View;
        }
    }
}

namespace AndroidX.ViewPager2.Adapter
{
    public abstract partial class FragmentStateAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter
    {
        protected FragmentStateAdapter(AndroidX.Fragment.App.FragmentActivity activity) { Activity = activity; }
        public Android.App.Activity Activity { get; }
        public abstract AndroidX.Fragment.App.Fragment CreateFragment(int position);
        /// <summary>
        /// Gives no holder here; ViewPager2 in this stub takes its pages from CreateFragment only.
        /// </summary>
        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType) => null;
        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position) { }
    }
}

namespace AndroidX.Lifecycle { public partial class Lifecycle : Java.Lang.Object { } }

namespace AndroidX.ViewPager2.Widget
{
    /// <summary>Shows the adapter's fragment for the current page, creating it when its page is first shown.</summary>
    public partial class ViewPager2 : ViewGroup
    {
        public ViewPager2(Context context) : base(context) { }
        AndroidX.RecyclerView.Widget.RecyclerView.Adapter adapter;
        readonly Dictionary<int, AndroidX.Fragment.App.Fragment> fragments = new Dictionary<int, AndroidX.Fragment.App.Fragment>();
        readonly List<OnPageChangeCallback> callbacks = new List<OnPageChangeCallback>();
        int current;
        public AndroidX.RecyclerView.Widget.RecyclerView.Adapter Adapter
        {
            get => adapter;
            set { adapter = value; fragments.Clear(); current = 0; RemoveAllViews(); if (adapter != null) Looper.MainLooper.Post(() => { if (adapter != null && adapter.ItemCount > 0) { Show(); Fire(); } }); }
        }
        public int CurrentItem { get => current; set => SetCurrentItem(value, true); }
        /// <summary>
        /// smooth is ignored in this stub, and the page changes at once.
        /// </summary>
        public void SetCurrentItem(int item, bool smooth)
        {
            if (adapter == null || adapter.ItemCount == 0) return;
            item = Math.Max(0, Math.Min(item, adapter.ItemCount - 1));
            bool changed = item != current || ChildCount == 0;
            current = item;
            if (changed) { Show(); Fire(); }
        }
        public void RegisterOnPageChangeCallback(OnPageChangeCallback cb) => callbacks.Add(cb);
        public void UnregisterOnPageChangeCallback(OnPageChangeCallback cb) => callbacks.Remove(cb);
        void Fire() { foreach (var cb in callbacks.ToList()) cb.OnPageSelected(current); }
        void Show()
        {
            RemoveAllViews();
            if (!(adapter is AndroidX.ViewPager2.Adapter.FragmentStateAdapter fa) || fa.ItemCount == 0) return;
            // Each page's fragment is kept until the adapter is replaced, and leaving a page
            // neither pauses nor stops it; ViewPager2's FragmentStateAdapter holds off-screen
            // fragments below resumed.
            if (!fragments.TryGetValue(current, out var f)) fragments[current] = f = fa.CreateFragment(current);
            var view = f.Attach(fa.Activity ?? (Context as Android.App.Activity), this);
            if (view != null) AddView(view);
        }
        public override string Describe() => adapter == null ? null : "page " + (current + 1) + "/" + adapter.ItemCount;
        public abstract partial class OnPageChangeCallback : Java.Lang.Object
        {
            public virtual void OnPageSelected(int position) { }
        }
        static ViewPager2()
        {
            Host.Phone.Swipers.Add((v, page) => { if (v is ViewPager2 p) { p.CurrentItem = page; return true; } return false; });
        }
    }
}
