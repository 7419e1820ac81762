// Stand-in for Android.Widget adapters, AdapterView and Spinner.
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
    }
    public interface IListAdapter : IAdapter { }
    public interface ISpinnerAdapter : IAdapter { }

    public abstract partial class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public partial class ArrayAdapter : BaseAdapter
    {
        protected readonly List<object> items;
        protected readonly Context context;
        public ArrayAdapter(Context context, int resource, IList objects) { this.context = context; items = objects == null ? new List<object>() : objects.Cast<object>().ToList(); source = objects; }
        readonly IList source;
        IEnumerable<object> Current => source != null && !(source is Array) ? source.Cast<object>() : items;
        public override int Count => Current.Count();
        public override Java.Lang.Object GetItem(int position) => Java.Lang.Object.Wrap(Current.ElementAt(position));
        public override long GetItemId(int position) => position;
        /// <summary>
        /// Ignores convertView and the layout resource and builds a new TextView each time; Android
        /// inflates the given resource and can reuse convertView.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent) => new TextView(context) { Text = GetItem(position)?.ToString() };
        /// <summary>
        /// Empty body: the drop-down layout is not kept, whereas Android uses it for the drop-down
        /// rows.
        /// </summary>
        public void SetDropDownViewResource(int resource) { }
    }
    public partial class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource, IList<T> objects) : base(context, resource, objects as IList ?? objects?.ToList()) { }
        public new T GetItem(int position) => (T)(Java.Lang.Object.Unwrap(base.GetItem(position)) is T t ? t : default(T));
    }

    public abstract partial class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        public const int InvalidPosition = -1;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public abstract IAdapter RawAdapter { get; }
        /// <summary>
        /// The view argument is always null here; Android passes the view of the selected item.
        /// </summary>
        protected void RaiseItemSelected(int position) => ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, position, position));

        public partial class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; } public View View { get; } public int Position { get; } public long Id { get; }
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
                adapter = value; fired = InvalidPosition;
                selected = adapter != null && adapter.Count > 0 ? 0 : InvalidPosition;
                Schedule();
            }
        }
        public int SelectedItemPosition => selected;
        public Java.Lang.Object SelectedItem => selected >= 0 && adapter != null && selected < adapter.Count ? adapter.GetItem(selected) : null;
        public long SelectedItemId => selected;
        public int Count => adapter?.Count ?? 0;
        public virtual void SetSelection(int position) { if (adapter != null && position >= 0 && position < adapter.Count) selected = position; Schedule(); }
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
    }
}
