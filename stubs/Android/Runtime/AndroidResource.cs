// Stand-in for Android.Resource (Mono.Android): the framework layout ids the app's spinners use.
namespace Android
{
    public partial class Resource
    {
        public partial class Layout
        {
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
        }
    }
}
