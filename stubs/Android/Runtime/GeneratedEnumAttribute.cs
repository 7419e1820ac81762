// Stand-in for Android.Runtime.GeneratedEnumAttribute of Mono.Android: marks an int of the Java API bound as an enum.
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed partial class GeneratedEnumAttribute : Attribute { }
}
