/*
 * Narrows AptAccessExpression to an array access by adding separate base and index expression
 * getters.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptAccessExpression;")]
    [JavaInterface]
    public interface AptArrayAccessExpression : AptAccessExpression
    {
        AptExpression getBase();

        AptExpression getIndex();
    }
}
