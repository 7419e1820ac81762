// Stand-in for Android.OS.Bundle and Android.Content.Intent: extras kept as plain values.
using System;
using System.Collections.Generic;

namespace Android.OS
{
    public partial class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> map = new Dictionary<string, object>();
        public Bundle() { }
        public Bundle(Bundle other) { if (other != null) foreach (var kv in other.map) map[kv.Key] = kv.Value; }
        public ICollection<string> KeySet() => map.Keys;
        public bool ContainsKey(string key) => map.ContainsKey(key);
        public object Get(string key) => map.TryGetValue(key, out var v) ? v : null;
        public void PutString(string key, string value) => map[key] = value;
        public void PutInt(string key, int value) => map[key] = value;
        public void PutLong(string key, long value) => map[key] = value;
        public void PutBoolean(string key, bool value) => map[key] = value;
        public string GetString(string key) => map.TryGetValue(key, out var v) ? v?.ToString() : null;
        public string GetString(string key, string defaultValue) => map.TryGetValue(key, out var v) && v != null ? v.ToString() : defaultValue;
        public int GetInt(string key, int defaultValue = 0) => map.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public long GetLong(string key, long defaultValue = 0) => map.TryGetValue(key, out var v) && v is long i ? i : defaultValue;
        public bool GetBoolean(string key, bool defaultValue = false) => map.TryGetValue(key, out var v) && v is bool b ? b : defaultValue;
        public bool IsEmpty => map.Count == 0;
        public int Size() => map.Count;
    }
}

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, ClearTop = 0x4000000, SingleTop = 0x20000000, ClearTask = 0x8000, NoHistory = 0x40000000 }

    public partial class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context context, Type type) { Component = type; }
        public Intent(Intent other)
        {
            if (other == null) return;
            Action = other.Action; Component = other.Component; Data = other.Data; Flags = other.Flags;
            if (other.Extras != null) extras = new Android.OS.Bundle(other.Extras);
        }

        public string Action { get; set; }
        public Type Component { get; set; }
        public Android.Net.Uri Data { get; set; }
        public ActivityFlags Flags { get; set; }
        Android.OS.Bundle extras;
        public Android.OS.Bundle Extras => extras;

        Android.OS.Bundle E => extras ??= new Android.OS.Bundle();
        public Intent PutExtra(string key, string value) { E.PutString(key, value); return this; }
        public Intent PutExtra(string key, int value) { E.PutInt(key, value); return this; }
        public Intent PutExtra(string key, long value) { E.PutLong(key, value); return this; }
        public Intent PutExtra(string key, bool value) { E.PutBoolean(key, value); return this; }
        public Intent PutExtras(Android.OS.Bundle b) { if (b != null) foreach (var kv in b.map) E.map[kv.Key] = kv.Value; return this; }
        public string GetStringExtra(string key) => extras?.GetString(key);
        public int GetIntExtra(string key, int defaultValue) => extras == null ? defaultValue : extras.GetInt(key, defaultValue);
        public long GetLongExtra(string key, long defaultValue) => extras == null ? defaultValue : extras.GetLong(key, defaultValue);
        public bool GetBooleanExtra(string key, bool defaultValue) => extras == null ? defaultValue : extras.GetBoolean(key, defaultValue);
        public bool HasExtra(string key) => extras != null && extras.ContainsKey(key);
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent SetData(Android.Net.Uri uri) { Data = uri; return this; }
        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetClass(Context context, Type type) { Component = type; return this; }
        public Intent AddCategory(string category) => this;
        public override string ToString() => Component != null ? Component.Name : (Action + (Data != null ? " " + Data : ""));
    }
}

namespace Android.Net
{
    public partial class Uri : Java.Lang.Object
    {
        readonly string text;
        Uri(string s) { text = s; }
        public static Uri Parse(string s) => new Uri(s);
        public static Uri FromParts(string scheme, string ssp, string fragment) => new Uri(scheme + ":" + ssp + (fragment != null ? "#" + fragment : ""));
        public override string ToString() => text;
    }
}
