// Stand-in for types of Mono.Android/AndroidX whose namespaces Unit/Add.RelayAndIRForms.cs and
// Unit/Add.Save.cs import but use nothing from: the types only make the namespaces exist
// (Android.Database, Android.InputMethodServices).
namespace Android.Database
{
    public partial interface ICursor { }
}

namespace Android.InputMethodServices
{
    public partial class InputMethodService : Java.Lang.Object { }
}
