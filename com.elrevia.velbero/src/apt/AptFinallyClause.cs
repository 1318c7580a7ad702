/*
 * A finally clause exposes only its AptCompoundStatement body.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptObject;")]
    [JavaInterface]
    public interface AptFinallyClause : AptObject
    {
        AptCompoundStatement getBody();
    }
}
