/*
 * An initializer expression exposes its element expressions as one array through getInitializers.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptExpression;")]
    [JavaInterface]
    public interface AptArrayInitializerExpression : AptExpression
    {
        AptExpression[] getInitializers();
    }
}
