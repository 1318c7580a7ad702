//
// class com.elrevia.velbero.apt.AptConditionalExpression
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Expression node with three sub-expressions, one that is tested and two alternatives, each
    /// returned by its own getter.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterface]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptExpression;")]
    public interface AptConditionalExpression : com.elrevia.velbero.apt
        .AptExpression
    {
        AptExpression getTestExpression();
        AptExpression getTrueExpression();
        AptExpression getFalseExpression();
    }

} // end of namespace com.elrevia.velbero.apt
