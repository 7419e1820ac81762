// Stand-in for the Java VM behind Java.Interop.JniRuntime. A Java class is the managed type registered
// under its JNI name without DoNotGenerateAcw (a Java library's replacement, loaded through the binding's
// JavaLibraryAttribute); a call by "name.signature" runs that class's member registered with the name and
// signature, or, on a managed object, goes through the member's connector as the Android runtime does.
// The bindings' type registrations are called when their assembly is loaded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace Java.Interop
{
    public static partial class JniRuntime
    {
        static readonly object gate = new object();
        static bool initialized;
        static readonly HashSet<Assembly> seen = new HashSet<Assembly>();
        static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>();
        static readonly Dictionary<string, JniType> types = new Dictionary<string, JniType>();
        static readonly ConditionalWeakTable<object, Java.Lang.Object> peers = new ConditionalWeakTable<object, Java.Lang.Object>();
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

        public static void Initialize()
        {
            lock (gate) { if (initialized) return; initialized = true; }
            AppDomain.CurrentDomain.AssemblyLoad += (s, e) => Loaded(e.LoadedAssembly);
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies()) Loaded(a);
        }

        static void Loaded(Assembly a)
        {
            lock (gate) if (a.IsDynamic || !seen.Add(a)) return;
            foreach (var lib in a.GetCustomAttributes<JavaLibraryAttribute>())
            {
                if (AppDomain.CurrentDomain.GetAssemblies().Any(x => x.GetName().Name == lib.AssemblyName)) continue;
                var path = Path.Combine(Path.GetDirectoryName(a.Location), lib.AssemblyName + ".dll");
                if (File.Exists(path)) Loaded(Assembly.LoadFrom(path));
            }
            a.GetType("Java.Interop.__TypeRegistrations")?.GetMethod("RegisterPackages", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)?.Invoke(null, null);
        }

        public static string RegisteredName(Type t)
        {
            for (; t != null; t = t.BaseType) { var r = t.GetCustomAttribute<RegisterAttribute>(false); if (r != null) return r.Name; }
            return null;
        }

        /// <summary>The Java side of a Java class.</summary>
        public static Type FindClass(string name)
        {
            Initialize();
            lock (gate) if (classes.TryGetValue(name, out var known)) return known;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && (a.GetName().Name == "Mono.Android" || a.GetReferencedAssemblies().Any(r => r.Name == "Mono.Android"))))
            {
                Type[] ts;
                try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException ex) { ts = ex.Types.Where(t => t != null).ToArray(); }
                foreach (var t in ts)
                {
                    var r = t.IsInterface ? null : t.GetCustomAttribute<RegisterAttribute>(false);
                    if (r == null || r.Name != name || r.DoNotGenerateAcw) continue;
                    lock (gate) classes[name] = t;
                    return t;
                }
            }
            // JNI's FindClass returns NULL and leaves a NoClassDefFoundError pending in Java; here
            // a managed InvalidOperationException is thrown at once.
            throw new InvalidOperationException("java.lang.NoClassDefFoundError: " + name);
        }

        /// <summary>The Java classes and interfaces of a Java object, its own class first.</summary>
        public static IEnumerable<string> ClassNames(object o)
        {
            for (var t = o.GetType(); t != null; t = t.BaseType) { var r = t.GetCustomAttribute<RegisterAttribute>(false); if (r != null) yield return r.Name; }
            foreach (var i in o.GetType().GetInterfaces()) { var r = i.GetCustomAttribute<RegisterAttribute>(false); if (r != null) yield return r.Name; }
            if (o is string) yield return "java/lang/String";
            yield return "java/lang/Object";
        }

        public static JniType ClassOf(object o)
        {
            string name = ClassNames(o).First();
            lock (gate) return types.TryGetValue(name, out var t) ? t : types[name] = new JniType(name);
        }

        public static bool IsInstanceOf(object o, string className) => o != null && ClassNames(o).Contains(className);

        // ---- peers ----
        internal static void AddPeer(object javaObject, Java.Lang.Object peer) { lock (peers) peers.AddOrUpdate(javaObject, peer); }

        /// <summary>The managed object for a handle: a managed object itself, its peer, or a new wrapper of the type the registrations map.</summary>
        public static object GetObject(IntPtr handle, JniHandleOwnership transfer, Type wanted)
        {
            if (handle == IntPtr.Zero) return null;
            var target = JNIEnv.Target(handle);
            object found = null;
            if (wanted.IsInstanceOfType(target)) found = target;
            else lock (peers) if (peers.TryGetValue(target, out var p)) found = p;
            if (found == null && !(target is Java.Lang.Object) && Type.GetTypeCode(target.GetType()) != TypeCode.Object && wanted.IsAssignableFrom(typeof(Java.Lang.Object)))
                found = new Java.Lang.Object(target);
            if (found != null)
            {
                if (transfer != JniHandleOwnership.DoNotTransfer) JNIEnv.DeleteLocalRef(handle);
                return found;
            }
            var type = TypeManager.GetJavaToManagedType(target, wanted);
            return Activator.CreateInstance(type, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { handle, transfer }, null);
        }

        // ---- calls ----
        static List<string> Parameters(string signature)
        {
            var list = new List<string>();
            int i = signature.IndexOf('(') + 1;
            while (signature[i] != ')')
            {
                int start = i;
                while (signature[i] == '[') i++;
                i = signature[i] == 'L' ? signature.IndexOf(';', i) + 1 : i + 1;
                list.Add(signature.Substring(start, i - start));
            }
            return list;
        }

        /// <summary>The Java values of JNI arguments, read by the signature.</summary>
        public static unsafe object[] Arguments(string signature, JValue* args)
        {
            var ps = Parameters(signature);
            var values = new object[ps.Count];
            // Only Z, I, B, C, S and J are read as numbers. Float (F) and double (D) parameters
            // fall to the object branch and are read as a handle, unlike JNI's jvalue, which holds
            // them in its f and d members.
            for (int i = 0; i < ps.Count; i++)
                values[i] = ps[i][0] switch
                {
                    'Z' => args[i].z,
                    'I' or 'B' or 'C' or 'S' => args[i].i,
                    'J' => args[i].j,
                    _ => JNIEnv.Target(args[i].l),
                };
            return values;
        }

        static (MethodBase method, RegisterAttribute register)? Find(Type type, string name, string signature, bool constructor)
        {
            for (var t = type; t != null; t = t.BaseType)
                foreach (var m in constructor ? (IEnumerable<MethodBase>)t.GetConstructors(All) : t.GetMethods(All))
                {
                    var r = m.GetCustomAttribute<RegisterAttribute>(false);
                    if (r != null && r.Name == name && r.Signature == signature) return (m, r);
                }
            if (!constructor)
                foreach (var i in type.GetInterfaces())
                    foreach (var m in i.GetMethods())
                    {
                        var r = m.GetCustomAttribute<RegisterAttribute>(false);
                        if (r != null && r.Name == name && r.Signature == signature) return (m, r);
                    }
            return null;
        }

        static Exception NoSuchMethod(string className, string name, string signature) => new InvalidOperationException("java.lang.NoSuchMethodError: " + className + "." + name + signature);

        static object Run(MethodBase m, object target, object[] args)
        {
            try { return m is ConstructorInfo c ? c.Invoke(args) : m.Invoke(target, args); }
            catch (TargetInvocationException ex) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); throw; }
        }

        public static object Construct(Type javaClass, string signature, object[] args)
        {
            var found = Find(javaClass, ".ctor", signature, true) ?? throw NoSuchMethod(javaClass.Name, "<init>", signature);
            return Run(found.method, null, args);
        }

        public static object InvokeStatic(Type javaClass, string name, string signature, object[] args)
        {
            var found = Find(javaClass, name, signature, false) ?? throw NoSuchMethod(javaClass.Name, name, signature);
            return Run(found.method, null, args);
        }

        /// <summary>Calls a method of a Java object by name and signature, with Java values.</summary>
        public static object Invoke(object target, string name, string signature, params object[] args)
        {
            if (target == null) throw new NullReferenceException("java.lang.NullPointerException: " + name + signature + " on a null object");
            var found = Find(target.GetType(), name, signature, false) ?? throw NoSuchMethod(ClassNames(target).First(), name, signature);
            var (m, r) = found;
            if (string.IsNullOrEmpty(r.Connector)) return Run(m, target, args);
            return Connect(m, r.Connector, target, signature, args);
        }

        /// <summary>A Java call into a managed object: the connector's handler marshals it as the Android runtime does.</summary>
        static object Connect(MethodBase m, string connector, object target, string signature, object[] args)
        {
            int colon = connector.IndexOf(':');
            var holder = colon < 0 ? m.DeclaringType : Type.GetType(connector.Substring(colon + 1).Replace('/', '+'), true);
            string handler = colon < 0 ? connector : connector.Substring(0, colon);
            var d = (Delegate)holder.GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).Invoke(null, null);
            var locals = new List<IntPtr>();
            IntPtr Local(object o) { var h = JNIEnv.NewRef(o); locals.Add(h); return h; }
            var raw = new object[args.Length + 2];
            // The JNIEnv pointer of a native callback is passed as zero, unlike the Android
            // runtime, which gives the calling thread's JNIEnv; a handler that uses it gets
            // nothing.
            raw[0] = IntPtr.Zero;
            raw[1] = Local(target);
            for (int i = 0; i < args.Length; i++) raw[i + 2] = args[i] is int || args[i] is bool || args[i] is long ? args[i] : Local(args[i]);
            try
            {
                var result = d.DynamicInvoke(raw);
                if (result is IntPtr h) { var o = JNIEnv.Target(h); JNIEnv.DeleteLocalRef(h); return o; }
                return result;
            }
            catch (TargetInvocationException ex) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); throw; }
            finally { foreach (var h in locals) JNIEnv.DeleteLocalRef(h); }
        }
    }
}
