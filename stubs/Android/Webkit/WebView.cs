// Stand-in for Android.Webkit.WebView and its settings and clients: the view keeps the page it was
// asked to load, which the screen print shows (no browser engine on this machine).
using Android.Content;

namespace Android.Webkit
{
    public partial class WebView : Android.Views.View
    {
        public WebView(Context context) : base(context) { }
        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }
        public WebViewClient Client { get; private set; }
        public WebChromeClient ChromeClient { get; private set; }
        public void LoadUrl(string url) => Url = url;
        public void SetWebViewClient(WebViewClient client) => Client = client;
        public void SetWebChromeClient(WebChromeClient client) => ChromeClient = client;
        public override string Describe() => Url == null ? "(blank)" : "page " + Url;
    }

    public partial class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public bool DomStorageEnabled { get; set; }
        public LayoutAlgorithm Algorithm { get; private set; } = LayoutAlgorithm.Normal;
        public void SetLayoutAlgorithm(LayoutAlgorithm l) => Algorithm = l;
        public enum LayoutAlgorithm { Normal = 0, SingleColumn = 1, NarrowColumns = 2, TextAutosizing = 3 }
    }

    public partial class WebViewClient : Java.Lang.Object { }
    public partial class WebChromeClient : Java.Lang.Object { }
}
