/*
 * Describes array creation through a dimension count, an array of dimension expressions and an
 * AptArrayInitializerExpression initializer.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptExpression;")]
    [JavaInterface]
    public interface AptArrayCreationExpression : AptExpression
    {
        int getNumberOfDimensions();

        AptExpression[] getDimensions();

        AptArrayInitializerExpression getInitializer();
    }
}
