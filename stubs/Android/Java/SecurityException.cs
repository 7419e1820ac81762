// Stand-in for Java.Lang.SecurityException (Mono.Android): what Android throws when the app lacks a permission.
namespace Java.Lang
{
    public partial class SecurityException : System.Exception
    {
        public SecurityException(string message) : base(message) { }
    }
}
