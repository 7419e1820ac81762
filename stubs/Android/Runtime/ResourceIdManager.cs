// Stand-in for Android.Runtime.ResourceIdManager: resource ids are the app's own consts here.
namespace Android.Runtime
{
    public static partial class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}
