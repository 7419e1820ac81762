// Part of the Android stand-in: builds views from the app's embedded Resources/layout/*.xml and menus
// from Resources/menu/*.xml, with ids found by name on the app's Resource class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Views;

namespace Host
{
    public static class Inflater
    {
        static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
        static readonly XNamespace App = "http://schemas.android.com/apk/res-auto";
        static Assembly app;
        static Type resource;
        static readonly Dictionary<string, Dictionary<int, string>> names = new Dictionary<string, Dictionary<int, string>>();
        static readonly Dictionary<string, Dictionary<string, int>> ids = new Dictionary<string, Dictionary<string, int>>();
        static Dictionary<string, Type> viewTypes;
        static Dictionary<string, string> strings;

        public static void Load(Assembly appAssembly)
        {
            app = appAssembly;
            resource = app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.DeclaringType == null);
            names.Clear(); ids.Clear(); strings = null;
        }

        static void Index(string kind)
        {
            if (names.ContainsKey(kind)) return;
            var byId = new Dictionary<int, string>(); var byName = new Dictionary<string, int>();
            var nested = resource?.GetNestedType(kind);
            if (nested != null)
                foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral && f.FieldType == typeof(int)))
                {
                    int v = (int)f.GetRawConstantValue();
                    byId.TryAdd(v, f.Name); byName[f.Name] = v;
                }
            names[kind] = byId; ids[kind] = byName;
        }
        public static string Name(string kind, int id) { Index(kind); return names[kind].TryGetValue(id, out var n) ? n : null; }
        public static int Id(string kind, string name) { Index(kind); return ids[kind].TryGetValue(name, out var v) ? v : 0; }
        public static string IdName(int id) => Name("Id", id);

        static Stream Open(string folder, string name)
        {
            string suffix = ".Resources." + folder + "." + name + ".xml";
            var res = app.GetManifestResourceNames().FirstOrDefault(r => r.EndsWith(suffix, StringComparison.OrdinalIgnoreCase));
            return res == null ? null : app.GetManifestResourceStream(res);
        }

        public static string String(string name)
        {
            if (strings == null)
            {
                strings = new Dictionary<string, string>();
                using var s = Open("values", "strings");
                if (s != null) foreach (var e in XDocument.Load(s).Root.Elements("string")) strings[(string)e.Attribute("name")] = e.Value;
            }
            return strings.TryGetValue(name, out var v) ? v : name;
        }
        /// <summary>
        /// An unknown id gives an empty string here, whereas Android's GetString throws
        /// Resources.NotFoundException.
        /// </summary>
        public static string StringById(int id) { var n = Name("String", id); return n == null ? "" : String(n); }

        static string Text(string s)
        {
            if (s == null) return null;
            if (s.StartsWith("@string/")) return String(s.Substring(8));
            return s;
        }

        public static View Inflate(Context context, int layoutId, ViewGroup root)
        {
            string name = Name("Layout", layoutId) ?? throw new InvalidOperationException("no layout with id " + layoutId);
            return Inflate(context, name, root);
        }

        public static View Inflate(Context context, string layoutName, ViewGroup root)
        {
            using var s = Open("layout", layoutName) ?? throw new InvalidOperationException("layout " + layoutName + " is missing from Resources/layout");
            var doc = XDocument.Load(s);
            var rootEl = doc.Root;
            if (rootEl.Name.LocalName == "merge")
            {
                foreach (var c in rootEl.Elements()) root?.AddView(Build(context, c));
                // With a merge layout and no root, null is returned, whereas Android throws an
                // InflateException.
                return root;
            }
            var v = Build(context, rootEl);
            if (root != null) { root.AddView(v); return root; }
            return v;
        }

        static View Build(Context context, XElement e)
        {
            if (e.Name.LocalName == "include")
            {
                string layout = ((string)e.Attribute("layout") ?? "").Replace("@layout/", "");
                var inc = Inflate(context, layout, null);
                Apply(inc, e);
                return inc;
            }
            var type = ViewType(e.Name.LocalName);
            View v;
            // Android's inflater calls the (Context, IAttributeSet) constructor with the tag's
            // attributes; here the one-argument constructor is tried first and the two-argument
            // one gets null, so XML attributes reach the view only through Apply.
            try { v = (View)Activator.CreateInstance(type, context); }
            catch (MissingMethodException) { v = (View)Activator.CreateInstance(type, context, null); }
            Apply(v, e);
            if (v is ViewGroup g) foreach (var c in e.Elements()) g.AddView(Build(context, c));
            return v;
        }

        static void Apply(View v, XElement e)
        {
            string id = (string)e.Attribute(A + "id");
            if (id != null) v.Id = Id("Id", id.Substring(id.IndexOf('/') + 1));
            string vis = (string)e.Attribute(A + "visibility");
            if (vis == "gone") v.Visibility = ViewStates.Gone; else if (vis == "invisible") v.Visibility = ViewStates.Invisible;
            if ((string)e.Attribute(A + "enabled") == "false") v.Enabled = false;
            if (v is Android.Widget.TextView tv)
            {
                if (e.Attribute(A + "text") != null) tv.Text = Text((string)e.Attribute(A + "text"));
                if (e.Attribute(A + "hint") != null) tv.Hint = Text((string)e.Attribute(A + "hint"));
                string it = (string)e.Attribute(A + "inputType");
                // Every number inputType becomes plain ClassNumber, dropping the signed and
                // decimal flags that Android sets for numberSigned and numberDecimal.
                if (it != null && it.Contains("number")) tv.InputType = Android.Text.InputTypes.ClassNumber;
            }
            if (v is Android.Widget.CompoundButton cb && (string)e.Attribute(A + "checked") == "true") cb.Checked = true;
            string tag = (string)e.Attribute(A + "tag");
            if (tag != null) v.Tag = tag;
            if (v is Android.Widget.ImageView iv)
            {
                string src = (string)e.Attribute(A + "src") ?? (string)e.Attribute(App + "srcCompat");
                // Only @drawable/ sources are set; others such as @mipmap/ are left unset, though
                // Android loads them.
                if (src != null && src.StartsWith("@drawable/")) iv.SetImageResource(Id("Drawable", src.Substring(10)));
            }
        }

        static Type ViewType(string tag)
        {
            if (viewTypes == null)
            {
                viewTypes = new Dictionary<string, Type>();
                foreach (var asm in new[] { typeof(View).Assembly, app })
                    foreach (var t in asm.GetTypes().Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract))
                    {
                        viewTypes[t.FullName] = t;
                        if (t.DeclaringType == null) viewTypes.TryAdd(t.Name, t);
                    }
            }
            if (viewTypes.TryGetValue(tag, out var type)) return type;
            string simple = tag.Substring(tag.LastIndexOf('.') + 1);
            if (viewTypes.TryGetValue(simple, out type)) return type;
            throw new InvalidOperationException("the stand-in has no view type " + tag);
        }

        public static void InflateMenu(int menuId, Android.Views.Menu menu)
        {
            string name = Name("Menu", menuId) ?? throw new InvalidOperationException("no menu with id " + menuId);
            using var s = Open("menu", name) ?? throw new InvalidOperationException("menu " + name + " is missing from Resources/menu");
            var made = new Dictionary<XElement, Android.Views.MenuItem>();
            foreach (var item in XDocument.Load(s).Descendants("item"))
            {
                string id = (string)item.Attribute(A + "id");
                var m = (Android.Views.MenuItem)menu.Add(0, id == null ? 0 : Id("Id", id.Substring(id.IndexOf('/') + 1)), 0, Text((string)item.Attribute(A + "title")));
                if ((string)item.Attribute(A + "visible") == "false") m.IsVisible = false;
                var parent = item.Parent?.Parent;
                if (parent != null && made.TryGetValue(parent, out var p)) m.ParentItem = p;
                made[item] = m;
            }
        }
    }
}
