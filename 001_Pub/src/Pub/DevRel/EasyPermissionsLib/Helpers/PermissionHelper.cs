/*
 * Binds the Java abstract class PermissionHelper to .NET, with calls running in both directions.
 * Managed callers reach Java through the shared _members table: each wrapper member converts its
 * arguments to JNI references, makes a virtual or abstract call, and frees its local references in
 * a finally block. Java reaches managed overrides through static n_ callbacks. The runtime gets
 * each callback from the handler method named in a member's Register attribute, and that handler
 * builds the delegate once and caches it in a static field. PermissionHelperInvoker wraps Java
 * instances that have no managed subclass, and it forwards the abstract members straight to Java.
 * Arrays passed either way are copied back after the call, so changes to their elements show up on
 * the caller's side.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Java.Interop;

namespace Pub.DevRel.EasyPermissionsLib.Helpers
{
	[global::Android.Runtime.Register("pub/devrel/easypermissions/helper/PermissionHelper", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	public abstract class PermissionHelper : global::Java.Lang.Object
	{
		// Member table keyed by the Java class name. Every instance and static call in this class
		// looks up its JNI method through it, using the "name.signature" id strings.
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("pub/devrel/easypermissions/helper/PermissionHelper", typeof (PermissionHelper));

		// JNI handle of the Java class object, read from the peer type that _members resolved.
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		// Points the runtime at this class's member table, so calls made on a PermissionHelper
		// peer resolve against the Java PermissionHelper class.
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		// Together with ThresholdType, reports this binding's Java class and managed type to the
		// runtime's peer machinery.
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Used when wrapping a Java object that already exists. transfer says whether this peer
		// takes over ownership of javaReference.
		protected PermissionHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "(Ljava/lang/Object;)V", "")]
		public unsafe PermissionHelper (global::Java.Lang.Object host)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java instance is already bound to this peer, so the
			// constructor skips making a second one.
			if (Handle != IntPtr.Zero)
				return;

			// This creates a local reference that must be freed. The finally block deletes it
			// whether construction succeeds or throws.
			IntPtr native_host = global::Android.Runtime.JNIEnv.ToLocalJniHandle (host);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_host);
				// this.GetType() is passed so that a managed subclass has its own Java type
				// instantiated rather than the abstract base.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/Object;)V", this.GetType (), __args);
				// The peer's handle is bound before FinishCreateInstance, which receives this peer
				// rather than the raw reference.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/Object;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_host);
			}
		}
		#pragma warning disable 0169

		// Delegate cache shared by all instances. GetGetContextHandler fills it on first use and
		// returns the same delegate afterward.
		static Delegate cb_getContext;
		static Delegate GetGetContextHandler ()
		{
			if (cb_getContext == null)
				cb_getContext = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetContext);
			return cb_getContext;
		}

		// Entry point when Java calls getContext on an object that has a managed peer.
		// DoNotTransfer is used because the incoming reference still belongs to the caller. The
		// result goes back to Java as a new local reference.
		static IntPtr n_GetContext (IntPtr jnienv, IntPtr native__this)
		{
			global::Pub.DevRel.EasyPermissionsLib.Helpers.PermissionHelper __this = global::Java.Lang.Object.GetObject<global::Pub.DevRel.EasyPermissionsLib.Helpers.PermissionHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Context);
		}
		#pragma warning restore 0169

		// Abstract, so every managed subclass has to supply it. The Register attribute names
		// GetGetContextHandler, which is how Java calls reach n_GetContext.
		public abstract global::Android.Content.Context Context {
			[Register ("getContext", "()Landroid/content/Context;", "GetGetContextHandler")]
			get;
		}

		#pragma warning disable 0169
		static Delegate cb_getHost;
		static Delegate GetGetHostHandler ()
		{
			if (cb_getHost == null)
				cb_getHost = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetHost);
			return cb_getHost;
		}

		// Java-to-managed path for getHost. It resolves the peer and returns a fresh local
		// reference to whatever the Host property yields, which may be an override.
		static IntPtr n_GetHost (IntPtr jnienv, IntPtr native__this)
		{
			global::Pub.DevRel.EasyPermissionsLib.Helpers.PermissionHelper __this = global::Java.Lang.Object.GetObject<global::Pub.DevRel.EasyPermissionsLib.Helpers.PermissionHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Host);
		}
		#pragma warning restore 0169

		// Calls the Java getHost method virtually. TransferLocalRef hands the returned local
		// reference to the wrapper object, so nothing is left to delete here.
		public unsafe virtual global::Java.Lang.Object Host {
			[Register ("getHost", "()Ljava/lang/Object;", "GetGetHostHandler")]
			get {
				const string __id = "getHost.()Ljava/lang/Object;";
			
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		#pragma warning disable 0169
		static Delegate cb_directRequestPermissions_IarrayLjava_lang_String_;
		static Delegate GetDirectRequestPermissions_IarrayLjava_lang_String_Handler ()
		{
			if (cb_directRequestPermissions_IarrayLjava_lang_String_ == null)
				cb_directRequestPermissions_IarrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr>) n_DirectRequestPermissions_IarrayLjava_lang_String_);
			return cb_directRequestPermissions_IarrayLjava_lang_String_;
		}

		// The Java array is copied into a managed string array before the override runs.
		// Afterwards the elements are copied back, so any changes the override made show up in the
		// Java array. A null array skips the copy-back.
		static void n_DirectRequestPermissions_IarrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int requestCode, IntPtr native_perms)
		{
			global::Pub.DevRel.EasyPermissionsLib.Helpers.PermissionHelper __this = global::Java.Lang.Object.GetObject<global::Pub.DevRel.EasyPermissionsLib.Helpers.PermissionHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string[] perms = (string[]) global::Android.Runtime.JNIEnv.GetArray (native_perms, JniHandleOwnership.DoNotTransfer, typeof (string));
			__this.DirectRequestPermissions (requestCode, perms);
			if (perms != null)
				global::Android.Runtime.JNIEnv.CopyArray (perms, native_perms);
		}
		#pragma warning restore 0169

		[Register ("directRequestPermissions", "(I[Ljava/lang/String;)V", "GetDirectRequestPermissions_IarrayLjava_lang_String_Handler")]
		public abstract void DirectRequestPermissions (int requestCode, params string[] perms);

		// Static factory that lets Java choose the helper for an Activity host. A null host is
		// sent as a zero handle instead of throwing here. The returned object owns the local
		// reference it receives.
		[Register ("newInstance", "(Landroid/app/Activity;)Lpub/devrel/easypermissions/helper/PermissionHelper;", "")]
		public static unsafe global::Pub.DevRel.EasyPermissionsLib.Helpers.PermissionHelper NewInstance (global::Android.App.Activity host)
		{
			const string __id = "newInstance.(Landroid/app/Activity;)Lpub/devrel/easypermissions/helper/PermissionHelper;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((host == null) ? IntPtr.Zero : host.Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return global::Java.Lang.Object.GetObject<global::Pub.DevRel.EasyPermissionsLib.Helpers.PermissionHelper> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Same factory for an AndroidX Fragment host, chosen by overload on the argument's type.
		[Register ("newInstance", "(Landroidx/fragment/app/Fragment;)Lpub/devrel/easypermissions/helper/PermissionHelper;", "")]
		public static unsafe global::Pub.DevRel.EasyPermissionsLib.Helpers.PermissionHelper NewInstance (global::AndroidX.Fragment.App.Fragment host)
		{
			const string __id = "newInstance.(Landroidx/fragment/app/Fragment;)Lpub/devrel/easypermissions/helper/PermissionHelper;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((host == null) ? IntPtr.Zero : host.Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return global::Java.Lang.Object.GetObject<global::Pub.DevRel.EasyPermissionsLib.Helpers.PermissionHelper> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		#pragma warning disable 0169
		static Delegate cb_permissionPermanentlyDenied_Ljava_lang_String_;
		static Delegate GetPermissionPermanentlyDenied_Ljava_lang_String_Handler ()
		{
			if (cb_permissionPermanentlyDenied_Ljava_lang_String_ == null)
				cb_permissionPermanentlyDenied_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_PermissionPermanentlyDenied_Ljava_lang_String_);
			return cb_permissionPermanentlyDenied_Ljava_lang_String_;
		}

		// Converts the Java string to a managed string without taking ownership of it. The answer
		// comes from the possibly overridden managed method.
		static bool n_PermissionPermanentlyDenied_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_perm)
		{
			global::Pub.DevRel.EasyPermissionsLib.Helpers.PermissionHelper __this = global::Java.Lang.Object.GetObject<global::Pub.DevRel.EasyPermissionsLib.Helpers.PermissionHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string perm = global::Android.Runtime.JNIEnv.GetString (native_perm, JniHandleOwnership.DoNotTransfer);
			return __this.PermissionPermanentlyDenied (perm);
		}
		#pragma warning restore 0169

		[Register ("permissionPermanentlyDenied", "(Ljava/lang/String;)Z", "GetPermissionPermanentlyDenied_Ljava_lang_String_Handler")]
		public virtual unsafe bool PermissionPermanentlyDenied (string perm)
		{
			const string __id = "permissionPermanentlyDenied.(Ljava/lang/String;)Z";
		
			IntPtr native_perm = global::Android.Runtime.JNIEnv.NewString (perm);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_perm);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_perm);
			}
		}

		#pragma warning disable 0169
		static Delegate cb_requestPermissions_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIarrayLjava_lang_String_;
		static Delegate GetRequestPermissions_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIarrayLjava_lang_String_Handler ()
		{
			if (cb_requestPermissions_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIarrayLjava_lang_String_ == null)
				cb_requestPermissions_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIarrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, int, int, IntPtr>) n_RequestPermissions_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIarrayLjava_lang_String_);
			return cb_requestPermissions_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIarrayLjava_lang_String_;
		}

		// Unpacks the three strings, the two ints and the array in the same order as the Java
		// signature, then calls the managed method. Array elements are copied back to Java
		// afterward.
		static void n_RequestPermissions_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIarrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_rationale, IntPtr native_positiveButton, IntPtr native_negativeButton, int theme, int requestCode, IntPtr native_perms)
		{
			global::Pub.DevRel.EasyPermissionsLib.Helpers.PermissionHelper __this = global::Java.Lang.Object.GetObject<global::Pub.DevRel.EasyPermissionsLib.Helpers.PermissionHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string rationale = global::Android.Runtime.JNIEnv.GetString (native_rationale, JniHandleOwnership.DoNotTransfer);
			string positiveButton = global::Android.Runtime.JNIEnv.GetString (native_positiveButton, JniHandleOwnership.DoNotTransfer);
			string negativeButton = global::Android.Runtime.JNIEnv.GetString (native_negativeButton, JniHandleOwnership.DoNotTransfer);
			string[] perms = (string[]) global::Android.Runtime.JNIEnv.GetArray (native_perms, JniHandleOwnership.DoNotTransfer, typeof (string));
			__this.RequestPermissions (rationale, positiveButton, negativeButton, theme, requestCode, perms);
			if (perms != null)
				global::Android.Runtime.JNIEnv.CopyArray (perms, native_perms);
		}
		#pragma warning restore 0169

		[Register ("requestPermissions", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;II[Ljava/lang/String;)V", "GetRequestPermissions_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIarrayLjava_lang_String_Handler")]
		public virtual unsafe void RequestPermissions (string rationale, string positiveButton, string negativeButton, int theme, int requestCode, params string[] perms)
		{
			const string __id = "requestPermissions.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;II[Ljava/lang/String;)V";
		
			IntPtr native_rationale = global::Android.Runtime.JNIEnv.NewString (rationale);
			IntPtr native_positiveButton = global::Android.Runtime.JNIEnv.NewString (positiveButton);
			IntPtr native_negativeButton = global::Android.Runtime.JNIEnv.NewString (negativeButton);
			IntPtr native_perms = global::Android.Runtime.JNIEnv.NewArray (perms);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (native_rationale);
				__args [1] = new JniArgumentValue (native_positiveButton);
				__args [2] = new JniArgumentValue (native_negativeButton);
				__args [3] = new JniArgumentValue (theme);
				__args [4] = new JniArgumentValue (requestCode);
				__args [5] = new JniArgumentValue (native_perms);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_rationale);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_positiveButton);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_negativeButton);
				// Array elements are copied back into perms only when both the managed array and
				// its Java copy exist. The Java copy is then deleted; with a null perms there is
				// nothing to copy back.
				if (perms != null) {
					if (native_perms != IntPtr.Zero) {
						global::Android.Runtime.JNIEnv.CopyArray (native_perms, perms);
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_perms);
					}
				}
			}
		}

		#pragma warning disable 0169
		static Delegate cb_shouldShowRequestPermissionRationale_Ljava_lang_String_;
		static Delegate GetShouldShowRequestPermissionRationale_Ljava_lang_String_Handler ()
		{
			if (cb_shouldShowRequestPermissionRationale_Ljava_lang_String_ == null)
				cb_shouldShowRequestPermissionRationale_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_ShouldShowRequestPermissionRationale_Ljava_lang_String_);
			return cb_shouldShowRequestPermissionRationale_Ljava_lang_String_;
		}

		// Lets Java ask the managed implementation whether a rationale should be shown for one
		// permission. The string is read without taking ownership.
		static bool n_ShouldShowRequestPermissionRationale_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_perm)
		{
			global::Pub.DevRel.EasyPermissionsLib.Helpers.PermissionHelper __this = global::Java.Lang.Object.GetObject<global::Pub.DevRel.EasyPermissionsLib.Helpers.PermissionHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string perm = global::Android.Runtime.JNIEnv.GetString (native_perm, JniHandleOwnership.DoNotTransfer);
			return __this.ShouldShowRequestPermissionRationale (perm);
		}
		#pragma warning restore 0169

		[Register ("shouldShowRequestPermissionRationale", "(Ljava/lang/String;)Z", "GetShouldShowRequestPermissionRationale_Ljava_lang_String_Handler")]
		public abstract bool ShouldShowRequestPermissionRationale (string perm);

		#pragma warning disable 0169
		static Delegate cb_showRequestPermissionRationale_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIarrayLjava_lang_String_;
		static Delegate GetShowRequestPermissionRationale_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIarrayLjava_lang_String_Handler ()
		{
			if (cb_showRequestPermissionRationale_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIarrayLjava_lang_String_ == null)
				cb_showRequestPermissionRationale_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIarrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, int, int, IntPtr>) n_ShowRequestPermissionRationale_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIarrayLjava_lang_String_);
			return cb_showRequestPermissionRationale_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIarrayLjava_lang_String_;
		}

		// Same unpacking order as the requestPermissions callback, but it dispatches to the
		// abstract ShowRequestPermissionRationale.
		static void n_ShowRequestPermissionRationale_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIarrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_rationale, IntPtr native_positiveButton, IntPtr native_negativeButton, int theme, int requestCode, IntPtr native_perms)
		{
			global::Pub.DevRel.EasyPermissionsLib.Helpers.PermissionHelper __this = global::Java.Lang.Object.GetObject<global::Pub.DevRel.EasyPermissionsLib.Helpers.PermissionHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string rationale = global::Android.Runtime.JNIEnv.GetString (native_rationale, JniHandleOwnership.DoNotTransfer);
			string positiveButton = global::Android.Runtime.JNIEnv.GetString (native_positiveButton, JniHandleOwnership.DoNotTransfer);
			string negativeButton = global::Android.Runtime.JNIEnv.GetString (native_negativeButton, JniHandleOwnership.DoNotTransfer);
			string[] perms = (string[]) global::Android.Runtime.JNIEnv.GetArray (native_perms, JniHandleOwnership.DoNotTransfer, typeof (string));
			__this.ShowRequestPermissionRationale (rationale, positiveButton, negativeButton, theme, requestCode, perms);
			if (perms != null)
				global::Android.Runtime.JNIEnv.CopyArray (perms, native_perms);
		}
		#pragma warning restore 0169

		[Register ("showRequestPermissionRationale", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;II[Ljava/lang/String;)V", "GetShowRequestPermissionRationale_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIarrayLjava_lang_String_Handler")]
		public abstract void ShowRequestPermissionRationale (string rationale, string positiveButton, string negativeButton, int theme, int requestCode, params string[] perms);

		#pragma warning disable 0169
		static Delegate cb_somePermissionDenied_arrayLjava_lang_String_;
		static Delegate GetSomePermissionDenied_arrayLjava_lang_String_Handler ()
		{
			if (cb_somePermissionDenied_arrayLjava_lang_String_ == null)
				cb_somePermissionDenied_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_SomePermissionDenied_arrayLjava_lang_String_);
			return cb_somePermissionDenied_arrayLjava_lang_String_;
		}

		// The result is stored first so the copy-back of array elements to Java can run before
		// returning.
		static bool n_SomePermissionDenied_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_perms)
		{
			global::Pub.DevRel.EasyPermissionsLib.Helpers.PermissionHelper __this = global::Java.Lang.Object.GetObject<global::Pub.DevRel.EasyPermissionsLib.Helpers.PermissionHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string[] perms = (string[]) global::Android.Runtime.JNIEnv.GetArray (native_perms, JniHandleOwnership.DoNotTransfer, typeof (string));
			bool __ret = __this.SomePermissionDenied (perms);
			if (perms != null)
				global::Android.Runtime.JNIEnv.CopyArray (perms, native_perms);
			return __ret;
		}
		#pragma warning restore 0169

		[Register ("somePermissionDenied", "([Ljava/lang/String;)Z", "GetSomePermissionDenied_arrayLjava_lang_String_Handler")]
		public virtual unsafe bool SomePermissionDenied (params string[] perms)
		{
			const string __id = "somePermissionDenied.([Ljava/lang/String;)Z";
		
			IntPtr native_perms = global::Android.Runtime.JNIEnv.NewArray (perms);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_perms);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
				if (perms != null) {
					if (native_perms != IntPtr.Zero) {
						global::Android.Runtime.JNIEnv.CopyArray (native_perms, perms);
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_perms);
					}
				}
			}
		}

		#pragma warning disable 0169
		static Delegate cb_somePermissionPermanentlyDenied_Ljava_util_List_;
		static Delegate GetSomePermissionPermanentlyDenied_Ljava_util_List_Handler ()
		{
			if (cb_somePermissionPermanentlyDenied_Ljava_util_List_ == null)
				cb_somePermissionPermanentlyDenied_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_SomePermissionPermanentlyDenied_Ljava_util_List_);
			return cb_somePermissionPermanentlyDenied_Ljava_util_List_;
		}

		static bool n_SomePermissionPermanentlyDenied_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_perms)
		{
			global::Pub.DevRel.EasyPermissionsLib.Helpers.PermissionHelper __this = global::Java.Lang.Object.GetObject<global::Pub.DevRel.EasyPermissionsLib.Helpers.PermissionHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming java.util.List as a managed IList<string> without taking
			// ownership of the caller's reference.
			global::System.Collections.Generic.IList<string> perms = global::Android.Runtime.JavaList<string>.FromJniHandle (native_perms, JniHandleOwnership.DoNotTransfer);
			return __this.SomePermissionPermanentlyDenied (perms);
		}
		#pragma warning restore 0169

		[Register ("somePermissionPermanentlyDenied", "(Ljava/util/List;)Z", "GetSomePermissionPermanentlyDenied_Ljava_util_List_Handler")]
		public virtual unsafe bool SomePermissionPermanentlyDenied (global::System.Collections.Generic.IList<string> perms)
		{
			const string __id = "somePermissionPermanentlyDenied.(Ljava/util/List;)Z";
		
			IntPtr native_perms = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (perms);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_perms);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_perms);
			}
		}
	}
	
	/// <summary>
	/// Peer used for Java instances whose concrete class has no managed subclass. It implements
	/// each abstract member by calling the Java implementation.
	/// </summary>
	[global::Android.Runtime.Register ("pub/devrel/easypermissions/helper/PermissionHelper", DoNotGenerateAcw=true)]
	internal class PermissionHelperInvoker : PermissionHelper {
		
		public PermissionHelperInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Its own member table, keyed to the same Java class but bound to the invoker type. The
		/// new modifier hides the base table.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new JniPeerMembers ("pub/devrel/easypermissions/helper/PermissionHelper", typeof (PermissionHelperInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
	
		public unsafe override global::Android.Content.Context Context {
			[Register ("getContext", "()Landroid/content/Context;", "GetGetContextHandler")]
			get {
				const string __id = "getContext.()Landroid/content/Context;";
			
				// InvokeAbstractObjectMethod always dispatches to the Java object's own
				// getContext, because the invoker has no managed body to run.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	
		[Register ("directRequestPermissions", "(I[Ljava/lang/String;)V", "GetDirectRequestPermissions_IarrayLjava_lang_String_Handler")]
		public unsafe override void DirectRequestPermissions (int requestCode, params string[] perms)
		{
			const string __id = "directRequestPermissions.(I[Ljava/lang/String;)V";
		
			// Java copy of perms, freed in the finally block after its elements are copied back.
			IntPtr native_perms = global::Android.Runtime.JNIEnv.NewArray (perms);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (requestCode);
				__args [1] = new JniArgumentValue (native_perms);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				if (perms != null) {
					if (native_perms != IntPtr.Zero) {
						global::Android.Runtime.JNIEnv.CopyArray (native_perms, perms);
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_perms);
					}
					// Keeps the managed array reachable until the copy-back above has finished.
					GC.KeepAlive (perms);
				}
			}
		}
	
		[Register ("shouldShowRequestPermissionRationale", "(Ljava/lang/String;)Z", "GetShouldShowRequestPermissionRationale_Ljava_lang_String_Handler")]
		public unsafe override bool ShouldShowRequestPermissionRationale (string perm)
		{
			const string __id = "shouldShowRequestPermissionRationale.(Ljava/lang/String;)Z";
		
			IntPtr native_perm = global::Android.Runtime.JNIEnv.NewString (perm);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_perm);
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_perm);
			}
		}
	
		[Register ("showRequestPermissionRationale", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;II[Ljava/lang/String;)V", "GetShowRequestPermissionRationale_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIarrayLjava_lang_String_Handler")]
		public unsafe override void ShowRequestPermissionRationale (string rationale, string positiveButton, string negativeButton, int theme, int requestCode, params string[] perms)
		{
			const string __id = "showRequestPermissionRationale.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;II[Ljava/lang/String;)V";
		
			// These three strings and the array are each freed in finally. Only perms, when both
			// it and its Java copy exist, gets its elements copied back.
			IntPtr native_rationale = global::Android.Runtime.JNIEnv.NewString (rationale);
			IntPtr native_positiveButton = global::Android.Runtime.JNIEnv.NewString (positiveButton);
			IntPtr native_negativeButton = global::Android.Runtime.JNIEnv.NewString (negativeButton);
			IntPtr native_perms = global::Android.Runtime.JNIEnv.NewArray (perms);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (native_rationale);
				__args [1] = new JniArgumentValue (native_positiveButton);
				__args [2] = new JniArgumentValue (native_negativeButton);
				__args [3] = new JniArgumentValue (theme);
				__args [4] = new JniArgumentValue (requestCode);
				__args [5] = new JniArgumentValue (native_perms);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_rationale);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_positiveButton);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_negativeButton);
				if (perms != null) {
					if (native_perms != IntPtr.Zero) {
						global::Android.Runtime.JNIEnv.CopyArray (native_perms, perms);
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_perms);
					}
					GC.KeepAlive (perms);
				}
			}
		}
	
	}
}
