//
// class com.elrevia.velbero.apt.AptArrayInitializerExpression
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Expression node whose single getter returns an array of expressions. Array creation nodes
    /// hand it out through getInitializer.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptExpression;")]
    [com.ms.vjsharp.cor.JavaInterface]
    public interface AptArrayInitializerExpression : com.elrevia.velbero.apt
        .AptExpression
    {
        AptExpression[] getInitializers();
    }

} // end of namespace com.elrevia.velbero.apt
