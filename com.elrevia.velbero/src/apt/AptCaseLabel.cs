//
// class com.elrevia.velbero.apt.AptCaseLabel
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Label node that adds a condition expression and a boolean flag. It extends AptLabel, as its
    /// count-and-name attribute string also records.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterface]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptLabel;")]
    public interface AptCaseLabel : com.elrevia.velbero.apt.AptLabel
    {
        AptExpression getCondition();
        bool isDefault();
    }

} // end of namespace com.elrevia.velbero.apt
