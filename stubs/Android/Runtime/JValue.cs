// Stand-in for Android.Runtime.JValue: one JNI argument (jvalue), read by the signature.
using System;
using System.Runtime.InteropServices;

namespace Android.Runtime
{
    [StructLayout(LayoutKind.Explicit)]
    public partial struct JValue
    {
        [FieldOffset(0)] internal bool z;
        [FieldOffset(0)] internal int i;
        [FieldOffset(0)] internal long j;
        [FieldOffset(0)] internal IntPtr l;

        public JValue(int value) { this = default; i = value; }
        public JValue(IntPtr value) { this = default; l = value; }
    }
}
