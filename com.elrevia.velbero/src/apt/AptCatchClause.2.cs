/*
 * A catch clause pairs its AptVariable parameter with an AptCompoundStatement body.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptObject;")]
    [JavaInterface]
    public interface AptCatchClause : AptObject
    {
        AptVariable getParameter();

        AptCompoundStatement getBody();
    }
}
