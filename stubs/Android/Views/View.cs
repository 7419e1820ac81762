// Stand-in for Android.Views.View/ViewGroup: views keep their state and raise their events when the
// console acts on them; Describe() gives the line the screen print shows.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    [Flags] public enum GravityFlags { NoGravity = 0, Left = 3, Right = 5, Top = 48, Bottom = 80, Center = 17, CenterVertical = 16, CenterHorizontal = 1, Start = 8388611, End = 8388613, FillHorizontal = 7 }
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

    public partial class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action) { Action = action; }
        public MotionEventActions Action { get; }
    }

    public partial class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }
        public Context Context { get; }
        public int Id { get; set; } = -1;
        public virtual Java.Lang.Object Tag { get; set; }
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public bool Focusable { get; set; }
        public float Alpha { get; set; } = 1;
        public ViewGroup Parent { get; internal set; }
        /// <summary>
        /// Defaults to match-parent width and wrap-content height here; Android returns null until
        /// layout parameters are set or the view is added to a parent.
        /// </summary>
        public virtual ViewGroup.LayoutParams LayoutParameters { get; set; } = new ViewGroup.LayoutParams(-1, -2);

        public event EventHandler Click;
        public event EventHandler<TouchEventArgs> Touch;
        IOnLongClickListener longClickListener;
        public void SetOnLongClickListener(IOnLongClickListener l) => longClickListener = l;

        public bool HasClickHandler => Click != null;

        public virtual bool PerformClick()
        {
            // Unlike Android, whose performClick runs the click listener whatever the enabled
            // state, a disabled view here only logs a line and returns false.
            if (!Enabled) { Host.Phone.Current?.Log("(사용할 수 없는 버튼)"); return false; }
            OnPerformClick();
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }
        protected virtual void OnPerformClick() { }
        public virtual bool PerformLongClick() => longClickListener?.OnLongClick(this) ?? false;
        public virtual bool DispatchTouch(MotionEventActions action)
        {
            if (Touch == null) return false;
            var e = new TouchEventArgs(true, new MotionEvent(action));
            Touch(this, e);
            return e.Handled;
        }

        public virtual View FindViewById(int id) => id == Id ? this : null;
        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;
        public virtual IEnumerable<View> Children => Enumerable.Empty<View>();

        /// <summary>
        /// Empty body: the color is dropped, whereas Android sets it as the view's background;
        /// SetPadding below likewise ignores its arguments.
        /// </summary>
        public virtual void SetBackgroundColor(Android.Graphics.Color color) { }
        public virtual void SetBackgroundResource(int resid) { BackgroundResource = resid; }
        public int BackgroundResource { get; private set; }
        public virtual void SetPadding(int l, int t, int r, int b) { }
        /// <summary>
        /// Always true here; Android returns false when the view cannot take focus, for example
        /// when it is not focusable.
        /// </summary>
        public bool RequestFocus() => true;
        public Android.OS.IBinder WindowToken => null;

        public static View Inflate(Context context, int resource, ViewGroup root) => Host.Inflater.Inflate(context, resource, root);

        /// <summary>The state the screen print shows for this view, or null for none.</summary>
        public virtual string Describe() => null;

        public partial class TouchEventArgs : EventArgs { public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; } public bool Handled { get; set; } public MotionEvent Event { get; } }
        public interface IOnLongClickListener { bool OnLongClick(View v); }
    }

    public partial class ViewGroup : View
    {
        readonly List<View> children = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        public override IEnumerable<View> Children => children;
        public int ChildCount => children.Count;
        /// <summary>
        /// A child that already has a parent is silently moved here; Android throws an
        /// IllegalStateException in that case.
        /// </summary>
        public virtual void AddView(View child) { if (child == null) return; child.Parent?.RemoveView(child); child.Parent = this; children.Add(child); }
        public virtual void RemoveView(View child) { if (children.Remove(child)) child.Parent = null; }
        public virtual void RemoveAllViews() { foreach (var c in children) c.Parent = null; children.Clear(); }
        public override View FindViewById(int id)
        {
            if (id == Id) return this;
            foreach (var c in children) { var v = c.FindViewById(id); if (v != null) return v; }
            return null;
        }

        public partial class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1, WrapContent = -2, FillParent = -1;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }
        public partial class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int w, int h) : base(w, h) { }
            public int LeftMargin, TopMargin, RightMargin, BottomMargin;
        }
    }

    public partial class Window : Java.Lang.Object
    {
        /// <summary>The popups (PopupWindow) shown over this window.</summary>
        internal readonly List<View> Popups = new List<View>();
    }

    public partial class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;
        public LayoutInflater(Context context) { this.context = context; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        public static LayoutInflater FromContext(Context context) => new LayoutInflater(context);
        public View Inflate(int resource, ViewGroup root) => Host.Inflater.Inflate(context, resource, root);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot) => Host.Inflater.Inflate(context, resource, attachToRoot ? root : null);
    }
}

namespace Android.Util
{
    public static partial class Log
    {
        /// <summary>
        /// Writes to the debug output and returns 0, with no priority for Info or Error; Android
        /// writes to logcat and returns the number of bytes written.
        /// </summary>
        public static int Debug(string tag, string msg) { System.Diagnostics.Debug.WriteLine(tag + ": " + msg); return 0; }
        public static int Info(string tag, string msg) => Debug(tag, msg);
        public static int Error(string tag, string msg) => Debug(tag, msg);
    }
}

namespace Android.OS
{
    public interface IBinder { }
}
