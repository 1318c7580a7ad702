//
// class com.elrevia.velbero.apt.AptArrayAccessExpression
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Access expression that adds a base expression and an array of index expressions, so one node
    /// can hold several indices.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterface]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptAccessExpression;")]
    public interface AptArrayAccessExpression : com.elrevia.velbero.apt
        .AptAccessExpression
    {
        AptExpression getBase();
        AptExpression[] getIndex();
    }

} // end of namespace com.elrevia.velbero.apt
