// Stand-in for Android.Widget.PopupWindow: while shown, its content is an overlay the console
// prints and reaches (Host.Phone.Overlays).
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
        public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y)
        {
            if (IsShowing) return;
            // As Android's window manager: a destroyed activity's window takes no popup.
            if ((parent?.Context as Android.App.Activity)?.IsDestroyed == true) throw new System.InvalidOperationException("Unable to add window -- is your activity running?");
            IsShowing = true;
            Host.Phone.Current?.Overlays.Add(ContentView);
        }
        public void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            Host.Phone.Current?.Overlays.Remove(ContentView);
        }
    }
}
