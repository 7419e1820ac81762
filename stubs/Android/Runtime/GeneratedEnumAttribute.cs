// Stand-in for Android.Runtime.GeneratedEnumAttribute (marks a bound enum parameter; no behaviour).
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed partial class GeneratedEnumAttribute : Attribute { }
}
