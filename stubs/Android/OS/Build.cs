// Stand-in for Android.OS.Build (Mono.Android): the console plays a phone on Android 13.
namespace Android.OS
{
    public enum BuildVersionCodes { Lollipop = 21, M = 23, N = 24, O = 26, P = 28, Q = 29, R = 30, S = 31, Tiramisu = 33 }

    public static partial class Build
    {
        public static string Manufacturer => "PelteLin";
        public static string Model => "Console Phone";

        public static partial class VERSION
        {
            public static string Release => "13";
            public static string Sdk => ((int)SdkInt).ToString();
            /// <summary>
            /// Fixed at Tiramisu here; Android reports the device's API level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
        }
    }
}
