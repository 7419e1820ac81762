// Stand-in for AndroidX.Core.Content.ContextCompat: the members the code calls.
using Android.Content.PM;

namespace AndroidX.Core.Content
{
    public partial class ContextCompat : Java.Lang.Object
    {
        public static Permission CheckSelfPermission(Android.Content.Context context, string permission) => context.CheckSelfPermission(permission);
    }
}
