/*
 * An if statement exposes its condition and its then and else statements.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptStatement;")]
    [JavaInterface]
    public interface AptIfStatement : AptStatement
    {
        AptExpression getCondition();

        AptStatement getThenStatement();

        AptStatement getElseStatement();
    }
}
