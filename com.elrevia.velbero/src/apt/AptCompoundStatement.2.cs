/*
 * A compound statement exposes its nested statements as one AptStatement array.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptStatement;")]
    [JavaInterface]
    public interface AptCompoundStatement : AptStatement
    {
        AptStatement[] getStatements();
    }
}
