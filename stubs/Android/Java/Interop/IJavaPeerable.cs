// Stand-in for Java.Interop.IJavaPeerable: a managed peer of a Java object.
namespace Java.Interop
{
    public partial interface IJavaPeerable
    {
        JniObjectReference PeerReference { get; }
    }
}
