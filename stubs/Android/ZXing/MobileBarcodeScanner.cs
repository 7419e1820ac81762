// Stand-in for ZXing.Net.Mobile's MobileBarcodeScanner (not served on NuGet): Scan opens the scanner
// screen showing the custom overlay, and its camera is the console: `scan TEXT` is a code seen,
// Cancel or the back key ends the scan with no result.
using System.Threading.Tasks;
using Android.App;
using Android.OS;

namespace ZXing.Mobile
{
    public partial class MobileBarcodeScanningOptions
    {
        public bool AutoRotate { get; set; }
    }

    public partial class MobileBarcodeScanner
    {
        internal static MobileBarcodeScanner Scanning;
        TaskCompletionSource<Result> pending;
        ZxingActivity screen;

        public static void Initialize(Application app) { }

        public bool UseCustomOverlay { get; set; }
        public Android.Views.View CustomOverlay { get; set; }

        public Task<Result> Scan(MobileBarcodeScanningOptions options)
        {
            pending = new TaskCompletionSource<Result>();
            Scanning = this;
            var intent = new Android.Content.Intent(Application.Context, typeof(ZxingActivity));
            screen = (ZxingActivity)Host.Phone.Current.StartActivity(Host.Phone.Current.Top, intent, -1);
            return pending.Task;
        }

        public void Cancel() => Complete(null);

        internal void Complete(Result result)
        {
            if (pending == null) return;
            var p = pending;
            pending = null;
            if (Scanning == this) Scanning = null;
            if (screen != null && !screen.IsFinishing) screen.Finish();
            screen = null;
            p.TrySetResult(result);
        }

        static MobileBarcodeScanner()
        {
            Host.Phone.AwaitingInput.Add(() => Scanning != null);
            Host.Phone.ExtraCommands["scan"] = (phone, parts, rest) =>
            {
                var s = Scanning ?? throw new System.InvalidOperationException("no scanner is open");
                s.Complete(new Result(rest, null, null, BarcodeFormat.QR_CODE));
            };
        }
    }

    /// <summary>The scanner's screen: the camera view with the app's overlay on top.</summary>
    [Activity(Label = "QR 스캔")]
    public partial class ZxingActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            var s = MobileBarcodeScanner.Scanning;
            SetContentView(s != null && s.UseCustomOverlay && s.CustomOverlay != null ? s.CustomOverlay : new Android.Widget.TextView(this) { Text = "QR코드를 비춰 주세요." });
        }

        protected override void OnDestroy() => MobileBarcodeScanner.Scanning?.Complete(null);
    }
}
