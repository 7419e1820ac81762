// Stand-in for Java.Lang.Annotation.RetentionPolicy: how long a Java annotation is kept.
namespace Java.Lang.Annotation
{
    public enum RetentionPolicy { Source, Class, Runtime }
}
