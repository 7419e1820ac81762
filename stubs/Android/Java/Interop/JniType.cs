// Stand-in for Java.Interop.JniType: a Java class, known by its JNI name.
using System;
using Android.Runtime;

namespace Java.Interop
{
    public sealed partial class JniType
    {
        IntPtr handle;
        public JniType(string classname) { Name = classname; }
        public string Name { get; }
        public JniObjectReference PeerReference => new JniObjectReference(handle != IntPtr.Zero ? handle : (handle = JNIEnv.NewRef(this)));
        public override string ToString() => Name;
    }
}
