//
// class com.elrevia.velbero.apt.AptBranchStatement
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Statement node that returns an AptLabel and another AptStatement, the second being a direct
    /// reference a walker can follow.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterface]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptStatement;")]
    public interface AptBranchStatement : com.elrevia.velbero.apt.AptStatement
    {
        AptLabel getLabel();
        AptStatement getTarget();
    }

} // end of namespace com.elrevia.velbero.apt
