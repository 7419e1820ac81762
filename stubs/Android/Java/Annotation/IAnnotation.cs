// Stand-in for Java.Lang.Annotation.IAnnotation: the interface every Java annotation type binds to.
namespace Java.Lang.Annotation
{
    public partial interface IAnnotation : Android.Runtime.IJavaObject { }
}
