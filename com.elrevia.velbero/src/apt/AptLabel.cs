/*
 * A label exposes its target statement, the statements that reference it and its label name.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptObject;")]
    [JavaInterface]
    public interface AptLabel : AptObject
    {
        AptStatement getTarget();

        AptStatement[] getReferences();

        string getLabelName();
    }
}
