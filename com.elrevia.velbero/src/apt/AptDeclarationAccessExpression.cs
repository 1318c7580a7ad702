//
// class com.elrevia.velbero.apt.AptDeclarationAccessExpression
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Access expression that adds a target expression on top of the reference expression and
    /// referenced declaration it inherits from AptAccessExpression.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterface]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptAccessExpression;")]
    public interface AptDeclarationAccessExpression : com.elrevia.velbero
        .apt.AptAccessExpression
    {
        AptExpression getTarget();
    }

} // end of namespace com.elrevia.velbero.apt
