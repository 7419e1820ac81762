// Part of the Android stand-in: plays the Java library (.aar/.jar) a binding packs. The binding's build
// names the assembly that holds the library's Java side; the runtime loads it from beside the binding.
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed partial class JavaLibraryAttribute : Attribute
    {
        public JavaLibraryAttribute(string assemblyName) { AssemblyName = assemblyName; }
        public string AssemblyName { get; }
    }
}
