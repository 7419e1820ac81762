// Stand-in for Android.Runtime.IJavaObject: a managed object with a Java handle.
using System;

namespace Android.Runtime
{
    public partial interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }
}
