// Part of the Android stand-in: runtime permissions as Android 11+ keeps them. A request shows the system
// prompt on the console, answered with `allow` or `deny` (or `press 허용` / `press 거부`); the result goes to
// the requester's OnRequestPermissionsResult through the UI queue. A permission denied twice is denied for
// good ("don't ask again"): later requests are refused without a prompt and no rationale is due.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.Content.PM;

namespace Host
{
    public partial class Phone
    {
        /// <summary>The permissions the user granted, and how often each was denied.</summary>
        public readonly HashSet<string> GrantedPermissions = new HashSet<string>();
        public readonly Dictionary<string, int> PermissionDenials = new Dictionary<string, int>();
        Android.App.AlertDialog permissionPrompt;

#pragma warning disable CA2255 // the console's commands are added when the stand-in is loaded
        [ModuleInitializer]
        internal static void AddPermissionCommands()
        {
            ExtraCommands["allow"] = (phone, parts, rest) => phone.AnswerPermissionPrompt(true);
            ExtraCommands["deny"] = (phone, parts, rest) => phone.AnswerPermissionPrompt(false);
        }
#pragma warning restore CA2255

        public Permission CheckPermission(string permission) => GrantedPermissions.Contains(permission) ? Permission.Granted : Permission.Denied;

        /// <summary>True after a denial that may still be asked again.</summary>
        public bool ShouldShowRationale(string permission)
            => !GrantedPermissions.Contains(permission) && PermissionDenials.TryGetValue(permission, out int n) && n == 1;

        public bool PermanentlyDenied(string permission)
            => !GrantedPermissions.Contains(permission) && PermissionDenials.TryGetValue(permission, out int n) && n >= 2;

        /// <summary>Asks the user for the permissions not yet granted; the result goes to 'deliver'.</summary>
        public void RequestPermissions(Android.Content.Context requester, string[] permissions, int requestCode, Action<int, string[], Permission[]> deliver)
        {
            if (permissionPrompt != null)
            {
                Log("(권한 요청은 한 번에 하나만 할 수 있습니다)");
                Android.OS.Looper.MainLooper.Post(() => deliver(requestCode, new string[0], new Permission[0]));
                return;
            }
            var ask = permissions.Where(p => !GrantedPermissions.Contains(p) && !PermanentlyDenied(p)).Distinct().ToArray();
            if (ask.Length == 0)
            {
                Deliver(permissions, requestCode, deliver);
                return;
            }
            var prompt = new Android.App.AlertDialog(requester) { Cancelable = false };
            prompt.TitleText = "권한 요청";
            string label = requester?.GetType().GetCustomAttributes(typeof(Android.App.ActivityAttribute), true).Cast<Android.App.ActivityAttribute>().FirstOrDefault()?.Label ?? PackageName;
            prompt.MessageText = label + "에서 다음 권한을 허용하시겠습니까?\n" + string.Join("\n", ask);
            prompt.SetButton(-1, "허용", (s, e) => Answer(true));
            prompt.SetButton(-2, "거부", (s, e) => Answer(false));
            void Answer(bool allow)
            {
                permissionPrompt = null;
                foreach (var p in ask)
                {
                    if (allow) GrantedPermissions.Add(p);
                    else PermissionDenials[p] = PermissionDenials.GetValueOrDefault(p) + 1;
                }
                Log("권한 " + (allow ? "허용" : "거부") + ": " + string.Join(", ", ask));
                Deliver(permissions, requestCode, deliver);
            }
            permissionPrompt = prompt;
            prompt.Show();
        }

        void Deliver(string[] permissions, int requestCode, Action<int, string[], Permission[]> deliver)
        {
            var results = permissions.Select(CheckPermission).ToArray();
            Android.OS.Looper.MainLooper.Post(() => deliver(requestCode, permissions, results));
        }

        void AnswerPermissionPrompt(bool allow)
        {
            if (permissionPrompt == null || !Dialogs.Contains(permissionPrompt)) { permissionPrompt = null; throw new InvalidOperationException("열린 권한 요청이 없습니다"); }
            permissionPrompt.Press(permissionPrompt.Buttons.FindIndex(b => b.which == (allow ? -1 : -2)));
        }
    }
}
