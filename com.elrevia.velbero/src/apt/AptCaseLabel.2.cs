/*
 * A case label adds a condition expression and an isDefault flag to AptLabel.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptLabel;")]
    [JavaInterface]
    public interface AptCaseLabel : AptLabel
    {
        AptExpression getCondition();

        bool isDefault();
    }
}
