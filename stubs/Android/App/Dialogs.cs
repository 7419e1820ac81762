// Stand-in for Android.App.Dialog/AlertDialog/ProgressDialog and AndroidX's AlertDialog: an open dialog
// is shown on the console, which presses its buttons, picks in its spinner and types into its fields.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Content
{
    public partial class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }
}

namespace Android.App
{
    public partial class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context) { Context = context; }
        public Context Context { get; }
        public string TitleText { get; set; }
        public string MessageText { get; set; }
        public View View { get; set; }
        public bool Cancelable { get; set; } = true;
        public bool IsShowing { get; private set; }
        /// <summary>Buttons in the order the console numbers them: positive, negative, neutral.</summary>
        public readonly List<(string text, int which, Action<int> action)> Buttons = new List<(string, int, Action<int>)>();

        public virtual void SetMessage(string message) => MessageText = message;
        public void SetCancelable(bool flag) => Cancelable = flag;
        /// <summary>
        /// The flag is ignored. On Android it controls whether a tap outside the dialog cancels it.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool flag) { }
        public virtual void Show() { if (IsShowing) return; IsShowing = true; Host.Phone.Current?.ShowDialog(this); }
        public virtual void Dismiss() { if (!IsShowing) return; IsShowing = false; Host.Phone.Current?.CloseDialog(this); }
        /// <summary>Raised when the dialog is cancelled (back key, a tap outside, Cancel), after it is dismissed.</summary>
        public event EventHandler CancelEvent;
        public virtual void Cancel() { Dismiss(); CancelEvent?.Invoke(this, EventArgs.Empty); }
        public void Press(int index)
        {
            var b = Buttons[index];
            Dismiss();
            b.action?.Invoke(b.which);
        }
    }

    public partial class AlertDialog : Dialog
    {
        public AlertDialog(Context context) : base(context) { }
        public void SetView(View view) => View = view;
        public void SetButton(int which, string text, EventHandler<DialogClickEventArgs> handler) => AddButton(text, which, handler);
        internal void AddButton(string text, int which, EventHandler<DialogClickEventArgs> handler)
        {
            Buttons.RemoveAll(b => b.which == which);
            Buttons.Add((text, which, w => handler?.Invoke(this, new DialogClickEventArgs(w))));
            Buttons.Sort((a, b) => b.which.CompareTo(a.which));
        }

        public partial class Builder : Java.Lang.Object
        {
            protected readonly AlertDialog dialog;
            public Builder(Context context) { dialog = new AlertDialog(context); }
            /// <summary>
            /// The theme argument is dropped, unlike Android, which styles the dialog with it.
            /// </summary>
            public Builder(Context context, int theme) : this(context) { }
            public Builder SetTitle(string title) { dialog.TitleText = title; return this; }
            public Builder SetMessage(string message) { dialog.MessageText = message; return this; }
            public Builder SetView(View view) { dialog.View = view; return this; }
            public Builder SetCancelable(bool flag) { dialog.Cancelable = flag; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.AddButton(text, -1, handler); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.AddButton(text, -2, handler); return this; }
            /// <summary>
            /// Every call returns the same AlertDialog that the builder has been filling. On
            /// Android, each call to Create makes a new dialog from the builder's settings.
            /// </summary>
            public AlertDialog Create() => dialog;
            public AlertDialog Show() { dialog.Show(); return dialog; }
        }
    }

    public partial class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }
        public bool Indeterminate { get; set; }
    }
}

namespace AndroidX.AppCompat.App
{
    public partial class AlertDialog : Android.App.AlertDialog
    {
        public AlertDialog(Android.Content.Context context) : base(context) { }
        public new partial class Builder : Android.App.AlertDialog.Builder
        {
            public Builder(Android.Content.Context context) : base(context) { }
            public new Builder SetTitle(string title) { base.SetTitle(title); return this; }
            public new Builder SetMessage(string message) { base.SetMessage(message); return this; }
            public new Builder SetView(View view) { base.SetView(view); return this; }
            public new Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { base.SetPositiveButton(text, handler); return this; }
            public new Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { base.SetNegativeButton(text, handler); return this; }
            public new AlertDialog Create() => Wrap();
            public new AlertDialog Show() { var d = Wrap(); d.Show(); return d; }
            AlertDialog Wrap()
            {
                var d = new AlertDialog(dialog.Context) { TitleText = dialog.TitleText, MessageText = dialog.MessageText, View = dialog.View, Cancelable = dialog.Cancelable };
                d.Buttons.AddRange(dialog.Buttons);
                return d;
            }
        }
    }
}
