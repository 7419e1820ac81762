// Stand-in for Android.Widget.TimePicker: keeps the hour and minute and raises TimeChanged when either
// changes. The console sets it with `time ID HH:MM`.
using System;
using Android.Content;

namespace Android.Widget
{
    public partial class TimePicker : FrameLayout
    {
        static TimePicker()
        {
            Host.Phone.ExtraCommands["time"] = (phone, parts, rest) =>
            {
                var picker = (TimePicker)phone.Find(parts[1]);
                var hm = parts[2].Split(':');
                picker.Hour = int.Parse(hm[0]);
                picker.Minute = int.Parse(hm[1]);
            };
        }

        public TimePicker(Context context) : base(context) { }

        /// <summary>
        /// Both start at 0 here, whereas Android's TimePicker starts at the current time of day.
        /// </summary>
        int hour, minute;
        public int Hour
        {
            get => hour;
            set { if (hour == value) return; hour = value; TimeChanged?.Invoke(this, new TimeChangedEventArgs(hour, minute)); }
        }
        public int Minute
        {
            get => minute;
            set { if (minute == value) return; minute = value; TimeChanged?.Invoke(this, new TimeChangedEventArgs(hour, minute)); }
        }
        /// <summary>
        /// False until set here; Android starts from the device's 24-hour setting.
        /// </summary>
        public bool Is24HourView { get; private set; }
        public void SetIs24HourView(Java.Lang.Boolean is24HourView) => Is24HourView = is24HourView.BooleanValue();

        public event EventHandler<TimeChangedEventArgs> TimeChanged;
        public override string Describe() => string.Format("{0:00}:{1:00}", hour, minute);

        public partial class TimeChangedEventArgs : EventArgs
        {
            public TimeChangedEventArgs(int hourOfDay, int minute) { HourOfDay = hourOfDay; Minute = minute; }
            public int HourOfDay { get; }
            public int Minute { get; }
        }
    }
}
