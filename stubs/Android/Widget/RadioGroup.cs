// Stand-in for Android.Widget.RadioGroup's checked-change event: checking a RadioButton in a group
// unchecks the others and raises the group's CheckedChange, as Android does.
using System;
using System.Linq;
using Android.Content;

namespace Android.Widget
{
    public partial class RadioGroup
    {
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        internal void OnChildChecked(RadioButton checkedButton)
        {
            foreach (var r in Children.OfType<RadioButton>().Where(r => r != checkedButton)) r.Checked = false;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(checkedButton.Id));
        }

        public partial class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
            public int CheckedId { get; }
        }
    }

    public partial class RadioButton
    {
        public override bool Checked
        {
            get => base.Checked;
            set { bool was = base.Checked; base.Checked = value; if (value && !was) (Parent as RadioGroup)?.OnChildChecked(this); }
        }
        // A click checks a radio button; it never unchecks it.
        protected override void OnPerformClick() => Checked = true;
    }
}
