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
    [Flags] public enum SoftInput { StateHidden = 2, StateAlwaysHidden = 3, AdjustResize = 16, AdjustPan = 32, AdjustNothing = 48 }
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

    public partial class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action) { Action = action; }
        public MotionEventActions Action { get; }
        public MotionEventActions ActionMasked => Action;
        public float GetX() => 0; public float GetY() => 0;
        public float RawX => 0; public float RawY => 0;
    }

    public partial class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }
        public View(Context context, Android.Util.IAttributeSet attrs) : this(context) { }
        public Context Context { get; }
        public int Id { get; set; } = -1;
        public virtual Java.Lang.Object Tag { get; set; }
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public bool Selected { get; set; }
        public bool Clickable { get; set; } = true;
        public bool Focusable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public bool Activated { get; set; }
        public float Alpha { get; set; } = 1;
        public ViewGroup Parent { get; internal set; }
        public virtual ViewGroup.LayoutParams LayoutParameters { get; set; } = new ViewGroup.LayoutParams(-1, -2);
        public int Width => 1080; public int Height => 200;
        public int MeasuredWidth => Width; public int MeasuredHeight => Height;
        public View RootView { get { View v = this; while (v.Parent != null) v = v.Parent; return v; } }

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        IOnClickListener clickListener; IOnLongClickListener longClickListener; IOnTouchListener touchListener;
        public void SetOnClickListener(IOnClickListener l) => clickListener = l;
        public void SetOnLongClickListener(IOnLongClickListener l) => longClickListener = l;
        public void SetOnTouchListener(IOnTouchListener l) => touchListener = l;

        public bool HasClickHandler => Click != null || clickListener != null;
        public bool HasLongClickHandler => LongClick != null || longClickListener != null;

        public virtual bool PerformClick()
        {
            if (!Enabled) { Host.Phone.Current?.Log("(사용할 수 없는 버튼)"); return false; }
            OnPerformClick();
            clickListener?.OnClick(this);
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null || clickListener != null;
        }
        protected virtual void OnPerformClick() { }
        public virtual bool PerformLongClick()
        {
            bool handled = longClickListener?.OnLongClick(this) ?? false;
            if (LongClick != null) { var e = new LongClickEventArgs(true); LongClick(this, e); handled |= e.Handled; }
            return handled;
        }
        public virtual bool DispatchTouch(MotionEventActions action)
        {
            var ev = new MotionEvent(action);
            bool handled = touchListener?.OnTouch(this, ev) ?? false;
            if (Touch != null) { var e = new TouchEventArgs(true, ev); Touch(this, e); handled |= e.Handled; }
            return handled;
        }
        public void RaiseFocusChange(bool hasFocus) => FocusChange?.Invoke(this, new FocusChangeEventArgs(hasFocus));

        public virtual View FindViewById(int id) => id == Id ? this : null;
        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;
        public virtual IEnumerable<View> Children => Enumerable.Empty<View>();

        public virtual void SetBackgroundColor(Android.Graphics.Color color) { }
        public virtual void SetBackgroundResource(int resid) { BackgroundResource = resid; }
        public int BackgroundResource { get; private set; }
        public virtual void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable d) { }
        public Android.Graphics.Drawables.Drawable Background { get; set; }
        public virtual void SetPadding(int l, int t, int r, int b) { }
        public void Invalidate() { }
        public void RequestLayout() { }
        public bool RequestFocus() => true;
        public void ClearFocus() { }
        public bool Post(Action action) { Android.OS.Looper.MainLooper.Post(action); return true; }
        public bool PostDelayed(Action action, long delay) { Android.OS.Looper.MainLooper.Post(action, delay); return true; }
        public Android.OS.IBinder WindowToken => null;

        public static View Inflate(Context context, int resource, ViewGroup root) => Host.Inflater.Inflate(context, resource, root);

        /// <summary>The state the screen print shows for this view, or null for none.</summary>
        public virtual string Describe() => null;

        public partial class LongClickEventArgs : EventArgs { public LongClickEventArgs(bool handled) { Handled = handled; } public bool Handled { get; set; } }
        public partial class TouchEventArgs : EventArgs { public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; } public bool Handled { get; set; } public MotionEvent Event { get; } }
        public partial class FocusChangeEventArgs : EventArgs { public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; } public bool HasFocus { get; } }
        public interface IOnClickListener { void OnClick(View v); }
        public interface IOnLongClickListener { bool OnLongClick(View v); }
        public interface IOnTouchListener { bool OnTouch(View v, MotionEvent e); }
    }

    public partial class ViewGroup : View
    {
        readonly List<View> children = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public override IEnumerable<View> Children => children;
        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        public virtual void AddView(View child) { if (child == null) return; child.Parent?.RemoveView(child); child.Parent = this; children.Add(child); }
        public virtual void AddView(View child, int index) { if (child == null) return; child.Parent?.RemoveView(child); child.Parent = this; children.Insert(index < 0 ? children.Count : Math.Min(index, children.Count), child); }
        public virtual void AddView(View child, LayoutParams lp) { if (child != null) child.LayoutParameters = lp; AddView(child); }
        public virtual void AddView(View child, int width, int height) => AddView(child);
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
            public void SetMargins(int l, int t, int r, int b) { LeftMargin = l; TopMargin = t; RightMargin = r; BottomMargin = b; }
        }
    }

    public partial class Window : Java.Lang.Object
    {
        public Window(Context context) { Context = context; }
        public Context Context { get; }
        public void SetSoftInputMode(SoftInput mode) { }
        public void AddFlags(WindowManagerFlags flags) { }
        public void ClearFlags(WindowManagerFlags flags) { }
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) { }
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable d) { }
        public void SetLayout(int w, int h) { }
        public void SetStatusBarColor(Android.Graphics.Color c) { }
        public View DecorView => (Context as Android.App.Activity)?.ContentView;
        /// <summary>The popups (PopupWindow) shown over this window.</summary>
        internal readonly List<View> Popups = new List<View>();
    }
    [Flags] public enum WindowManagerFlags { KeepScreenOn = 128, Fullscreen = 1024, NotTouchable = 16, DrawsSystemBarBackgrounds = int.MinValue, TranslucentStatus = 0x4000000 }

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
    public interface IAttributeSet { }
    public static partial class Log
    {
        public static int Debug(string tag, string msg) { System.Diagnostics.Debug.WriteLine(tag + ": " + msg); return 0; }
        public static int Info(string tag, string msg) => Debug(tag, msg);
        public static int Error(string tag, string msg) => Debug(tag, msg);
        public static int Warn(string tag, string msg) => Debug(tag, msg);
    }
}

namespace Android.OS
{
    public interface IBinder { }
}
