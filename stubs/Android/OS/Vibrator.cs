// Stand-in for Android.OS.Vibrator/VibrationEffect (Mono.Android): a vibration is shown on the console.
namespace Android.OS
{
    public partial class Vibrator : Java.Lang.Object
    {
        readonly Host.Phone phone;
        public Vibrator(Host.Phone phone) { this.phone = phone; }
        public void Vibrate(VibrationEffect effect) => phone.Log("진동: " + effect.Milliseconds + "ms");
        public void Vibrate(long milliseconds) => phone.Log("진동: " + milliseconds + "ms");
    }

    public partial class VibrationEffect : Java.Lang.Object
    {
        public const int DefaultAmplitude = -1;
        VibrationEffect(long milliseconds) { Milliseconds = milliseconds; }
        public long Milliseconds { get; }
        /// <summary>
        /// Ignores amplitude and validates nothing; Android rejects non-positive durations and
        /// amplitudes other than 1–255 or DefaultAmplitude.
        /// </summary>
        public static VibrationEffect CreateOneShot(long milliseconds, int amplitude) => new VibrationEffect(milliseconds);
    }
}

namespace Host
{
    public static partial class SystemServices
    {
        static void RegisterVibrator() => Register(Android.Content.Context.VibratorService, p => new Android.OS.Vibrator(p));
    }
}
