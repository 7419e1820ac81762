/*
 * Exposes a Java permission helper class and its two callback interfaces to managed code by
 * marshalling each call across JNI. The static methods turn managed arguments such as strings,
 * arrays, lists and Java peers into JNI local references. They then invoke the Java static method
 * identified by name and signature through the shared _members table, and release or copy back
 * those references in finally blocks. The nested invoker classes wrap Java objects that implement
 * the callback interfaces. Their instance methods call into Java through method IDs looked up on
 * the object's own class, while their static n_ methods receive calls from Java and forward them
 * to a managed implementation.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Pub.DevRel.EasyPermissionsLib
{
    // Metadata.xml XPath class reference: path="/api/package[@name='pub.devrel.easypermissions']/class[@name='EasyPermissions']"
    [global::Android.Runtime.Register("pub/devrel/easypermissions/EasyPermissions", DoNotGenerateAcw = true)]
    public class EasyPermissions : global::Java.Lang.Object
    {

        /// <summary>
        /// Single peer-member table for the bound Java class. Every static call below resolves its
        /// JNI method through it, and the overridden properties that follow report it to the
        /// Java.Lang.Object base.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers("pub/devrel/easypermissions/EasyPermissions", typeof(EasyPermissions));

        /// <summary>
        /// JNI class handle of the bound Java class, read from the shared member table each time
        /// rather than stored in a field of its own.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Returns the same shared table, so instance-level machinery in the base class binds to
        /// the same Java class as the static calls.
        /// </summary>
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// Java class handle handed to the base. Together with ThresholdType it lets the runtime
        /// tell this bound type apart from a managed subclass when dispatching.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Managed type registered in the member table, used with ThresholdClass for the same
        /// subclass check.
        /// </summary>
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java object. The transfer value decides whether this peer takes over
        /// the given reference and later releases it.
        /// </summary>
        protected EasyPermissions(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='pub.devrel.easypermissions']/class[@name='EasyPermissions']/constructor[@name='EasyPermissions' and count(parameter)=0]"
        [Register(".ctor", "()V", "")]
        public unsafe EasyPermissions() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // If a Java peer is already attached before this body runs, no second Java object is
            // created. Otherwise the base call above left Handle at IntPtr.Zero and construction
            // continues.
            if (Handle != IntPtr.Zero)
                return;

            // Passes GetType() so that a managed subclass gets a Java object of its own registered
            // Java type rather than one of the base class.
            var __r = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            // The returned local reference is handed to the peer with TransferLocalRef, so the
            // peer owns it from here and it must not be deleted by this code.
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            // Completes construction by running the Java no-argument constructor, matching the ()V
            // signature in the Register attribute.
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='pub.devrel.easypermissions']/class[@name='EasyPermissions']/method[@name='hasPermissions' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String[]']]"
        [Register("hasPermissions", "(Landroid/content/Context;[Ljava/lang/String;)Z", "")]
        public static unsafe bool HasPermissions(global::Android.Content.Context context, params string[] perms)
        {
            // Builds a Java String[] from the params array. For HasPermissions(ctx, a, b), perms
            // has two elements and the Java array holds the same two strings.
            IntPtr native_perms = JNIEnv.NewArray(perms);
            try
            {
                // Argument slots follow the Java signature order: context first, then the string
                // array.
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                // A null context is passed as IntPtr.Zero, which Java receives as null. No null
                // check happens on the managed side.
                __args[0] = new JniArgumentValue(context == null ? IntPtr.Zero : context.Handle);
                __args[1] = new JniArgumentValue(native_perms);
                // The key joins the Java method name with its JNI signature. It must stay in step
                // with the Register attribute, or the method lookup fails at run time.
                return _members.StaticMethods.InvokeBooleanMethod("hasPermissions.(Landroid/content/Context;[Ljava/lang/String;)Z", __args);
            }
            finally
            {
                // Copy-back and release happen only for a non-null array. The copy makes any
                // change the Java side made to its array visible in the caller's perms.
                if (perms != null)
                {
                    JNIEnv.CopyArray(native_perms, perms);
                    JNIEnv.DeleteLocalRef(native_perms);
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='pub.devrel.easypermissions']/class[@name='EasyPermissions']/method[@name='onRequestPermissionsResult' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String[]'] and parameter[3][@type='int[]'] and parameter[4][@type='java.lang.Object...']]"
        [Register("onRequestPermissionsResult", "(I[Ljava/lang/String;[I[Ljava/lang/Object;)V", "")]
        public static unsafe void OnRequestPermissionsResult(int requestCode, string[] permissions, int[] grantResults, params global::Java.Lang.Object[] receivers)
        {
            // All three managed arrays become Java arrays before the call: permissions becomes
            // String[], grantResults becomes int[], and receivers becomes Object[] holding the
            // peers' Java handles.
            IntPtr native_permissions = JNIEnv.NewArray(permissions);
            IntPtr native_grantResults = JNIEnv.NewArray(grantResults);
            IntPtr native_receivers = JNIEnv.NewArray(receivers);
            try
            {
                // Four slots in the order of the signature
                // (I[Ljava/lang/String;[I[Ljava/lang/Object;)V: request code, permissions, grant
                // results, receivers.
                JniArgumentValue* __args = stackalloc JniArgumentValue[4];
                __args[0] = new JniArgumentValue(requestCode);
                __args[1] = new JniArgumentValue(native_permissions);
                __args[2] = new JniArgumentValue(native_grantResults);
                __args[3] = new JniArgumentValue(native_receivers);
                // Returns nothing. Any effect happens on the Java side, and array changes come
                // back only through the copy-back below.
                _members.StaticMethods.InvokeVoidMethod("onRequestPermissionsResult.(I[Ljava/lang/String;[I[Ljava/lang/Object;)V", __args);
            }
            finally
            {
                // Each array is handled independently, so a null permissions array does not stop
                // grantResults or receivers from being copied back and released.
                if (permissions != null)
                {
                    JNIEnv.CopyArray(native_permissions, permissions);
                    JNIEnv.DeleteLocalRef(native_permissions);
                }
                if (grantResults != null)
                {
                    JNIEnv.CopyArray(native_grantResults, grantResults);
                    JNIEnv.DeleteLocalRef(native_grantResults);
                }
                if (receivers != null)
                {
                    JNIEnv.CopyArray(native_receivers, receivers);
                    JNIEnv.DeleteLocalRef(native_receivers);
                    global::System.GC.KeepAlive(permissions);
                    global::System.GC.KeepAlive(grantResults);
                    global::System.GC.KeepAlive(receivers);
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='pub.devrel.easypermissions']/class[@name='EasyPermissions']/method[@name='permissionPermanentlyDenied' and count(parameter)=2 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='java.lang.String']]"
        [Register("permissionPermanentlyDenied", "(Landroid/app/Activity;Ljava/lang/String;)Z", "")]
        public static unsafe bool PermissionPermanentlyDenied(global::Android.App.Activity host, string deniedPermission)
        {
            // Converts the permission name into a Java string local reference, which the finally
            // block deletes whether the call returns or throws.
            IntPtr native_deniedPermission = JNIEnv.NewString(deniedPermission);
            try
            {
                // Host goes first and the permission string second, as in the
                // (Landroid/app/Activity;Ljava/lang/String;)Z signature.
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(host == null ? IntPtr.Zero : host.Handle);
                __args[1] = new JniArgumentValue(native_deniedPermission);
                // Returns the Java boolean directly. This overload and the next one differ only in
                // the host type named in the signature.
                return _members.StaticMethods.InvokeBooleanMethod("permissionPermanentlyDenied.(Landroid/app/Activity;Ljava/lang/String;)Z", __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_deniedPermission);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='pub.devrel.easypermissions']/class[@name='EasyPermissions']/method[@name='permissionPermanentlyDenied' and count(parameter)=2 and parameter[1][@type='androidx.fragment.app.Fragment'] and parameter[2][@type='java.lang.String']]"
        [Register("permissionPermanentlyDenied", "(Landroidx/fragment/app/Fragment;Ljava/lang/String;)Z", "")]
        public static unsafe bool PermissionPermanentlyDenied(global::AndroidX.Fragment.App.Fragment host, string deniedPermission)
        {
            // Same flow as the Activity overload. The JNI signature names the AndroidX Fragment
            // class, so both overloads share the Java name but resolve to different Java methods.
            IntPtr native_deniedPermission = JNIEnv.NewString(deniedPermission);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(host == null ? IntPtr.Zero : host.Handle);
                __args[1] = new JniArgumentValue(native_deniedPermission);
                return _members.StaticMethods.InvokeBooleanMethod("permissionPermanentlyDenied.(Landroidx/fragment/app/Fragment;Ljava/lang/String;)Z", __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_deniedPermission);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='pub.devrel.easypermissions']/class[@name='EasyPermissions']/method[@name='requestPermissions' and count(parameter)=4 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='java.lang.String...']]"
        [Register("requestPermissions", "(Landroid/app/Activity;Ljava/lang/String;I[Ljava/lang/String;)V", "")]
        public static unsafe void RequestPermissions(global::Android.App.Activity host, string rationale, int requestCode, params string[] perms)
        {
            // The rationale and the permission array become two separate local references. The
            // rationale is deleted unconditionally in finally, but the array is deleted only when
            // perms is not null.
            IntPtr native_rationale = JNIEnv.NewString(rationale);
            IntPtr native_perms = JNIEnv.NewArray(perms);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[4];
                __args[0] = new JniArgumentValue(host == null ? IntPtr.Zero : host.Handle);
                __args[1] = new JniArgumentValue(native_rationale);
                // requestCode is passed as a plain Java int in the third slot, between the
                // rationale string and the permission array.
                __args[2] = new JniArgumentValue(requestCode);
                __args[3] = new JniArgumentValue(native_perms);
                _members.StaticMethods.InvokeVoidMethod("requestPermissions.(Landroid/app/Activity;Ljava/lang/String;I[Ljava/lang/String;)V", __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_rationale);
                if (perms != null)
                {
                    JNIEnv.CopyArray(native_perms, perms);
                    JNIEnv.DeleteLocalRef(native_perms);
                    // Keeps host and perms reachable until after the native call and copy-back.
                    // This stops finalization from releasing their Java references while they are
                    // still in use.
                    global::System.GC.KeepAlive(host);
                    global::System.GC.KeepAlive(perms);
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='pub.devrel.easypermissions']/class[@name='EasyPermissions']/method[@name='requestPermissions' and count(parameter)=4 and parameter[1][@type='androidx.fragment.app.Fragment'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='java.lang.String...']]"
        [Register("requestPermissions", "(Landroidx/fragment/app/Fragment;Ljava/lang/String;I[Ljava/lang/String;)V", "")]
        public static unsafe void RequestPermissions(global::AndroidX.Fragment.App.Fragment host, string rationale, int requestCode, params string[] perms)
        {
            // Same marshalling as the Activity overload, with the host typed as an AndroidX
            // Fragment in the signature string.
            IntPtr native_rationale = JNIEnv.NewString(rationale);
            IntPtr native_perms = JNIEnv.NewArray(perms);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[4];
                __args[0] = new JniArgumentValue(host == null ? IntPtr.Zero : host.Handle);
                __args[1] = new JniArgumentValue(native_rationale);
                __args[2] = new JniArgumentValue(requestCode);
                __args[3] = new JniArgumentValue(native_perms);
                _members.StaticMethods.InvokeVoidMethod("requestPermissions.(Landroidx/fragment/app/Fragment;Ljava/lang/String;I[Ljava/lang/String;)V", __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_rationale);
                if (perms != null)
                {
                    JNIEnv.CopyArray(native_perms, perms);
                    JNIEnv.DeleteLocalRef(native_perms);
                    global::System.GC.KeepAlive(host);
                    global::System.GC.KeepAlive(perms);
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='pub.devrel.easypermissions']/class[@name='EasyPermissions']/method[@name='requestPermissions' and count(parameter)=1 and parameter[1][@type='pub.devrel.easypermissions.PermissionRequest']]"
        [Register("requestPermissions", "(Lpub/devrel/easypermissions/PermissionRequest;)V", "")]
        public static unsafe void RequestPermissions(global::Pub.DevRel.EasyPermissionsLib.PermissionRequest request)
        {
            // Takes only one argument: the request object's handle, or IntPtr.Zero when request is
            // null. No local reference is created here, so there is nothing to release afterwards.
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(request == null ? IntPtr.Zero : request.Handle);
            _members.StaticMethods.InvokeVoidMethod("requestPermissions.(Lpub/devrel/easypermissions/PermissionRequest;)V", __args);
            // Holds the request wrapper alive until the Java call has returned, so its handle
            // stays valid throughout the call.
            global::System.GC.KeepAlive(request);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='pub.devrel.easypermissions']/class[@name='EasyPermissions']/method[@name='somePermissionDenied' and count(parameter)=2 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='java.lang.String[]']]"
        [Register("somePermissionDenied", "(Landroid/app/Activity;[Ljava/lang/String;)Z", "")]
        public static unsafe bool SomePermissionDenied(global::Android.App.Activity host, params string[] perms)
        {
            // Same array marshalling and copy-back as HasPermissions, with an Activity host in the
            // first slot.
            IntPtr native_perms = JNIEnv.NewArray(perms);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(host == null ? IntPtr.Zero : host.Handle);
                __args[1] = new JniArgumentValue(native_perms);
                return _members.StaticMethods.InvokeBooleanMethod("somePermissionDenied.(Landroid/app/Activity;[Ljava/lang/String;)Z", __args);
            }
            finally
            {
                if (perms != null)
                {
                    JNIEnv.CopyArray(native_perms, perms);
                    JNIEnv.DeleteLocalRef(native_perms);
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='pub.devrel.easypermissions']/class[@name='EasyPermissions']/method[@name='somePermissionDenied' and count(parameter)=2 and parameter[1][@type='androidx.fragment.app.Fragment'] and parameter[2][@type='java.lang.String[]']]"
        [Register("somePermissionDenied", "(Landroidx/fragment/app/Fragment;[Ljava/lang/String;)Z", "")]
        public static unsafe bool SomePermissionDenied(global::AndroidX.Fragment.App.Fragment host, params string[] perms)
        {
            // Fragment variant of SomePermissionDenied. Only the host type in the signature
            // differs.
            IntPtr native_perms = JNIEnv.NewArray(perms);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(host == null ? IntPtr.Zero : host.Handle);
                __args[1] = new JniArgumentValue(native_perms);
                return _members.StaticMethods.InvokeBooleanMethod("somePermissionDenied.(Landroidx/fragment/app/Fragment;[Ljava/lang/String;)Z", __args);
            }
            finally
            {
                if (perms != null)
                {
                    JNIEnv.CopyArray(native_perms, perms);
                    JNIEnv.DeleteLocalRef(native_perms);
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='pub.devrel.easypermissions']/class[@name='EasyPermissions']/method[@name='somePermissionPermanentlyDenied' and count(parameter)=2 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='java.util.List&lt;java.lang.String&gt;']]"
        [Register("somePermissionPermanentlyDenied", "(Landroid/app/Activity;Ljava/util/List;)Z", "")]
        public static unsafe bool SomePermissionPermanentlyDenied(global::Android.App.Activity host, global::System.Collections.Generic.IList<string> deniedPermissions)
        {
            // Builds a Java list local reference from the managed IList<string>. Unlike the array
            // overloads, nothing is copied back, and the finally block only deletes the reference.
            IntPtr native_deniedPermissions = JavaList<string>.ToLocalJniHandle(deniedPermissions);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(host == null ? IntPtr.Zero : host.Handle);
                __args[1] = new JniArgumentValue(native_deniedPermissions);
                return _members.StaticMethods.InvokeBooleanMethod("somePermissionPermanentlyDenied.(Landroid/app/Activity;Ljava/util/List;)Z", __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_deniedPermissions);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='pub.devrel.easypermissions']/class[@name='EasyPermissions']/method[@name='somePermissionPermanentlyDenied' and count(parameter)=2 and parameter[1][@type='androidx.fragment.app.Fragment'] and parameter[2][@type='java.util.List&lt;java.lang.String&gt;']]"
        [Register("somePermissionPermanentlyDenied", "(Landroidx/fragment/app/Fragment;Ljava/util/List;)Z", "")]
        public static unsafe bool SomePermissionPermanentlyDenied(global::AndroidX.Fragment.App.Fragment host, global::System.Collections.Generic.IList<string> deniedPermissions)
        {
            // Fragment variant of the list overload, with identical marshalling and cleanup.
            IntPtr native_deniedPermissions = JavaList<string>.ToLocalJniHandle(deniedPermissions);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(host == null ? IntPtr.Zero : host.Handle);
                __args[1] = new JniArgumentValue(native_deniedPermissions);
                return _members.StaticMethods.InvokeBooleanMethod("somePermissionPermanentlyDenied.(Landroidx/fragment/app/Fragment;Ljava/util/List;)Z", __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_deniedPermissions);
            }
        }

        /// <summary>
        /// Wraps a Java object that implements PermissionCallbacks but has no managed
        /// implementation of its own, and forwards each interface call to Java through JNI.
        /// </summary>
        [global::Android.Runtime.Register("pub/devrel/easypermissions/EasyPermissions$PermissionCallbacks", DoNotGenerateAcw = true)]
        internal class IPermissionCallbacksInvoker : global::Java.Lang.Object, IPermissionCallbacks
        {

            /// <summary>
            /// Member table for the Java interface. Its class handle is what Validate tests
            /// incoming objects against.
            /// </summary>
            internal static readonly JniPeerMembers _members = new JniPeerMembers("pub/devrel/easypermissions/EasyPermissions$PermissionCallbacks", typeof(IPermissionCallbacksInvoker));

            /// <summary>
            /// Handle of the interface class itself. This differs from class_ref, which holds the
            /// concrete runtime class of the wrapped object.
            /// </summary>
            static IntPtr java_class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            /// <summary>
            /// Reports the wrapped object's own class rather than the interface class.
            /// </summary>
            protected override IntPtr ThresholdClass
            {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Global reference to the wrapped object's runtime class. It is created in the
            /// constructor, released in Dispose, and used for every method ID lookup below.
            /// </summary>
            IntPtr class_ref;

            /// <summary>
            /// Resolves a handle to an IPermissionCallbacks through the runtime's GetObject, which
            /// may return an existing managed peer instead of building a new invoker.
            /// </summary>
            public static IPermissionCallbacks GetObject(IntPtr handle, JniHandleOwnership transfer)
            {
                return global::Java.Lang.Object.GetObject<IPermissionCallbacks>(handle, transfer);
            }

            /// <summary>
            /// Runs before the base constructor. A handle whose object is not a PermissionCallbacks
            /// is rejected with an InvalidCastException naming both types, before any peer is set
            /// up.
            /// </summary>
            static IntPtr Validate(IntPtr handle)
            {
                if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                    throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
                            JNIEnv.GetClassNameFromInstance(handle), "pub.devrel.easypermissions.EasyPermissions.PermissionCallbacks"));
                return handle;
            }

            /// <summary>
            /// Deletes the class global reference and zeroes the field, so a repeated Dispose does
            /// not delete it twice. Then it lets the base release the object handle.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (this.class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef(this.class_ref);
                this.class_ref = IntPtr.Zero;
                base.Dispose(disposing);
            }

            /// <summary>
            /// GetObjectClass yields a local reference. It is promoted to a global reference so it
            /// stays valid after this JNI frame ends, and the local copy is freed at once.
            /// </summary>
            public IPermissionCallbacksInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
            {
                IntPtr local_ref = JNIEnv.GetObjectClass(Handle);
                class_ref = JNIEnv.NewGlobalRef(local_ref);
                JNIEnv.DeleteLocalRef(local_ref);
            }

            /// <summary>
            /// Cached delegate for Java-to-managed calls of onPermissionsDenied. It is created once
            /// on first request and shared by all instances.
            /// </summary>
            static Delegate cb_onPermissionsDenied_ILjava_util_List_;
#pragma warning disable 0169
            /// <summary>
            /// Named in the connector string of the interface's Register attribute. The runtime
            /// calls it when a managed implementation is registered with Java, so that Java calls
            /// reach n_OnPermissionsDenied.
            /// </summary>
            static Delegate GetOnPermissionsDenied_ILjava_util_List_Handler()
            {
                if (cb_onPermissionsDenied_ILjava_util_List_ == null)
                    cb_onPermissionsDenied_ILjava_util_List_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int, IntPtr> )n_OnPermissionsDenied_ILjava_util_List_);
                return cb_onPermissionsDenied_ILjava_util_List_;
            }

            /// <summary>
            /// Entry point from Java. It finds the managed object behind native__this without
            /// taking ownership, wraps the Java list as an IList&lt;string&gt; without taking
            /// ownership either, and forwards to the managed implementation.
            /// </summary>
            static void n_OnPermissionsDenied_ILjava_util_List_(IntPtr jnienv, IntPtr native__this, int requestCode, IntPtr native_perms)
            {
                IPermissionCallbacks __this = global::Java.Lang.Object.GetObject<IPermissionCallbacks>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::System.Collections.Generic.IList<string> perms = JavaList<string>.FromJniHandle(native_perms, JniHandleOwnership.DoNotTransfer);
                __this.OnPermissionsDenied(requestCode, perms);
            }
#pragma warning restore 0169

            /// <summary>
            /// Per-instance cache of the JNI method ID, filled lazily from class_ref on the first
            /// call.
            /// </summary>
            IntPtr id_onPermissionsDenied_ILjava_util_List_;
            /// <summary>
            /// Managed-to-Java path: converts perms to a Java list local reference, calls the
            /// method on the wrapped object, then deletes the reference.
            /// </summary>
            public unsafe void OnPermissionsDenied(int requestCode, global::System.Collections.Generic.IList<string> perms)
            {
                if (id_onPermissionsDenied_ILjava_util_List_ == IntPtr.Zero)
                    id_onPermissionsDenied_ILjava_util_List_ = JNIEnv.GetMethodID(class_ref, "onPermissionsDenied", "(ILjava/util/List;)V");
                IntPtr native_perms = JavaList<string>.ToLocalJniHandle(perms);
                JValue* __args = stackalloc JValue[2];
                __args[0] = new JValue(requestCode);
                __args[1] = new JValue(native_perms);
                JNIEnv.CallVoidMethod(Handle, id_onPermissionsDenied_ILjava_util_List_, __args);
                JNIEnv.DeleteLocalRef(native_perms);
            }

            /// <summary>
            /// Cached delegate for onPermissionsGranted, created lazily in the same way as the
            /// denied handler.
            /// </summary>
            static Delegate cb_onPermissionsGranted_ILjava_util_List_;
#pragma warning disable 0169
            static Delegate GetOnPermissionsGranted_ILjava_util_List_Handler()
            {
                if (cb_onPermissionsGranted_ILjava_util_List_ == null)
                    cb_onPermissionsGranted_ILjava_util_List_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int, IntPtr> )n_OnPermissionsGranted_ILjava_util_List_);
                return cb_onPermissionsGranted_ILjava_util_List_;
            }

            /// <summary>
            /// Mirrors n_OnPermissionsDenied, forwarding the request code and the wrapped list to
            /// OnPermissionsGranted.
            /// </summary>
            static void n_OnPermissionsGranted_ILjava_util_List_(IntPtr jnienv, IntPtr native__this, int requestCode, IntPtr native_perms)
            {
                IPermissionCallbacks __this = global::Java.Lang.Object.GetObject<IPermissionCallbacks>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::System.Collections.Generic.IList<string> perms = JavaList<string>.FromJniHandle(native_perms, JniHandleOwnership.DoNotTransfer);
                __this.OnPermissionsGranted(requestCode, perms);
            }
#pragma warning restore 0169

            /// <summary>
            /// Method ID cache for onPermissionsGranted, looked up on class_ref on the first call
            /// only.
            /// </summary>
            IntPtr id_onPermissionsGranted_ILjava_util_List_;
            public unsafe void OnPermissionsGranted(int requestCode, global::System.Collections.Generic.IList<string> perms)
            {
                if (id_onPermissionsGranted_ILjava_util_List_ == IntPtr.Zero)
                    id_onPermissionsGranted_ILjava_util_List_ = JNIEnv.GetMethodID(class_ref, "onPermissionsGranted", "(ILjava/util/List;)V");
                IntPtr native_perms = JavaList<string>.ToLocalJniHandle(perms);
                JValue* __args = stackalloc JValue[2];
                __args[0] = new JValue(requestCode);
                __args[1] = new JValue(native_perms);
                JNIEnv.CallVoidMethod(Handle, id_onPermissionsGranted_ILjava_util_List_, __args);
                JNIEnv.DeleteLocalRef(native_perms);
            }

            /// <summary>
            /// Handler for onRequestPermissionsResult, which PermissionCallbacks inherits from
            /// ActivityCompat.IOnRequestPermissionsResultCallback. Because of that inheritance, the
            /// invoker must bridge this method too.
            /// </summary>
            static Delegate cb_onRequestPermissionsResult_IarrayLjava_lang_String_arrayI;
#pragma warning disable 0169
            static Delegate GetOnRequestPermissionsResult_IarrayLjava_lang_String_arrayIHandler()
            {
                if (cb_onRequestPermissionsResult_IarrayLjava_lang_String_arrayI == null)
                    cb_onRequestPermissionsResult_IarrayLjava_lang_String_arrayI = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int, IntPtr, IntPtr> )n_OnRequestPermissionsResult_IarrayLjava_lang_String_arrayI);
                return cb_onRequestPermissionsResult_IarrayLjava_lang_String_arrayI;
            }

            /// <summary>
            /// Copies the Java String[] and int[] into managed arrays. The int values become
            /// Permission enum values, so a result array {0, -1} yields two Permission entries with
            /// those underlying values.
            /// </summary>
            static void n_OnRequestPermissionsResult_IarrayLjava_lang_String_arrayI(IntPtr jnienv, IntPtr native__this, int requestCode, IntPtr native_permissions, IntPtr native_grantResults)
            {
                IPermissionCallbacks __this = global::Java.Lang.Object.GetObject<IPermissionCallbacks>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                string[] permissions = (string[]) global::Android.Runtime.JNIEnv.GetArray(native_permissions, JniHandleOwnership.DoNotTransfer, typeof(string));
                global::Android.Content.PM.Permission[] grantResults = (global::Android.Content.PM.Permission[]) global::Android.Runtime.JNIEnv.GetArray(native_grantResults, JniHandleOwnership.DoNotTransfer, typeof(global::Android.Content.PM.Permission));
                __this.OnRequestPermissionsResult(requestCode, permissions, grantResults);
                // After the managed call, writes the managed arrays back into the Java arrays so
                // edits made by the implementation are visible to the Java caller. Null arrays are
                // skipped.
                if (permissions != null)
                    JNIEnv.CopyArray(permissions, native_permissions);
                if (grantResults != null)
                    JNIEnv.CopyArray(grantResults, native_grantResults);
            }
#pragma warning restore 0169

            IntPtr id_onRequestPermissionsResult_IarrayLjava_lang_String_arrayI;
            /// <summary>
            /// Outbound call with signature (I[Ljava/lang/String;[I)V. The Permission[] is sent as
            /// a Java int[], and both arrays are copied back into the managed arguments after the
            /// call.
            /// </summary>
            public unsafe void OnRequestPermissionsResult(int requestCode, string[] permissions, [global::Android.Runtime.GeneratedEnum] global::Android.Content.PM.Permission[] grantResults)
            {
                if (id_onRequestPermissionsResult_IarrayLjava_lang_String_arrayI == IntPtr.Zero)
                    id_onRequestPermissionsResult_IarrayLjava_lang_String_arrayI = JNIEnv.GetMethodID(class_ref, "onRequestPermissionsResult", "(I[Ljava/lang/String;[I)V");
                IntPtr native_permissions = JNIEnv.NewArray(permissions);
                IntPtr native_grantResults = JNIEnv.NewArray(grantResults);
                JValue* __args = stackalloc JValue[3];
                __args[0] = new JValue(requestCode);
                __args[1] = new JValue(native_permissions);
                __args[2] = new JValue(native_grantResults);
                JNIEnv.CallVoidMethod(Handle, id_onRequestPermissionsResult_IarrayLjava_lang_String_arrayI, __args);
                if (permissions != null)
                {
                    JNIEnv.CopyArray(native_permissions, permissions);
                    JNIEnv.DeleteLocalRef(native_permissions);
                }
                if (grantResults != null)
                {
                    JNIEnv.CopyArray(native_grantResults, grantResults);
                    JNIEnv.DeleteLocalRef(native_grantResults);
                }
            }

        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='pub.devrel.easypermissions']/interface[@name='EasyPermissions.PermissionCallbacks']"
        [global::Android.Runtime.Register("pub/devrel/easypermissions/EasyPermissions$PermissionCallbacks", "", "Pub.DevRel.EasyPermissionsLib.EasyPermissions/IPermissionCallbacksInvoker")]
        public interface IPermissionCallbacks : global::AndroidX.Core.App.ActivityCompat.IOnRequestPermissionsResultCallback
        {

            // Metadata.xml XPath method reference: path="/api/package[@name='pub.devrel.easypermissions']/interface[@name='EasyPermissions.PermissionCallbacks']/method[@name='onPermissionsDenied' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.util.List&lt;java.lang.String&gt;']]"
            [Register("onPermissionsDenied", "(ILjava/util/List;)V", "GetOnPermissionsDenied_ILjava_util_List_Handler:Pub.DevRel.EasyPermissionsLib.EasyPermissions/IPermissionCallbacksInvoker, DevRelEasyPermissions")]
            void OnPermissionsDenied(int requestCode, global::System.Collections.Generic.IList<string> perms);

            // Metadata.xml XPath method reference: path="/api/package[@name='pub.devrel.easypermissions']/interface[@name='EasyPermissions.PermissionCallbacks']/method[@name='onPermissionsGranted' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.util.List&lt;java.lang.String&gt;']]"
            [Register("onPermissionsGranted", "(ILjava/util/List;)V", "GetOnPermissionsGranted_ILjava_util_List_Handler:Pub.DevRel.EasyPermissionsLib.EasyPermissions/IPermissionCallbacksInvoker, DevRelEasyPermissions")]
            void OnPermissionsGranted(int requestCode, global::System.Collections.Generic.IList<string> perms);

        }

        /// <summary>
        /// Invoker for RationaleCallbacks with the same structure as the PermissionCallbacks
        /// invoker: handle validation, a global class reference, and lazily cached method IDs.
        /// </summary>
        [global::Android.Runtime.Register("pub/devrel/easypermissions/EasyPermissions$RationaleCallbacks", DoNotGenerateAcw = true)]
        internal class IRationaleCallbacksInvoker : global::Java.Lang.Object, IRationaleCallbacks
        {

            /// <summary>
            /// Member table for the RationaleCallbacks interface. Validate checks incoming handles
            /// against its class.
            /// </summary>
            internal static readonly JniPeerMembers _members = new JniPeerMembers("pub/devrel/easypermissions/EasyPermissions$RationaleCallbacks", typeof(IRationaleCallbacksInvoker));

            static IntPtr java_class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass
            {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Concrete class of the wrapped object as a global reference. It is owned by this
            /// invoker and freed in Dispose.
            /// </summary>
            IntPtr class_ref;

            public static IRationaleCallbacks GetObject(IntPtr handle, JniHandleOwnership transfer)
            {
                return global::Java.Lang.Object.GetObject<IRationaleCallbacks>(handle, transfer);
            }

            /// <summary>
            /// Rejects, before the base constructor runs, any handle whose object does not
            /// implement RationaleCallbacks.
            /// </summary>
            static IntPtr Validate(IntPtr handle)
            {
                if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                    throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
                            JNIEnv.GetClassNameFromInstance(handle), "pub.devrel.easypermissions.EasyPermissions.RationaleCallbacks"));
                return handle;
            }

            /// <summary>
            /// Frees the class reference once and clears it before base disposal, in the same order
            /// as the other invoker.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (this.class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef(this.class_ref);
                this.class_ref = IntPtr.Zero;
                base.Dispose(disposing);
            }

            /// <summary>
            /// Stores the wrapped object's class as a global reference and deletes the temporary
            /// local reference at once.
            /// </summary>
            public IRationaleCallbacksInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
            {
                IntPtr local_ref = JNIEnv.GetObjectClass(Handle);
                class_ref = JNIEnv.NewGlobalRef(local_ref);
                JNIEnv.DeleteLocalRef(local_ref);
            }

            /// <summary>
            /// Only an int crosses JNI for the rationale callbacks, so neither direction creates or
            /// releases any references.
            /// </summary>
            static Delegate cb_onRationaleAccepted_I;
#pragma warning disable 0169
            /// <summary>
            /// Getter named in the RationaleCallbacks Register attribute. It builds the
            /// onRationaleAccepted delegate once and returns the cached copy afterwards.
            /// </summary>
            static Delegate GetOnRationaleAccepted_IHandler()
            {
                if (cb_onRationaleAccepted_I == null)
                    cb_onRationaleAccepted_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int> )n_OnRationaleAccepted_I);
                return cb_onRationaleAccepted_I;
            }

            /// <summary>
            /// Forwards the request code unchanged to the managed implementation found for
            /// native__this.
            /// </summary>
            static void n_OnRationaleAccepted_I(IntPtr jnienv, IntPtr native__this, int requestCode)
            {
                IRationaleCallbacks __this = global::Java.Lang.Object.GetObject<IRationaleCallbacks>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.OnRationaleAccepted(requestCode);
            }
#pragma warning restore 0169

            IntPtr id_onRationaleAccepted_I;
            /// <summary>
            /// Looks up the method ID once per instance, then calls onRationaleAccepted with the
            /// single int argument.
            /// </summary>
            public unsafe void OnRationaleAccepted(int requestCode)
            {
                if (id_onRationaleAccepted_I == IntPtr.Zero)
                    id_onRationaleAccepted_I = JNIEnv.GetMethodID(class_ref, "onRationaleAccepted", "(I)V");
                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue(requestCode);
                JNIEnv.CallVoidMethod(Handle, id_onRationaleAccepted_I, __args);
            }

            static Delegate cb_onRationaleDenied_I;
#pragma warning disable 0169
            /// <summary>
            /// Same lazy delegate creation for onRationaleDenied.
            /// </summary>
            static Delegate GetOnRationaleDenied_IHandler()
            {
                if (cb_onRationaleDenied_I == null)
                    cb_onRationaleDenied_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int> )n_OnRationaleDenied_I);
                return cb_onRationaleDenied_I;
            }

            /// <summary>
            /// Passes the request code straight to the managed OnRationaleDenied.
            /// </summary>
            static void n_OnRationaleDenied_I(IntPtr jnienv, IntPtr native__this, int requestCode)
            {
                IRationaleCallbacks __this = global::Java.Lang.Object.GetObject<IRationaleCallbacks>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.OnRationaleDenied(requestCode);
            }
#pragma warning restore 0169

            IntPtr id_onRationaleDenied_I;
            /// <summary>
            /// Calls onRationaleDenied on the wrapped Java object, caching the method ID after the
            /// first lookup.
            /// </summary>
            public unsafe void OnRationaleDenied(int requestCode)
            {
                if (id_onRationaleDenied_I == IntPtr.Zero)
                    id_onRationaleDenied_I = JNIEnv.GetMethodID(class_ref, "onRationaleDenied", "(I)V");
                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue(requestCode);
                JNIEnv.CallVoidMethod(Handle, id_onRationaleDenied_I, __args);
            }

        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='pub.devrel.easypermissions']/interface[@name='EasyPermissions.RationaleCallbacks']"
        [global::Android.Runtime.Register("pub/devrel/easypermissions/EasyPermissions$RationaleCallbacks", "", "Pub.DevRel.EasyPermissionsLib.EasyPermissions/IRationaleCallbacksInvoker")]
        public interface IRationaleCallbacks : global::Android.Runtime.IJavaObject, global::System.IDisposable
        {

            // Metadata.xml XPath method reference: path="/api/package[@name='pub.devrel.easypermissions']/interface[@name='EasyPermissions.RationaleCallbacks']/method[@name='onRationaleAccepted' and count(parameter)=1 and parameter[1][@type='int']]"
            [Register("onRationaleAccepted", "(I)V", "GetOnRationaleAccepted_IHandler:Pub.DevRel.EasyPermissionsLib.EasyPermissions/IRationaleCallbacksInvoker, DevRelEasyPermissions")]
            void OnRationaleAccepted(int requestCode);

            // Metadata.xml XPath method reference: path="/api/package[@name='pub.devrel.easypermissions']/interface[@name='EasyPermissions.RationaleCallbacks']/method[@name='onRationaleDenied' and count(parameter)=1 and parameter[1][@type='int']]"
            [Register("onRationaleDenied", "(I)V", "GetOnRationaleDenied_IHandler:Pub.DevRel.EasyPermissionsLib.EasyPermissions/IRationaleCallbacksInvoker, DevRelEasyPermissions")]
            void OnRationaleDenied(int requestCode);

        }
    }
}
