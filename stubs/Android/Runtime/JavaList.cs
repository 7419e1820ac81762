// Stand-in for Android.Runtime.JavaList<T> of Mono.Android: a managed list passed as a java.util.List.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Android.Runtime
{
    public partial class JavaList<T> : Java.Lang.Object
    {
        /// <summary>A new java.util.ArrayList holding the items.</summary>
        public static IntPtr ToLocalJniHandle(IList<T> items)
        {
            if (items == null) return IntPtr.Zero;
            return JNIEnv.NewRef(new List<object>(items.Select(x => x is Java.Lang.Object o ? JNIEnv.Target(o.Handle) : (object)x)));
        }

        /// <summary>The items of a java.util.List.</summary>
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle == IntPtr.Zero) return null;
            var list = ((IList)JNIEnv.Target(handle)).Cast<object>().Select(x => (T)x).ToList();
            if (transfer != JniHandleOwnership.DoNotTransfer) JNIEnv.DeleteLocalRef(handle);
            return list;
        }
    }
}
