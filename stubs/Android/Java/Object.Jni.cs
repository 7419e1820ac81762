// Stand-in for the JNI side of Java.Lang.Object of Mono.Android: a managed object is its own Java object,
// with a handle made when it is first passed to Java; a binding's wrapper is joined to the Java object
// whose handle it is given.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public partial class Object : IJavaObject, IJavaPeerable
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));
        IntPtr handle;
        bool wrapper;

        public Object(IntPtr javaReference, JniHandleOwnership transfer)
        {
            wrapper = true;
            SetHandle(javaReference, transfer);
        }

        /// <summary>Joins this peer to the Java object the handle refers to.</summary>
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            wrapper = true;
            if (value == IntPtr.Zero) { handle = IntPtr.Zero; return; }
            var javaObject = JNIEnv.Target(value);
            handle = transfer == JniHandleOwnership.TransferGlobalRef ? value : JNIEnv.NewGlobalRef(value);
            if (transfer == JniHandleOwnership.TransferLocalRef) JNIEnv.DeleteLocalRef(value);
            if (!ReferenceEquals(javaObject, this)) JniRuntime.AddPeer(javaObject, this);
        }

        IntPtr PeerHandle => handle != IntPtr.Zero || wrapper ? handle : (handle = JNIEnv.NewRef(this));
        public JniObjectReference PeerReference => new JniObjectReference(Handle);

        public virtual JniPeerMembers JniPeerMembers => _members;
        protected virtual IntPtr ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;
        protected virtual Type ThresholdType => typeof(Object);
        protected virtual void Dispose(bool disposing) { }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class => (T)JniRuntime.GetObject(handle, transfer, typeof(T));
        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class => GetObject<T>(handle, transfer);
    }
}
