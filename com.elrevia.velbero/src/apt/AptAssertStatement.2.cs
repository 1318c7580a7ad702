/*
 * An assert statement exposes its condition, its argument expression and an AptMethod from
 * getAssertionErrorConstructor.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptStatement;")]
    [JavaInterface]
    public interface AptAssertStatement : AptStatement
    {
        AptExpression getCondition();

        AptExpression getArgument();

        AptMethod getAssertionErrorConstructor();
    }
}
