/*
 * AndroidX back-press callback with an empty handler: while it is enabled and registered, back
 * presses are consumed and nothing happens.
 */
using AndroidX.Activity;
using Android.Content;
using Android.App;
using Android.Widget;
using Android.Graphics;
using Android.Views;
using Android.Content.Res;
using Newtonsoft.Json;

namespace PelteLin.Process
{
    public class CustomOnBackPressed : OnBackPressedCallback
    {
        public Context mContext;

        /// <summary>
        /// The flag goes to the base class and sets whether this callback starts out intercepting
        /// presses.
        /// </summary>
        public CustomOnBackPressed(bool enabled) : base(enabled)
        {
        }
        public override void HandleOnBackPressed()
        {
        }
    }
}
