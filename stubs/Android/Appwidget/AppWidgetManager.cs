// Stand-in for Android.Appwidget.AppWidgetManager, RemoteViews and the launcher's widget host. The console
// plays the launcher: `start NAME appWidgetId=N` starts a widget's configure activity as a launcher does
// when the widget is placed (the id as an int extra), and when that activity closes its result and the
// preferences saved for the widget are shown; an Ok result places the widget. An update broadcast to the
// app's provider is shown with the ids it redraws.
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;

namespace Android.Appwidget
{
    public partial class AppWidgetManager : Java.Lang.Object
    {
        public const string ExtraAppwidgetId = "appWidgetId";
        public const string ExtraAppwidgetIds = "appWidgetIds";
        public const string ActionAppwidgetUpdate = "android.appwidget.action.APPWIDGET_UPDATE";

        static readonly AppWidgetManager instance = new AppWidgetManager();
        /// <summary>Widgets the launcher has placed (their configure activity returned Ok).</summary>
        public static readonly List<int> Placed = new List<int>();

        public static AppWidgetManager GetInstance(Context context) => instance;
        public int[] GetAppWidgetIds(ComponentName provider) => Placed.ToArray();

        /// <summary>The launcher's side: the id goes as an int; the result is shown when the screen closes.</summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void RegisterLauncher()
        {
            Host.Phone.Starting.Add(a =>
            {
                if (a.caller != null || a.Intent?.Extras?.Get(ExtraAppwidgetId) is not string s || !int.TryParse(s, out int id)) return;
                a.Intent.PutExtra(ExtraAppwidgetId, id);
                configuring[a] = id;
            });
            Host.Phone.Finished.Add(a =>
            {
                if (!configuring.Remove(a, out int id)) return;
                int returned = a.resultData?.GetIntExtra(ExtraAppwidgetId, 0) ?? 0;
                bool ok = a.resultCode == Result.Ok && returned == id;
                var log = Host.Phone.Current;
                log.Log("위젯 설정 결과: " + a.resultCode + (a.resultData != null ? " (appWidgetId=" + returned + ")" : ""));
                var prefs = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(a).All;
                foreach (var kv in prefs.Where(p => p.Key.StartsWith("widget_configure_") || p.Key.EndsWith("_" + id)).OrderBy(p => p.Key))
                    log.Log("  " + kv.Key + " = " + kv.Value);
                if (ok && !Placed.Contains(id)) { Placed.Add(id); log.Log("위젯 " + id + " 배치됨"); }
                else if (!ok) log.Log("위젯 " + id + " 배치 취소");
            });
        }
        /// <summary>
        /// An update broadcast reaches the app's widget provider only when it names the app (Android 8+ keeps
        /// implicit broadcasts from manifest receivers); AppWidgetProvider redraws the ids in EXTRA_APPWIDGET_IDS.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void RegisterUpdate()
        {
            Host.Phone.Broadcasting.Add(i =>
            {
                if (i.Action != ActionAppwidgetUpdate) return;
                int[] ids = i.Extras?.GetIntArray(ExtraAppwidgetIds);
                bool toApp = i.Component != null || i.Package == Host.Phone.PackageName;
                Host.Phone.Current.Log(toApp && ids != null ? "위젯 갱신: " + string.Join(", ", ids) : "위젯 갱신 방송: 위젯 제공자에 전달되지 않음");
            });
        }
        static readonly Dictionary<Activity, int> configuring = new Dictionary<Activity, int>();
    }
}

namespace Android.Widget
{
    /// <summary>A widget's view description; the stand-in's launcher draws nothing.</summary>
    public partial class RemoteViews : Java.Lang.Object
    {
        public RemoteViews(string packageName, int layoutId) { PackageName = packageName; LayoutId = layoutId; }
        public string PackageName { get; }
        public int LayoutId { get; }
    }
}

namespace Android.Content
{
    public partial class ComponentName
    {
        internal ComponentName() { }
        public ComponentName(Context context, string className) { PackageName = context.PackageName; ClassName = className; }
    }
}
