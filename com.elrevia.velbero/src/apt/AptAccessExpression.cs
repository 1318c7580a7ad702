//
// class com.elrevia.velbero.apt.AptAccessExpression
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Expression node that yields a further expression and a declaration. The array access and
    /// declaration access interfaces both extend it.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptExpression;")]
    [com.ms.vjsharp.cor.JavaInterface]
    public interface AptAccessExpression : com.elrevia.velbero.apt.AptExpression
    {
        AptExpression getReference();
        AptDeclaration getReferencedDeclaration();
    }

} // end of namespace com.elrevia.velbero.apt
