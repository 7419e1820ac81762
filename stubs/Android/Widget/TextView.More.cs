// Stand-in for Android.Widget.TextView/EditText/Spinner (Mono.Android): the layout setters FuncWidgets calls.
using Android.Views;

namespace Android.Widget
{
    public partial class TextView
    {
        public void SetSingleLine() => SetSingleLine(true);
        /// <summary>
        /// Sets the text gravity here; Android's SetForegroundGravity places only the foreground
        /// drawable.
        /// </summary>
        public void SetForegroundGravity(GravityFlags gravity) => Gravity = gravity;
        public void SetWidth(int pixels) => LayoutParameters.Width = pixels;
        public void SetHeight(int pixels) => LayoutParameters.Height = pixels;
    }

    public partial class EditText
    {
        public bool SelectAllOnFocus { get; private set; }
        public void SetSelectAllOnFocus(bool selectAllOnFocus) => SelectAllOnFocus = selectAllOnFocus;
    }

    public partial class Spinner
    {
        public GravityFlags Gravity { get; private set; }
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;
    }
}
