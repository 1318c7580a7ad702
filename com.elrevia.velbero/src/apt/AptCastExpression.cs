//
// class com.elrevia.velbero.apt.AptCastExpression
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Unary expression node that adds a single boolean query; everything else it offers comes from
    /// AptUnaryExpression.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterface]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptUnaryExpression;")]
    public interface AptCastExpression : com.elrevia.velbero.apt.AptUnaryExpression
    {
        bool isImplicitCast();
    }

} // end of namespace com.elrevia.velbero.apt
