// Stand-in for Android.Icu.Text.CaseMap: Unit/Add.cs imports its static members (`using static`) and calls none.
namespace Android.Icu.Text
{
    public partial class CaseMap : Java.Lang.Object { }
}
