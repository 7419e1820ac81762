// Stand-in for Java.Interop.JniPeerMembers: a bound Java class's constructors and methods, called by
// "name.signature" on the Java side registered for the class (see JniRuntime).
using System;
using Android.Runtime;

namespace Java.Interop
{
    public partial class JniPeerMembers
    {
        JniType type;

        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            InstanceMethods = new JniInstanceMethods(this);
            StaticMethods = new JniStaticMethods(this);
            JniRuntime.Initialize();
        }

        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType => type ??= new JniType(JniPeerTypeName);
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticMethods StaticMethods { get; }

        static (string name, string signature) Split(string id)
        {
            int dot = id.IndexOf('.');
            return (id.Substring(0, dot), id.Substring(dot + 1));
        }

        public sealed partial class JniInstanceMethods
        {
            readonly JniPeerMembers members;
            internal JniInstanceMethods(JniPeerMembers members) { this.members = members; }

            /// <summary>Creates the Java object of the type's Java class with the constructor of this signature.</summary>
            public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
            {
                // The Java constructor runs here in full, so FinishCreateInstance has nothing left
                // to do; in Java.Interop, StartCreateInstance may only allocate the object, and
                // FinishCreateInstance then runs the constructor.
                var javaClass = JniRuntime.FindClass(JniRuntime.RegisteredName(declaringType) ?? members.JniPeerTypeName);
                var o = JniRuntime.Construct(javaClass, constructorSignature, JniRuntime.Arguments(constructorSignature, (JValue*)parameters));
                return new JniObjectReference(JNIEnv.NewRef(o));
            }

            /// <summary>Ends the creation: the peer was joined to its Java object by SetHandle.</summary>
            public unsafe void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }

            unsafe object Call(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                var (name, signature) = Split(encodedMember);
                return JniRuntime.Invoke(JNIEnv.Target(self.PeerReference.Handle), name, signature, JniRuntime.Arguments(signature, (JValue*)parameters));
            }

            public unsafe JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => new JniObjectReference(JNIEnv.NewRef(Call(encodedMember, self, parameters)));
            public unsafe JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => new JniObjectReference(JNIEnv.NewRef(Call(encodedMember, self, parameters)));
            /// <summary>
            /// Unlike a nonvirtual JNI call, which runs the declaring class's implementation, this
            /// goes through Call, and Call searches from the target's own type down, so an override
            /// in a subclass wins.
            /// </summary>
            public unsafe JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => new JniObjectReference(JNIEnv.NewRef(Call(encodedMember, self, parameters)));
            public unsafe bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (bool)Call(encodedMember, self, parameters);
            public unsafe bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (bool)Call(encodedMember, self, parameters);
            public unsafe void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Call(encodedMember, self, parameters);
            public unsafe void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Call(encodedMember, self, parameters);
        }

        public sealed partial class JniStaticMethods
        {
            readonly JniPeerMembers members;
            internal JniStaticMethods(JniPeerMembers members) { this.members = members; }

            unsafe object Call(string encodedMember, JniArgumentValue* parameters)
            {
                var (name, signature) = Split(encodedMember);
                return JniRuntime.InvokeStatic(JniRuntime.FindClass(members.JniPeerTypeName), name, signature, JniRuntime.Arguments(signature, (JValue*)parameters));
            }

            public unsafe bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters) => (bool)Call(encodedMember, parameters);
            public unsafe void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters) => Call(encodedMember, parameters);
            public unsafe JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => new JniObjectReference(JNIEnv.NewRef(Call(encodedMember, parameters)));
        }
    }
}
