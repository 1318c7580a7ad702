/*
 * A constructor invocation is a method call expression with two added flags, isSuperCall and
 * isThisCall.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptMethodCallExpression;")]
    [JavaInterface]
    public interface AptConstructorInvocationExpression : AptMethodCallExpression
    {
        bool isSuperCall();

        bool isThisCall();
    }
}
