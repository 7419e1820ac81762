// Part of the Android stand-in: the console's commands and the screen print (DESIGN.md).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Host
{
    public partial class Phone
    {
        /// <summary>Extra commands later parts of the stand-in add (scan, push, allow, ...).</summary>
        public static readonly Dictionary<string, Action<Phone, string[], string>> ExtraCommands = new Dictionary<string, Action<Phone, string[], string>>();

        public const string Help = "commands: screen | tap ID [ROW [ID2]] | hold ID [ROW [ID2]] | touch ID down|up [ROW [ID2]] | type ID TEXT | pick ID N | check ID | swipe ID N | drag ID FROM TO | refresh ID | menu TEXT|N | press TEXT|N | item N | dtype [N] TEXT | back | scan TEXT | push key=value ... | open N | allow | deny | start NAME [key=value ...] | set NAME VALUE | rotate | wait [SECONDS] | quit";

        /// <summary>Runs one console line and returns what happened followed by the screen.</summary>
        public string Execute(string line)
        {
            line = (line ?? "").Trim();
            if (line.Length == 0) return Screen();
            var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string cmd = parts[0].ToLowerInvariant();
            string rest = line.Length > parts[0].Length ? line.Substring(parts[0].Length).Trim() : "";
            try
            {
                switch (cmd)
                {
                    case "screen": break;
                    case "help": Log(Help); break;
                    case "tap": Do(() => OnView(parts, 1, v => v.PerformClick(), (r, i) => r.ClickRow(i))); break;
                    case "hold": Do(() => OnView(parts, 1, v => v.PerformLongClick(), (r, i) => r.LongClickRow(i))); break;
                    case "touch":
                        {
                            var act = parts[2] == "down" ? MotionEventActions.Down : MotionEventActions.Up;
                            var p = parts.Where((x, i) => i != 2).ToArray();
                            Do(() => OnView(p, 1, v => v.DispatchTouch(act), null));
                            break;
                        }
                    case "type":
                        {
                            string text = rest.Length > parts[1].Length ? rest.Substring(parts[1].Length).Trim() : "";
                            Do(() => ((TextView)Find(parts[1])).Text = text);
                            break;
                        }
                    case "pick": Do(() => ((AbsSpinner)Find(parts[1])).Pick(int.Parse(parts[2]))); break;
                    // A CompoundButton is toggled directly here, which does not run its click
                    // listener, whereas a real tap goes through performClick, which toggles and
                    // then runs the listener.
                    case "check": Do(() => { var v = Find(parts[1]); if (v is CompoundButton cb) cb.Toggle(); else v.PerformClick(); }); break;
                    case "swipe": Do(() => Swipe(Find(parts[1]), int.Parse(parts[2]))); break;
                    case "refresh": Do(() => Refresh(Find(parts[1]))); break;
                    case "drag":
                        Do(() =>
                        {
                            var rv = (AndroidX.RecyclerView.Widget.RecyclerView)Find(parts[1]);
                            if (!AndroidX.RecyclerView.Widget.ItemTouchHelper.attached.TryGetValue(rv, out var helper) || !helper.Drag(int.Parse(parts[2]), int.Parse(parts[3])))
                                throw new InvalidOperationException(parts[1] + " can't be dragged");
                        });
                        break;
                    case "menu": Do(() => ChooseMenu(rest)); break;
                    case "press": Do(() => PressDialog(rest)); break;
                    case "item":
                        Do(() =>
                        {
                            var d = TopDialog ?? throw new InvalidOperationException("no dialog is open");
                            var spinner = All(d.View).OfType<AbsSpinner>().FirstOrDefault() ?? throw new InvalidOperationException("the dialog has no list");
                            spinner.Pick(int.Parse(parts[1]));
                        });
                        break;
                    case "dtype": Do(() => DialogType(parts, rest)); break;
                    case "back": Do(Back); break;
                    case "start": StartByName(parts); break;
                    case "set": Settings[parts[1]] = rest.Substring(parts[1].Length).Trim(); Log(parts[1] + " = " + Settings[parts[1]]); Do(() => { }); break;
                    case "wait": Do(() => { }, TimeSpan.FromSeconds(parts.Length > 1 ? double.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture) : 1)); break;
                    default:
                        if (ExtraCommands.TryGetValue(cmd, out var extra)) { Do(() => extra(this, parts, rest)); break; }
                        Log("알 수 없는 명령: " + cmd + "\n" + Help);
                        break;
                }
            }
            catch (Exception ex) { Log("명령 오류: " + ex.Message); }
            return TakeOutput() + Screen();
        }

        void StartByName(string[] parts)
        {
            if (parts.Length < 2) { Log("시작할 수 있는 화면: " + string.Join(", ", ActivityTypes.Select(t => t.Name).OrderBy(n => n))); return; }
            var type = ActivityTypes.FirstOrDefault(t => t.Name == parts[1] || t.FullName == parts[1]);
            if (type == null) { Log("그런 화면이 없습니다: " + parts[1] + "\n시작할 수 있는 화면: " + string.Join(", ", ActivityTypes.Select(t => t.Name).OrderBy(n => n))); return; }
            var intent = new Intent();
            foreach (var kv in parts.Skip(2)) { int i = kv.IndexOf('='); if (i > 0) intent.PutExtra(kv.Substring(0, i), kv.Substring(i + 1)); }
            Start(type, intent);
        }

        /// <summary>The views the console can reach: the open dialog's first, then the top activity's.</summary>
        IEnumerable<View> Roots()
        {
            foreach (var d in Dialogs.AsEnumerable().Reverse()) if (d.View != null) yield return d.View;
            foreach (var r in ExtraRoots()) yield return r;
            if (Top?.ContentView != null) yield return Top.ContentView;
        }
        /// <summary>Other roots (an overlay's views); later parts add theirs.</summary>
        protected virtual IEnumerable<View> ExtraRoots() { foreach (var r in Overlays) yield return r; }
        /// <summary>The popups over the top activity's window.</summary>
        public IEnumerable<View> Overlays => Top?.Window.Popups ?? new List<View>();

        public View Find(string idName, View within = null)
        {
            int id = Inflater.Id("Id", idName);
            if (id == 0) throw new InvalidOperationException("no id named " + idName);
            foreach (var root in within != null ? new[] { within } : Roots())
            {
                var v = FindVisible(root, id);
                if (v != null) return v;
            }
            throw new InvalidOperationException(idName + " is not on the screen");
        }
        static View FindVisible(View v, int id)
        {
            // A gone view and all its children are skipped, so an id held only by gone views
            // counts as not on the screen, whereas Android's findViewById also returns gone views.
            if (v.Visibility == ViewStates.Gone) return null;
            if (v.Id == id) return v;
            foreach (var c in v.Children) { var f = FindVisible(c, id); if (f != null) return f; }
            return null;
        }

        void OnView(string[] parts, int at, Action<View> act, Action<IRows, int> rowAct)
        {
            var v = Find(parts[at]);
            if (parts.Length > at + 1)
            {
                int row = int.Parse(parts[at + 1]);
                var rows = v as IRows ?? throw new InvalidOperationException(parts[at] + " has no rows");
                if (row < 0 || row >= rows.RowCount) throw new InvalidOperationException("no row " + row + " in " + parts[at]);
                if (parts.Length > at + 2) { act(Find(parts[at + 2], rows.RowView(row))); return; }
                if (rowAct != null) rowAct(rows, row); else act(rows.RowView(row));
                return;
            }
            act(v);
        }

        void ChooseMenu(string what)
        {
            var m = Menus.LastOrDefault() ?? throw new InvalidOperationException("no menu is open");
            var items = m.VisibleItems.ToList();
            var item = int.TryParse(what, out int n) ? items[n] : items.FirstOrDefault(i => i.Title == what) ?? items.First(i => i.Title != null && i.Title.Contains(what));
            m.Choose(item);
        }

        void PressDialog(string what)
        {
            var d = TopDialog ?? throw new InvalidOperationException("no dialog is open");
            int index = int.TryParse(what, out int n) ? n : d.Buttons.FindIndex(b => b.text == what);
            if (index < 0) index = d.Buttons.FindIndex(b => b.text != null && b.text.Contains(what));
            if (index < 0 || index >= d.Buttons.Count)
            {
                // a custom view's button
                var btn = All(d.View).OfType<Button>().FirstOrDefault(b => b.Text == what || (int.TryParse(what, out _) == false && b.Text.Contains(what)));
                if (btn == null) throw new InvalidOperationException("the dialog has no button " + what);
                btn.PerformClick();
                return;
            }
            d.Press(index);
        }

        void DialogType(string[] parts, string rest)
        {
            var d = TopDialog ?? throw new InvalidOperationException("no dialog is open");
            int n = 0; string text = rest;
            if (parts.Length > 2 && int.TryParse(parts[1], out int k)) { n = k; text = rest.Substring(parts[1].Length).Trim(); }
            var fields = All(d.View).OfType<EditText>().ToList();
            if (n >= fields.Count) throw new InvalidOperationException("the dialog has no text field " + n);
            fields[n].Text = Keyed(fields[n].InputType, text);
        }

        /// <summary>What the keyboard lets a person type: a number field's keys are the digits, '-' when signed and '.' when decimal.</summary>
        static string Keyed(Android.Text.InputTypes type, string text)
        {
            if (((int)type & 0x0F) != (int)Android.Text.InputTypes.ClassNumber) return text;
            // Every '-' and '.' is kept wherever it stands, whereas Android's digits key listener
            // also drops a sign that is not at the start and any second decimal point.
            return new string(text.Where(c => char.IsAsciiDigit(c) || (c == '-' && type.HasFlag(Android.Text.InputTypes.NumberFlagSigned))
                || (c == '.' && type.HasFlag(Android.Text.InputTypes.NumberFlagDecimal))).ToArray());
        }

        static IEnumerable<View> All(View v)
        {
            if (v == null || v.Visibility == ViewStates.Gone) yield break;
            yield return v;
            foreach (var c in v.Children) foreach (var x in All(c)) yield return x;
        }

        /// <summary>Pager and pull-to-refresh handlers; the parts that add those views register them.</summary>
        public static readonly List<Func<View, int, bool>> Swipers = new List<Func<View, int, bool>>();
        public static readonly List<Func<View, bool>> Refreshers = new List<Func<View, bool>>();
        void Swipe(View v, int page) { if (!Swipers.Any(s => s(v, page))) throw new InvalidOperationException("that view is not a pager"); }
        void Refresh(View v) { if (!Refreshers.Any(s => s(v))) throw new InvalidOperationException("that view can't be pulled to refresh"); }

        // ---- the screen print ----
        public string Screen()
        {
            var sb = new StringBuilder();
            var top = Top;
            if (top == null) { sb.AppendLine(Exited ? "(앱이 실행 중이 아닙니다)" : "(열린 화면이 없습니다)"); }
            else
            {
                string label = top.Title ?? top.GetType().GetCustomAttributes(typeof(ActivityAttribute), false).Cast<ActivityAttribute>().FirstOrDefault()?.Label;
                sb.AppendLine("== " + top.GetType().Name + (string.IsNullOrEmpty(label) ? "" : " \"" + label + "\"") + " ==");
                if (top.ContentView != null) Print(sb, top.ContentView, "");
            }
            foreach (var o in Overlays) { sb.AppendLine("-- overlay --"); Print(sb, o, "  "); }
            foreach (var d in Dialogs)
            {
                sb.AppendLine("-- dialog" + (string.IsNullOrEmpty(d.TitleText) ? "" : ": " + d.TitleText) + " --");
                if (!string.IsNullOrEmpty(d.MessageText)) sb.AppendLine("  " + d.MessageText.Replace("\n", "\n  "));
                if (d.View != null) Print(sb, d.View, "  ");
                if (d.Buttons.Count > 0) sb.AppendLine("  buttons: " + string.Join("  ", d.Buttons.Select((b, i) => "[" + i + "] " + b.text)));
            }
            foreach (var m in Menus)
                sb.AppendLine("-- menu: " + string.Join("  ", m.VisibleItems.Select((x, i) => i + ": " + x.Title)));
            return sb.ToString();
        }

        public static void Print(StringBuilder sb, View v, string indent)
        {
            if (v.Visibility != ViewStates.Visible) return;
            string id = v.Id > 0 ? Inflater.IdName(v.Id) : null;
            string state = v.Describe();
            if (id != null || !string.IsNullOrEmpty(state))
                sb.AppendLine(indent + (id ?? "-") + " [" + v.GetType().Name + "]" + (state != null ? " " + state.Replace("\n", "\n" + indent) : "") + (v.Enabled ? "" : " (disabled)"));
            if (v is IRows) return;
            foreach (var c in v.Children) Print(sb, c, indent);
        }

        /// <summary>The texts of a row, for a list's print.</summary>
        public static string RowTexts(View row)
        {
            var sb = new StringBuilder();
            Print(sb, row, "");
            return string.Join(" | ", sb.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()));
        }
    }
}
