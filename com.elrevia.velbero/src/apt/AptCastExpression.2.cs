/*
 * A cast is modeled as a unary expression with one extra flag, isImplicitCast.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptUnaryExpression;")]
    [JavaInterface]
    public interface AptCastExpression : AptUnaryExpression
    {
        bool isImplicitCast();
    }
}
