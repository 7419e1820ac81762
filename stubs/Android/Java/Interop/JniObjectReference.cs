// Stand-in for Java.Interop.JniObjectReference: a JNI reference; its handle is a key of JNIEnv's table.
using System;

namespace Java.Interop
{
    public partial struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) { Handle = handle; }
        public IntPtr Handle { get; }
    }
}
