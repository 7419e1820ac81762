// Stand-in for the SettingsAlarm Android library (not in these sources): its generated Resource class
// with the raw alarm sound the app's notifications play (a resource id only; the console shows the uri).
namespace SettingsAlarm
{
    public partial class Resource
    {
        public partial class Raw
        {
            // aapt resource value: 0x7f120100
            public const int siren_01 = 2131820800;
        }
    }
}
