// Stand-in for Android.Graphics.Color and drawables: colours are kept as values, nothing is drawn.
namespace Android.Graphics
{
    public partial struct Color
    {
        public int ToArgb() => argb;
        readonly int argb;
        public Color(int argb) { this.argb = argb; }
        public static Color FromArgb(int a, int r, int g, int b) => new Color((a << 24) | (r << 16) | (g << 8) | b);
        public static Color Rgb(int r, int g, int b) => FromArgb(255, r, g, b);
        public static Color ParseColor(string s) => new Color(unchecked((int)System.Convert.ToUInt32(s.TrimStart('#').Length == 6 ? "FF" + s.TrimStart('#') : s.TrimStart('#'), 16)));
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color Blue => new Color(unchecked((int)0xFF0000FF));
        public static Color Green => new Color(unchecked((int)0xFF00FF00));
        public static Color Gray => new Color(unchecked((int)0xFF888888));
        public static Color LightGray => new Color(unchecked((int)0xFFCCCCCC));
        public static Color DarkGray => new Color(unchecked((int)0xFF444444));
        public static Color Yellow => new Color(unchecked((int)0xFFFFFF00));
        public static Color Transparent => new Color(0);
        public static implicit operator int(Color c) => c.argb;
    }
}

namespace Android.Graphics.Drawables
{
    public partial class Drawable : Java.Lang.Object { }
    public partial class ColorDrawable : Drawable { public ColorDrawable(Android.Graphics.Color c) { Color = c; } public Android.Graphics.Color Color { get; } }
}
