//
// class com.elrevia.velbero.apt.AptBinaryExpression
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Expression node with exactly two operand expressions, each returned by its own getter and
    /// both inherited from nothing else.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterface]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptExpression;")]
    public interface AptBinaryExpression : com.elrevia.velbero.apt
        .AptExpression
    {
        AptExpression getLeftOperand();
        AptExpression getRightOperand();
    }

} // end of namespace com.elrevia.velbero.apt
