/*
 * A conditional expression exposes its test expression and the expressions given for the true and
 * false outcomes.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptExpression;")]
    [JavaInterface]
    public interface AptConditionalExpression : AptExpression
    {
        AptExpression getTestExpression();

        AptExpression getTrueExpression();

        AptExpression getFalseExpression();
    }
}
