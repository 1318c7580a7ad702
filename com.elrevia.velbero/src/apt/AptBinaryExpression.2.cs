/*
 * A binary expression adds left and right operand getters to the general AptExpression contract.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptExpression;")]
    [JavaInterface]
    public interface AptBinaryExpression : AptExpression
    {
        AptExpression getLeftOperand();

        AptExpression getRightOperand();
    }
}
