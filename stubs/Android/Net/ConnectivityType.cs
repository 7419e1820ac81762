// Stand-in for Android.Net.ConnectivityType (Mono.Android): the network kinds, with Android's values.
namespace Android.Net
{
    public enum ConnectivityType { Mobile = 0, Wifi = 1, Bluetooth = 7, Dummy = 8, Ethernet = 9, Vpn = 17 }
}
