/*
 * A foreach loop is a loop statement that adds its iterator variable and the collection
 * expression.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptLoopStatement;")]
    [JavaInterface]
    public interface AptForeachStatement : AptLoopStatement
    {
        AptVariable getIteratorVariable();

        AptExpression getEnumerableCollection();
    }
}
