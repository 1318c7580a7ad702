/*
 * A method call is an access expression that adds the called AptMethod, a target expression and an
 * argument array.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptAccessExpression;")]
    [JavaInterface]
    public interface AptMethodCallExpression : AptAccessExpression
    {
        AptMethod getMethod();

        AptExpression getTarget();

        AptExpression[] getArguments();
    }
}
