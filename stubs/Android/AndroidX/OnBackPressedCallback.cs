// Stand-in for AndroidX.Activity.OnBackPressedCallback.
namespace AndroidX.Activity
{
    public abstract partial class OnBackPressedCallback : Java.Lang.Object
    {
        protected OnBackPressedCallback(bool enabled) { Enabled = enabled; }
        public bool Enabled { get; set; }
        public abstract void HandleOnBackPressed();
    }
}
