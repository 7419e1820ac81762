// Part of the Android stand-in: a configuration change (`rotate`, the phone turned). As Android does, the top
// activity is destroyed and created again from the same intent with a saved-state bundle; before that, its
// fragment manager instantiates the fragments the activity had through their public no-argument constructors
// (Fragment.instantiate), and a fragment without one crashes the app. The new activity shows the pages its own
// adapter makes (the instantiated fragments are not reused).
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Host
{
    public partial class Phone
    {
#pragma warning disable CA2255 // the console's commands are added when the stand-in is loaded
        [ModuleInitializer]
        internal static void AddRotateCommand() => ExtraCommands["rotate"] = (phone, parts, rest) => phone.Rotate();
#pragma warning restore CA2255

        public void Rotate()
        {
            var old = Top;
            if (old == null) return;
            Log("(화면 회전)");
            var missing = old.fragments.Select(f => f.GetType()).FirstOrDefault(t => t.GetConstructor(Type.EmptyTypes) == null);
            if (missing != null)
            {
                Log("앱 중지: Unable to instantiate fragment " + missing.FullName + ": could not find Fragment constructor");
                KillApp();
                return;
            }
            foreach (var d in Dialogs.Where(d => d.Context == old).ToList()) Dialogs.Remove(d);
            foreach (var m in Menus.Where(m => m.Context == old).ToList()) Menus.Remove(m);
            old.DoPause();
            old.DoStop();
            old.DoDestroy();
            old.IsDestroyed = true;
            var a = (Android.App.Activity)Activator.CreateInstance(old.GetType());
            a.Intent = old.Intent;
            a.requestCode = old.requestCode;
            a.caller = old.caller;
            Stack[Stack.IndexOf(old)] = a;
            a.DoCreate(new Android.OS.Bundle());
            if (!a.IsFinishing) { a.DoStart(); if (!a.IsFinishing) a.DoResume(); }
        }
    }
}
