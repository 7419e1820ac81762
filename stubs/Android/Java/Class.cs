// Stand-in for java.lang.Class as Mono.Android shows it (Object.Class.Name): the Java name of a managed
// class is its [Activity(Name=...)] when it gives one, otherwise its full name.
using System.Reflection;

namespace Java.Lang
{
    public sealed partial class Class : Object
    {
        readonly System.Type type;
        internal Class(System.Type type) { this.type = type; }
        public string Name => type.GetCustomAttribute<Android.App.ActivityAttribute>()?.Name ?? type.FullName;
    }

    public partial class Object
    {
        /// <summary>Not data: JSON of a model leaves it out.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public Class Class => new Class(GetType());
    }
}
