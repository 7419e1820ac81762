// Stand-in for Java.Lang.Object of Mono.Android: a managed object that may also wrap a plain value
// (a string put into View.Tag, a number into a Bundle), with the conversions the app's code uses.
using System;

namespace Java.Lang
{
    public partial class Object : IDisposable
    {
        /// <summary>The plain value this object wraps, or null for a derived object.</summary>
        public object Value { get; protected set; }

        public Object() { }
        public Object(object value) { Value = value; }

        public IntPtr Handle { get => PeerHandle; set => handle = value; }

        public static Object Wrap(object value)
        {
            if (value == null) return null;
            if (value is Object o) return o;
            return new Object(value);
        }
        public static object Unwrap(Object o) => o == null ? null : (o.Value ?? o);

        public static implicit operator Object(string s) => s == null ? null : new Object(s);
        public static implicit operator Object(int i) => new Object(i);
        public static explicit operator string(Object o) => o == null ? null : (o.Value != null ? o.Value.ToString() : o.ToString());

        public override string ToString() => Value != null ? Value.ToString() : base.ToString();
        public override bool Equals(object obj)
        {
            if (Value != null && obj is Object other && other.Value != null) return Value.Equals(other.Value);
            return base.Equals(obj);
        }
        public override int GetHashCode() => Value != null ? Value.GetHashCode() : base.GetHashCode();

        public virtual void Dispose() { }
    }
}
