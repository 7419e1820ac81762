// Stand-in for Java.Lang.Annotation.ElementType: where a Java annotation may stand.
namespace Java.Lang.Annotation
{
    public enum ElementType { Type, Field, Method, Parameter, Constructor, LocalVariable, AnnotationType, Package, TypeParameter, TypeUse }
}
