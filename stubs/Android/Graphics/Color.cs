// Stand-in for Android.Graphics.Color (kept as a value, nothing is drawn) and the Android.Graphics.Drawables
// namespace that ListCCTVAdaper2 and Unit.Add import and use nothing from.
namespace Android.Graphics
{
    public partial struct Color
    {
        readonly int argb;
        public Color(int argb) { this.argb = argb; }
        public static Color ParseColor(string s) => new Color(unchecked((int)System.Convert.ToUInt32(s.TrimStart('#').Length == 6 ? "FF" + s.TrimStart('#') : s.TrimStart('#'), 16)));
    }
}

namespace Android.Graphics.Drawables
{
    public partial class Drawable : Java.Lang.Object { }
}
