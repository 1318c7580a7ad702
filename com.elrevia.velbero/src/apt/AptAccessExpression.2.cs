/*
 * Extends AptExpression with getReference, which returns another expression, and redeclares
 * getReferencedDeclaration from AptExpression.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptExpression;")]
    [JavaInterface]
    public interface AptAccessExpression : AptExpression
    {
        AptExpression getReference();

        AptDeclaration getReferencedDeclaration();
    }
}
