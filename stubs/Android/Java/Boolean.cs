// Stand-in for Java.Lang.Boolean: the boxed boolean the app passes to Android setters.
namespace Java.Lang
{
    public sealed partial class Boolean : Object
    {
        public static readonly Boolean True = new Boolean(true);
        public Boolean(bool value) : base(value) { }
        public bool BooleanValue() => (bool)Value;
    }
}
