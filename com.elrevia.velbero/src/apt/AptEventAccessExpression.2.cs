/*
 * An event access inherits from both the variable access and the method call expression contracts
 * and adds getEvent, which returns an AptEvent.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("2;com/elrevia/velbero/apt/AptVariableAccessExpression;com/elrevia/velbero/apt/AptMethodCallExpression;")]
    [JavaInterface]
    public interface AptEventAccessExpression : AptVariableAccessExpression, AptMethodCallExpression
    {
        AptEvent getEvent();
    }
}
