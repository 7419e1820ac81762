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
    public interface IInputFilter { }
    public partial class InputFilterLengthFilter : Java.Lang.Object, IInputFilter { public InputFilterLengthFilter(int max) { Max = max; } public int Max { get; } }
}

namespace Android.Widget
{
    public partial class TextView : View
    {
        public TextView(Context context) : base(context) { }
        string text = "";
        public virtual string Text
        {
            get => text;
            set
            {
                var old = text; text = value ?? "";
                if (old != text) TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs(text, 0, old.Length, text.Length));
            }
        }
        public string Hint { get; set; }
        public Android.Text.InputTypes InputType { get; set; }
        public GravityFlags Gravity { get; set; }
        public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;
        public void SetText(string s, BufferType type) => Text = s;
        public void SetTextColor(Android.Graphics.Color color) { }
        public void SetSingleLine(bool single) { }
        /// <summary>
        /// Ignored here, so a length filter never limits Text; Android applies the filters to every
        /// edit.
        /// </summary>
        public void SetFilters(Android.Text.IInputFilter[] filters) { }
        public override string Describe() => "\"" + Text + "\"" + (string.IsNullOrEmpty(Text) && !string.IsNullOrEmpty(Hint) ? " (hint: " + Hint + ")" : "");
        public enum BufferType { Normal, Spannable, Editable }
    }

    public partial class EditText : TextView
    {
        public EditText(Context context) : base(context) { Focusable = true; }
        /// <summary>
        /// Does nothing here; Android selects the whole text.
        /// </summary>
        public void SelectAll() { }
    }

    public partial class Button : TextView
    {
        public Button(Context context) : base(context) { }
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
    public partial class CheckBox : CompoundButton { public CheckBox(Context c) : base(c) { } }
    public partial class Switch : CompoundButton { public Switch(Context c) : base(c) { } }
    public partial class RadioButton : CompoundButton { public RadioButton(Context c) : base(c) { } }
    public partial class ToggleButton : CompoundButton { public ToggleButton(Context c) : base(c) { } }

    public partial class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public int ImageResource { get; private set; }
        public void SetImageResource(int resId) => ImageResource = resId;
        public override string Describe() => HasClickHandler ? "(button)" : null;
    }

    public partial class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        /// <summary>
        /// Not clamped here; Android keeps Progress between 0 and Max.
        /// </summary>
        public int Progress { get; set; }
        public int Max { get; set; } = 100;
        public bool Indeterminate { get; set; }
        public override string Describe() => Indeterminate || Progress == 0 ? "(loading)" : Progress + "/" + Max;
    }

    public partial class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public Orientation Orientation { get; set; }
        public new partial class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int w, int h) : base(w, h) { }
            public GravityFlags Gravity { get; set; }
        }
    }
    public enum Orientation { Horizontal = 0, Vertical = 1 }
    public partial class FrameLayout : ViewGroup { public FrameLayout(Context c) : base(c) { } }
    public partial class ScrollView : FrameLayout { public ScrollView(Context c) : base(c) { } }
    public partial class RadioGroup : LinearLayout { public RadioGroup(Context c) : base(c) { } }

    public enum ToastLength { Short = 0, Long = 1 }
    public partial class Toast : Java.Lang.Object
    {
        readonly string text;
        Toast(string text) { this.text = text; }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        /// <summary>
        /// Only writes the text to the console's log and ignores the duration; Android shows a
        /// floating message for the chosen length.
        /// </summary>
        public void Show() => Host.Phone.Current?.Log("토스트: " + text);
    }
}

namespace Android.Util { public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 } }

namespace Android.Graphics
{
    public partial class Bitmap : Java.Lang.Object
    {
        public Bitmap(byte[] data) { Data = data; }
        public byte[] Data { get; }
    }
    public static partial class BitmapFactory
    {
        /// <summary>
        /// Nothing is decoded here: the bytes in range become a Bitmap as they are, so data that is
        /// no image still gives one, where Android returns null.
        /// </summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => data == null ? null : new Bitmap(data.Skip(offset).Take(length).ToArray());
    }
}

namespace Java.Lang
{
}
