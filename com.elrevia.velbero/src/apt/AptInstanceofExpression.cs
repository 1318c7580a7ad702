/*
 * An instanceof expression pairs the tested expression with the AptType it is checked against.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptExpression;")]
    [JavaInterface]
    public interface AptInstanceofExpression : AptExpression
    {
        AptType getCheckedType();

        AptExpression getExpression();
    }
}
