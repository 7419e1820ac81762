// Stand-in for the Android.Widget views: state kept, events raised by the console.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;

namespace Android.Text
{
    [Flags] public enum InputTypes { Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4, NumberFlagSigned = 4096, NumberFlagDecimal = 8192, NumberVariationPassword = 16, TextVariationPassword = 128, TextFlagMultiLine = 131072, TextVariationVisiblePassword = 144 }
    public partial class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after) { Text = text; Start = start; BeforeCount = before; AfterCount = after; }
        public IEnumerable<char> Text { get; } public int Start { get; } public int BeforeCount { get; } public int AfterCount { get; }
    }
    public partial class AfterTextChangedEventArgs : EventArgs { }
    public interface IInputFilter { }
    public partial class InputFilterLengthFilter : Java.Lang.Object, IInputFilter { public InputFilterLengthFilter(int max) { Max = max; } public int Max { get; } }
    public enum TextUtilsTruncateAt { End = 3, Marquee = 4 }
}

namespace Android.Widget
{
    public partial class TextView : View
    {
        public TextView(Context context) : base(context) { }
        public TextView(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        string text = "";
        public virtual string Text
        {
            get => text;
            set
            {
                var old = text; text = value ?? "";
                if (old != text) TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs(text, 0, old.Length, text.Length));
                if (old != text) AfterTextChanged?.Invoke(this, new Android.Text.AfterTextChangedEventArgs());
            }
        }
        public Java.Lang.ICharSequence TextFormatted { get => new Java.Lang.String(Text); set => Text = value?.ToString(); }
        public string Hint { get; set; }
        public Android.Text.InputTypes InputType { get; set; }
        public GravityFlags Gravity { get; set; }
        public int MaxLines { get; set; }
        public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;
        public event EventHandler<Android.Text.AfterTextChangedEventArgs> AfterTextChanged;
        public void SetText(string s, BufferType type) => Text = s;
        public void SetTextColor(Android.Graphics.Color color) { }
        public void SetTextSize(Android.Util.ComplexUnitType unit, float size) { }
        public float TextSize { get; set; } = 14;
        public void SetTypeface(Android.Graphics.Typeface tf, Android.Graphics.TypefaceStyle style) { }
        public void SetSingleLine(bool single) { }
        public void SetFilters(Android.Text.IInputFilter[] filters) { }
        public void SetCompoundDrawablesWithIntrinsicBounds(int l, int t, int r, int b) { }
        public void SetBackgroundResource2(int id) { }
        public override string Describe() => "\"" + Text + "\"" + (string.IsNullOrEmpty(Text) && !string.IsNullOrEmpty(Hint) ? " (hint: " + Hint + ")" : "");
        public enum BufferType { Normal, Spannable, Editable }
    }

    public partial class EditText : TextView
    {
        public EditText(Context context) : base(context) { Focusable = true; }
        public EditText(Context context, Android.Util.IAttributeSet attrs) : base(context) { Focusable = true; }
        public void SetSelection(int index) { }
        public void SelectAll() { }
    }

    public partial class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public override string Describe() => "[" + Text + "]";
    }

    public partial class CompoundButton : Button
    {
        public CompoundButton(Context context) : base(context) { }
        bool isChecked;
        public virtual bool Checked
        {
            get => isChecked;
            set { if (isChecked == value) return; isChecked = value; CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value)); }
        }
        public void Toggle() => Checked = !Checked;
        protected override void OnPerformClick() => Toggle();
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public override string Describe() => (Checked ? "[x] " : "[ ] ") + Text;
        public partial class CheckedChangeEventArgs : EventArgs { public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; } public bool IsChecked { get; } }
    }
    public partial class CheckBox : CompoundButton { public CheckBox(Context c) : base(c) { } public CheckBox(Context c, Android.Util.IAttributeSet a) : base(c) { } }
    public partial class Switch : CompoundButton { public Switch(Context c) : base(c) { } public Switch(Context c, Android.Util.IAttributeSet a) : base(c) { } }
    public partial class RadioButton : CompoundButton { public RadioButton(Context c) : base(c) { } }
    public partial class ToggleButton : CompoundButton { public ToggleButton(Context c) : base(c) { } }

    public partial class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public int ImageResource { get; private set; }
        public void SetImageResource(int resId) => ImageResource = resId;
        public void SetImageBitmap(Android.Graphics.Bitmap bm) => Bitmap = bm;
        public void SetImageDrawable(Android.Graphics.Drawables.Drawable d) { }
        public void SetColorFilter(Android.Graphics.Color c) { }
        public Android.Graphics.Bitmap Bitmap { get; private set; }
        public void SetScaleType(ScaleType t) { }
        public override string Describe() => HasClickHandler ? "(button)" : null;
        public enum ScaleType { FitXy, CenterCrop, FitCenter, Center }
    }
    public partial class ImageButton : ImageView { public ImageButton(Context c) : base(c) { } public ImageButton(Context c, Android.Util.IAttributeSet a) : base(c) { } }

    public partial class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public int Progress { get; set; }
        public int Max { get; set; } = 100;
        public bool Indeterminate { get; set; }
        public override string Describe() => Indeterminate || Progress == 0 ? "(loading)" : Progress + "/" + Max;
    }
    public partial class SeekBar : ProgressBar { public SeekBar(Context c) : base(c) { } }

    public partial class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public Orientation Orientation { get; set; }
        public new partial class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int w, int h) : base(w, h) { }
            public LayoutParams(int w, int h, float weight) : base(w, h) { Weight = weight; }
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; }
        }
    }
    public enum Orientation { Horizontal = 0, Vertical = 1 }
    public partial class RelativeLayout : ViewGroup { public RelativeLayout(Context c) : base(c) { } public RelativeLayout(Context c, Android.Util.IAttributeSet a) : base(c) { } }
    public partial class FrameLayout : ViewGroup { public FrameLayout(Context c) : base(c) { } public FrameLayout(Context c, Android.Util.IAttributeSet a) : base(c) { } }
    public partial class ScrollView : FrameLayout { public ScrollView(Context c) : base(c) { } public void FullScroll(FocusSearchDirection d) { } public void ScrollTo(int x, int y) { } }
    public partial class HorizontalScrollView : FrameLayout { public HorizontalScrollView(Context c) : base(c) { } }
    public partial class TableLayout : LinearLayout { public TableLayout(Context c) : base(c) { } }
    public partial class TableRow : LinearLayout { public TableRow(Context c) : base(c) { } }
    public partial class GridLayout : ViewGroup { public GridLayout(Context c) : base(c) { } }
    public partial class RadioGroup : LinearLayout { public RadioGroup(Context c) : base(c) { } }
    public enum FocusSearchDirection { Down = 130, Up = 33 }

    public enum ToastLength { Short = 0, Long = 1 }
    public partial class Toast : Java.Lang.Object
    {
        readonly string text;
        Toast(string text) { this.text = text; }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context.GetString(resId));
        public void Show() => Host.Phone.Current?.Log("토스트: " + text);
        public void SetGravity(GravityFlags g, int x, int y) { }
    }
}

namespace Android.Util { public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 } }

namespace Android.Graphics
{
    public partial class Typeface : Java.Lang.Object { public static Typeface Default => new Typeface(); public static Typeface DefaultBold => new Typeface(); }
    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }
    public partial class Bitmap : Java.Lang.Object
    {
        public Bitmap(byte[] data) { Data = data; }
        public byte[] Data { get; }
    }
    public static partial class BitmapFactory
    {
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => data == null ? null : new Bitmap(data.Skip(offset).Take(length).ToArray());
    }
}

namespace Java.Lang
{
    public interface ICharSequence { }
    public sealed partial class String : Object, ICharSequence
    {
        public String(string s) : base(s) { }
    }
}
