// Stand-in for Android.Widget.PopupWindow: while shown, its content is an overlay on the window of the
// activity that showed it; the console prints and reaches it while that activity is on top (Host.Phone.Overlays).
using Android.Views;

namespace Android.Widget
{
    public partial class PopupWindow : Java.Lang.Object
    {
        public PopupWindow(View contentView, int width, int height, bool focusable)
        {
            ContentView = contentView; Width = width; Height = height; Focusable = focusable;
        }
        public View ContentView { get; }
        public int Width { get; }
        public int Height { get; }
        public bool Focusable { get; set; }
        public bool Touchable { get; set; } = true;
        public bool OutsideTouchable { get; set; }
        public bool IsShowing { get; private set; }
        Window window;
        public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y)
        {
            if (IsShowing) return;
            window = ((Android.App.Activity)parent.Context).Window;
            IsShowing = true;
            window.Popups.Add(ContentView);
        }
        public void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            window.Popups.Remove(ContentView);
        }
    }
}
