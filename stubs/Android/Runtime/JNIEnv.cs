// Stand-in for Android.Runtime.JNIEnv of Mono.Android. There is no Java VM: a JNI handle is a key to a
// managed object that plays the Java object (a managed peer is its own Java object; strings, arrays and
// lists are copies, as JNI makes them), and a call goes to the Java side through Java.Interop.JniRuntime.
using System;
using System.Collections;
using System.Collections.Generic;
using Java.Interop;

namespace Android.Runtime
{
    public static partial class JNIEnv
    {
        static readonly object gate = new object();
        static readonly Dictionary<IntPtr, object> refs = new Dictionary<IntPtr, object>();
        static long last;

        /// <summary>A new reference to a Java object (zero for null).</summary>
        public static IntPtr NewRef(object javaObject)
        {
            if (javaObject == null) return IntPtr.Zero;
            lock (gate) { var h = new IntPtr(++last); refs[h] = javaObject; return h; }
        }

        /// <summary>The Java object a handle refers to (null for zero).</summary>
        public static object Target(IntPtr handle)
        {
            if (handle == IntPtr.Zero) return null;
            lock (gate) return refs.TryGetValue(handle, out var o) ? o : throw new InvalidOperationException("JNI ERROR: invalid reference 0x" + handle.ToString("x"));
        }

        public static IntPtr NewGlobalRef(IntPtr handle) => NewRef(Target(handle));
        public static void DeleteLocalRef(IntPtr handle) { lock (gate) refs.Remove(handle); }
        public static void DeleteGlobalRef(IntPtr handle) { lock (gate) refs.Remove(handle); }
        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : NewRef(Target(value.Handle));

        public static IntPtr NewString(string text) => NewRef(text);
        public static string GetString(IntPtr handle, JniHandleOwnership transfer)
        {
            var s = (string)Target(handle);
            if (transfer != JniHandleOwnership.DoNotTransfer) DeleteLocalRef(handle);
            return s;
        }

        // ---- arrays: Java holds its own copy; enums are ints, managed peers their Java objects ----
        public static IntPtr NewArray<T>(T[] array)
        {
            if (array == null) return IntPtr.Zero;
            if (typeof(T).IsEnum) return NewRef(Array.ConvertAll(array, x => Convert.ToInt32(x)));
            if (typeof(Java.Lang.Object).IsAssignableFrom(typeof(T))) return NewRef(Array.ConvertAll(array, x => Target(((Java.Lang.Object)(object)x)?.Handle ?? IntPtr.Zero)));
            return NewRef(array.Clone());
        }

        /// <summary>Copies the Java array into the managed one.</summary>
        public static void CopyArray<T>(IntPtr src, T[] dest)
        {
            var java = (IList)Target(src);
            for (int i = 0; i < dest.Length && i < java.Count; i++) dest[i] = (T)FromJava(java[i], typeof(T));
        }

        /// <summary>Copies the managed array into the Java one.</summary>
        public static void CopyArray<T>(T[] src, IntPtr dest)
        {
            var java = (IList)Target(dest);
            for (int i = 0; i < src.Length && i < java.Count; i++) java[i] = ToJava(src[i]);
        }

        public static Array GetArray(IntPtr handle, JniHandleOwnership transfer, Type elementType)
        {
            if (handle == IntPtr.Zero) return null;
            var java = (IList)Target(handle);
            var a = Array.CreateInstance(elementType, java.Count);
            for (int i = 0; i < java.Count; i++) a.SetValue(FromJava(java[i], elementType), i);
            if (transfer != JniHandleOwnership.DoNotTransfer) DeleteLocalRef(handle);
            return a;
        }

        static object ToJava(object value)
        {
            if (value is Enum) return Convert.ToInt32(value);
            if (value is Java.Lang.Object o) return Target(o.Handle);
            return value;
        }
        static object FromJava(object value, Type type)
        {
            if (type.IsEnum) return Enum.ToObject(type, value);
            if (value != null && !type.IsInstanceOfType(value)) return JniRuntime.GetObject(NewRef(value), JniHandleOwnership.TransferLocalRef, type);
            return value;
        }

        // ---- classes and methods ----
        public static IntPtr GetObjectClass(IntPtr handle) => NewRef(JniRuntime.ClassOf(Target(handle)));
        public static bool IsInstanceOf(IntPtr handle, IntPtr klass) => JniRuntime.IsInstanceOf(Target(handle), ((JniType)Target(klass)).Name);
        public static string GetClassNameFromInstance(IntPtr handle) => JniRuntime.ClassOf(Target(handle)).Name.Replace('/', '.');

        sealed class MethodId { public string Name, Signature; }
        public static IntPtr GetMethodID(IntPtr klass, string name, string signature) => NewRef(new MethodId { Name = name, Signature = signature });

        public static unsafe void CallVoidMethod(IntPtr handle, IntPtr methodId, JValue* args)
        {
            var m = (MethodId)Target(methodId);
            JniRuntime.Invoke(Target(handle), m.Name, m.Signature, JniRuntime.Arguments(m.Signature, args));
        }
    }
}
