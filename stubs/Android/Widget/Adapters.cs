// Stand-in for Android.Widget adapters, AdapterView, Spinner and ListView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }
    public interface IListAdapter : IAdapter { }
    public interface ISpinnerAdapter : IAdapter { }

    public abstract partial class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        internal event Action Changed;
        public virtual void NotifyDataSetChanged() => Changed?.Invoke();
    }
    public abstract partial class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => Java.Lang.Object.Wrap(this[position]);
    }

    public partial class ArrayAdapter : BaseAdapter
    {
        protected readonly List<object> items;
        protected readonly Context context;
        public ArrayAdapter(Context context, int resource) : this(context, resource, new List<object>()) { }
        public ArrayAdapter(Context context, int resource, IList objects) { this.context = context; items = objects == null ? new List<object>() : objects.Cast<object>().ToList(); source = objects; }
        readonly IList source;
        IEnumerable<object> Current => source != null && !(source is Array) ? source.Cast<object>() : items;
        public override int Count => Current.Count();
        public override Java.Lang.Object GetItem(int position) => Java.Lang.Object.Wrap(Current.ElementAt(position));
        public override long GetItemId(int position) => position;
        public override View GetView(int position, View convertView, ViewGroup parent) => new TextView(context) { Text = GetItem(position)?.ToString() };
        public void SetDropDownViewResource(int resource) { }
        public virtual void Add(Java.Lang.Object item) { if (source != null && !(source is Array)) source.Add(Java.Lang.Object.Unwrap(item)); else items.Add(Java.Lang.Object.Unwrap(item)); NotifyDataSetChanged(); }
        public virtual void Clear() { if (source != null && !(source is Array)) source.Clear(); items.Clear(); NotifyDataSetChanged(); }
        public int GetPosition(Java.Lang.Object item) { int i = 0; var u = Java.Lang.Object.Unwrap(item); foreach (var o in Current) { if (Equals(o, u)) return i; i++; } return -1; }
    }
    public partial class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource) : base(context, resource) { }
        public ArrayAdapter(Context context, int resource, IList<T> objects) : base(context, resource, objects as IList ?? objects?.ToList()) { }
        public ArrayAdapter(Context context, int resource, T[] objects) : base(context, resource, objects) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource, objects as IList ?? objects?.ToList()) { }
        public void Add(T item) => base.Add(Java.Lang.Object.Wrap(item));
        public new T GetItem(int position) => (T)(Java.Lang.Object.Unwrap(base.GetItem(position)) is T t ? t : default(T));
        public int GetPosition(T item) => base.GetPosition(Java.Lang.Object.Wrap(item));
    }

    public abstract partial class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        public const int InvalidPosition = -1;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public abstract IAdapter RawAdapter { get; }
        protected void RaiseItemSelected(int position) => ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, position, position));
        public bool PerformItemClick(View view, int position, long id) { ItemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, id)); return ItemClick != null; }
        public bool PerformItemLongClick(View view, int position, long id) { ItemLongClick?.Invoke(this, new ItemLongClickEventArgs(true, this, view, position, id)); return ItemLongClick != null; }
        public Java.Lang.Object GetItemAtPosition(int position) => RawAdapter?.GetItem(position);

        public partial class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; } public View View { get; } public int Position { get; } public long Id { get; }
        }
        public partial class NothingSelectedEventArgs : EventArgs { }
        public partial class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; } public View View { get; } public int Position { get; } public long Id { get; }
        }
        public partial class ItemLongClickEventArgs : EventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) { Handled = handled; Parent = parent; View = view; Position = position; Id = id; }
            public bool Handled { get; set; } public AdapterView Parent { get; } public View View { get; } public int Position { get; } public long Id { get; }
        }
    }
    public abstract partial class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context) : base(context) { }
        public abstract T Adapter { get; set; }
        public override IAdapter RawAdapter => Adapter;
    }

    public abstract partial class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        protected AbsSpinner(Context context) : base(context) { }
        ISpinnerAdapter adapter;
        int selected = InvalidPosition, fired = InvalidPosition;
        public override ISpinnerAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter is BaseAdapter old) old.Changed -= OnChanged;
                adapter = value; fired = InvalidPosition;
                if (adapter is BaseAdapter b) b.Changed += OnChanged;
                selected = adapter != null && adapter.Count > 0 ? 0 : InvalidPosition;
                Schedule();
            }
        }
        void OnChanged() { if (adapter == null || adapter.Count == 0) selected = InvalidPosition; else if (selected < 0 || selected >= adapter.Count) selected = 0; Schedule(); }
        public int SelectedItemPosition => selected;
        public Java.Lang.Object SelectedItem => selected >= 0 && adapter != null && selected < adapter.Count ? adapter.GetItem(selected) : null;
        public long SelectedItemId => selected;
        public int Count => adapter?.Count ?? 0;
        public virtual void SetSelection(int position) { if (adapter != null && position >= 0 && position < adapter.Count) selected = position; Schedule(); }
        public virtual void SetSelection(int position, bool animate) => SetSelection(position);
        /// <summary>As Android does on its next layout pass: ItemSelected fires when the selection differs from the last one fired.</summary>
        void Schedule() => Android.OS.Looper.MainLooper.Post(() => { if (selected != fired && selected >= 0) { fired = selected; RaiseItemSelected(selected); } });
        /// <summary>The console's pick: select and fire now when it changes.</summary>
        public void Pick(int position) { SetSelection(position); if (selected != fired && selected >= 0) { fired = selected; RaiseItemSelected(selected); } }
        public IEnumerable<string> ItemTexts() { for (int i = 0; i < Count; i++) yield return adapter.GetItem(i)?.ToString(); }
        public override string Describe() => Count == 0 ? "(empty)" : "\"" + SelectedItem + "\" (" + (selected + 1) + "/" + Count + ")";
    }
    public partial class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public void SetPopupBackgroundResource(int id) { }
        public string Prompt { get; set; }
    }

    public partial class ListView : AdapterView<IListAdapter>
    {
        public ListView(Context context) : base(context) { }
        public override IListAdapter Adapter { get; set; }
        public int ChoiceMode { get; set; }
        public override string Describe()
        {
            int n = Adapter?.Count ?? 0;
            var rows = new List<string>();
            for (int i = 0; i < n; i++) rows.Add("  " + i + ": " + Adapter.GetItem(i));
            return n + " rows" + (n > 0 ? "\n" + string.Join("\n", rows) : "");
        }
    }
}
