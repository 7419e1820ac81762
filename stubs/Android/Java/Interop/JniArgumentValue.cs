// Stand-in for Java.Interop.JniArgumentValue: one JNI argument (jvalue), read by the signature.
using System;
using System.Runtime.InteropServices;

namespace Java.Interop
{
    [StructLayout(LayoutKind.Explicit)]
    public partial struct JniArgumentValue
    {
        [FieldOffset(0)] internal bool z;
        [FieldOffset(0)] internal int i;
        [FieldOffset(0)] internal long j;
        [FieldOffset(0)] internal IntPtr l;

        public JniArgumentValue(int value) { this = default; i = value; }
        public JniArgumentValue(IntPtr value) { this = default; l = value; }
    }
}
