/*
 * An expression statement wraps one AptExpression, which getExpression returns.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptStatement;")]
    [JavaInterface]
    public interface AptExpressionStatement : AptStatement
    {
        AptExpression getExpression();
    }
}
