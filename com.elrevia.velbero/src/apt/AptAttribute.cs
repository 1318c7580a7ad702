//
// class com.elrevia.velbero.apt.AptAttribute
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Object node that pairs an AptClass with an array of expressions. AptDeclaration returns
    /// arrays of this type from getAttributes.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptObject;")]
    [com.ms.vjsharp.cor.JavaInterface]
    public interface AptAttribute : com.elrevia.velbero.apt.AptObject
    {
        AptClass getAttributeClass();
        AptExpression[] getParameters();
    }

} // end of namespace com.elrevia.velbero.apt
