//
// class com.elrevia.velbero.apt.AptArrayCreationExpression
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Expression node giving an int dimension count, an array of dimension expressions, and an
    /// AptArrayInitializerExpression, whose only getter returns an expression array.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptExpression;")]
    [com.ms.vjsharp.cor.JavaInterface]
    public interface AptArrayCreationExpression : com.elrevia.velbero.apt
        .AptExpression
    {
        int getNumberOfDimensions();
        AptExpression[] getDimensions();
        AptArrayInitializerExpression getInitializer();
    }

} // end of namespace com.elrevia.velbero.apt
