/*
 * A branch statement exposes its AptLabel and the AptStatement returned as its target.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptStatement;")]
    [JavaInterface]
    public interface AptBranchStatement : AptStatement
    {
        AptLabel getLabel();

        AptStatement getTarget();
    }
}
