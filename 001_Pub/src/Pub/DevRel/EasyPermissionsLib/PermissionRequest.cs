/*
 * Managed bindings over a Java PermissionRequest class and its nested Builder, calling into Java
 * through JNI. A caller creates a Builder from an Activity or an AndroidX Fragment, a request code
 * and permission names. Optional setters each return a Builder wrapper, so calls can be chained,
 * and Build returns the PermissionRequest wrapper. Every call looks up its Java member through the
 * class's cached peer members by a JNI signature string, converts managed arguments into JNI
 * values, and frees the local references it created. PermissionRequest itself has no public
 * constructor, so managed code only gets one by wrapping an existing Java handle, as Build does.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Pub.DevRel.EasyPermissionsLib
{
    // Metadata.xml XPath class reference: path="/api/package[@name='pub.devrel.easypermissions']/class[@name='PermissionRequest']"
    [global::Android.Runtime.Register("pub/devrel/easypermissions/PermissionRequest", DoNotGenerateAcw = true)]
    public sealed partial class PermissionRequest : global::Java.Lang.Object
    {
        // Metadata.xml XPath class reference: path="/api/package[@name='pub.devrel.easypermissions']/class[@name='PermissionRequest.Builder']"
        [global::Android.Runtime.Register("pub/devrel/easypermissions/PermissionRequest$Builder", DoNotGenerateAcw = true)]
        public sealed partial class Builder : global::Java.Lang.Object
        {
            /// <summary>
            /// Cached JNI peer data for the Java Builder class; every constructor and method below
            /// resolves its Java member through it by the signature in __id.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("pub/devrel/easypermissions/PermissionRequest$Builder", typeof(Builder));

            /// <summary>
            /// Handle of the Java class reference held by the cached peer data.
            /// </summary>
            internal static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Gives the Java.Lang.Object base the same cached members, so base-class calls resolve
            /// against this Java class.
            /// </summary>
            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            /// <summary>
            /// Tells the Java.Lang.Object base which Java class and managed type this binding
            /// stands for.
            /// </summary>
            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps an existing Java object; transfer says whether this wrapper takes over the
            /// given reference or leaves it with the caller.
            /// </summary>
            internal Builder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            // Metadata.xml XPath constructor reference: path="/api/package[@name='pub.devrel.easypermissions']/class[@name='PermissionRequest.Builder']/constructor[@name='PermissionRequest.Builder' and count(parameter)=3 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String...']]"
            [Register(".ctor", "(Landroid/app/Activity;I[Ljava/lang/String;)V", "")]
            public unsafe Builder(global::Android.App.Activity activity, int requestCode, params string[] perms) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // JNI constructor signature: an Activity, an int and a String array, returning
                // void.
                const string __id = "(Landroid/app/Activity;I[Ljava/lang/String;)V";

                // A non-zero handle means a Java object is already tied to this instance, so a
                // second one is not created.
                if (Handle != IntPtr.Zero)
                    return;

                // Builds a Java String[] from the managed permission names; it is a local
                // reference that must be deleted once the call is done.
                IntPtr native_perms = JNIEnv.NewArray(perms);
                try
                {
                    // Three argument slots on the stack, in the order the signature lists them.
                    JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                    // A null activity is passed on as a null Java reference.
                    __args[0] = new JniArgumentValue(activity == null ? IntPtr.Zero : activity.Handle);
                    __args[1] = new JniArgumentValue(requestCode);
                    __args[2] = new JniArgumentValue(native_perms);
                    // The object is created in two steps around SetHandle, so the managed instance
                    // owns the new reference before construction finishes.
                    var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), __args);
                    SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
                }
                finally
                {
                    // The copy back and delete are skipped when perms is null.
                    if (perms != null)
                    {
                        // Copies the Java array's elements back into perms, then frees the local
                        // array reference.
                        JNIEnv.CopyArray(native_perms, perms);
                        JNIEnv.DeleteLocalRef(native_perms);
                    }
                    // Only the raw handle went into the JNI arguments, so this keeps the managed
                    // activity from being collected before the call ends.
                    global::System.GC.KeepAlive(activity);
                }
            }

            // Metadata.xml XPath constructor reference: path="/api/package[@name='pub.devrel.easypermissions']/class[@name='PermissionRequest.Builder']/constructor[@name='PermissionRequest.Builder' and count(parameter)=3 and parameter[1][@type='androidx.fragment.app.Fragment'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String...']]"
            [Register(".ctor", "(Landroidx/fragment/app/Fragment;I[Ljava/lang/String;)V", "")]
            public unsafe Builder(global::AndroidX.Fragment.App.Fragment fragment, int requestCode, params string[] perms) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // The same steps as the Activity constructor, with an AndroidX Fragment as the
                // first argument.
                const string __id = "(Landroidx/fragment/app/Fragment;I[Ljava/lang/String;)V";

                if (Handle != IntPtr.Zero)
                    return;

                IntPtr native_perms = JNIEnv.NewArray(perms);
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                    // A null fragment is passed on as a null Java reference.
                    __args[0] = new JniArgumentValue(fragment == null ? IntPtr.Zero : fragment.Handle);
                    __args[1] = new JniArgumentValue(requestCode);
                    __args[2] = new JniArgumentValue(native_perms);
                    var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), __args);
                    SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
                }
                finally
                {
                    if (perms != null)
                    {
                        JNIEnv.CopyArray(native_perms, perms);
                        JNIEnv.DeleteLocalRef(native_perms);
                    }
                    // Keeps the fragment alive until the JNI call has used its handle.
                    global::System.GC.KeepAlive(fragment);
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='pub.devrel.easypermissions']/class[@name='PermissionRequest.Builder']/method[@name='build' and count(parameter)=0]"
            [Register("build", "()Lpub/devrel/easypermissions/PermissionRequest;", "")]
            public unsafe global::Pub.DevRel.EasyPermissionsLib.PermissionRequest Build()
            {
                // JNI member key: method name, then its signature taking no arguments and
                // returning a PermissionRequest.
                const string __id = "build.()Lpub/devrel/easypermissions/PermissionRequest;";
                // Called nonvirtually with no arguments.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                // The managed wrapper takes over the returned local reference.
                return global::Java.Lang.Object.GetObject<global::Pub.DevRel.EasyPermissionsLib.PermissionRequest>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='pub.devrel.easypermissions']/class[@name='PermissionRequest.Builder']/method[@name='setNegativeButtonText' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [Register("setNegativeButtonText", "(Ljava/lang/String;)Lpub/devrel/easypermissions/PermissionRequest$Builder;", "")]
            public unsafe global::Pub.DevRel.EasyPermissionsLib.PermissionRequest.Builder SetNegativeButtonText(string negativeButtonText)
            {
                const string __id = "setNegativeButtonText.(Ljava/lang/String;)Lpub/devrel/easypermissions/PermissionRequest$Builder;";
                // Java string made from the text; it is deleted in the finally block even when the
                // call throws.
                IntPtr native_negativeButtonText = JNIEnv.NewString(negativeButtonText);
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(native_negativeButtonText);
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, __args);
                    // Wraps the Builder returned by Java so the caller can go on chaining setters.
                    return global::Java.Lang.Object.GetObject<global::Pub.DevRel.EasyPermissionsLib.PermissionRequest.Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_negativeButtonText);
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='pub.devrel.easypermissions']/class[@name='PermissionRequest.Builder']/method[@name='setPositiveButtonText' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [Register("setPositiveButtonText", "(Ljava/lang/String;)Lpub/devrel/easypermissions/PermissionRequest$Builder;", "")]
            public unsafe global::Pub.DevRel.EasyPermissionsLib.PermissionRequest.Builder SetPositiveButtonText(string positiveButtonText)
            {
                // Same marshaling as SetNegativeButtonText, for the positive button text.
                const string __id = "setPositiveButtonText.(Ljava/lang/String;)Lpub/devrel/easypermissions/PermissionRequest$Builder;";
                IntPtr native_positiveButtonText = JNIEnv.NewString(positiveButtonText);
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(native_positiveButtonText);
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Pub.DevRel.EasyPermissionsLib.PermissionRequest.Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_positiveButtonText);
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='pub.devrel.easypermissions']/class[@name='PermissionRequest.Builder']/method[@name='setRationale' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [Register("setRationale", "(Ljava/lang/String;)Lpub/devrel/easypermissions/PermissionRequest$Builder;", "")]
            public unsafe global::Pub.DevRel.EasyPermissionsLib.PermissionRequest.Builder SetRationale(string rationale)
            {
                // Same marshaling as SetNegativeButtonText, for the rationale text.
                const string __id = "setRationale.(Ljava/lang/String;)Lpub/devrel/easypermissions/PermissionRequest$Builder;";
                IntPtr native_rationale = JNIEnv.NewString(rationale);
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(native_rationale);
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Pub.DevRel.EasyPermissionsLib.PermissionRequest.Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_rationale);
                }
            }
        }

        /// <summary>
        /// Cached JNI peer data for the outer Java PermissionRequest class.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("pub/devrel/easypermissions/PermissionRequest", typeof(PermissionRequest));

        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// The type's only constructor wraps an existing Java handle; Build reaches it through
        /// GetObject.
        /// </summary>
        internal PermissionRequest(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
