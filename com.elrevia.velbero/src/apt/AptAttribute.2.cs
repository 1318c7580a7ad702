/*
 * An attribute pairs an AptClass with an array of parameter expressions.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptObject;")]
    [JavaInterface]
    public interface AptAttribute : AptObject
    {
        AptClass getAttributeClass();

        AptExpression[] getParameters();
    }
}
