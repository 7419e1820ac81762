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
        public object Get(string key) => map.TryGetValue(key, out var v) ? v : null;
        public void PutString(string key, string value) => map[key] = value;
        public void PutInt(string key, int value) => map[key] = value;
        /// <summary>
        /// Any stored value comes back through ToString, whereas Android returns null when the key
        /// holds something other than a string.
        /// </summary>
        public string GetString(string key) => map.TryGetValue(key, out var v) ? v?.ToString() : null;
        public int GetInt(string key, int defaultValue = 0) => map.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public void PutIntArray(string key, int[] value) => map[key] = value;
        public int[] GetIntArray(string key) => map.TryGetValue(key, out var v) ? v as int[] : null;
        public bool IsEmpty => map.Count == 0;
    }
}

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, ClearTop = 0x4000000, SingleTop = 0x20000000, ClearTask = 0x8000, NoHistory = 0x40000000 }

    public partial class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";

        public Intent() { }
        public Intent(string action) { Action = action; }
        /// <summary>
        /// The context is ignored and the class itself is kept as the component, whereas Android
        /// stores a ComponentName built from the context's package and the class name.
        /// </summary>
        public Intent(Context context, Type type) { Component = type; }
        public Intent(Intent other)
        {
            if (other == null) return;
            Action = other.Action; Component = other.Component; Data = other.Data; Flags = other.Flags; Package = other.Package;
            if (other.Extras != null) extras = new Android.OS.Bundle(other.Extras);
        }

        public string Action { get; set; }
        public Type Component { get; set; }
        public Android.Net.Uri Data { get; set; }
        public ActivityFlags Flags { get; set; }
        public string Package { get; set; }
        Android.OS.Bundle extras;
        public Android.OS.Bundle Extras => extras;

        Android.OS.Bundle E => extras ??= new Android.OS.Bundle();
        public Intent PutExtra(string key, string value) { E.PutString(key, value); return this; }
        public Intent PutExtra(string key, int value) { E.PutInt(key, value); return this; }
        public Intent PutExtra(string key, int[] value) { E.PutIntArray(key, value); return this; }
        public int GetIntExtra(string key, int defaultValue) => extras == null ? defaultValue : extras.GetInt(key, defaultValue);
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent SetData(Android.Net.Uri uri) { Data = uri; return this; }
        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetPackage(string packageName) { Package = packageName; return this; }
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
        public override string ToString() => text;
    }
}
