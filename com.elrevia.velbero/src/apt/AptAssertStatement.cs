//
// class com.elrevia.velbero.apt.AptAssertStatement
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Statement node that exposes two expressions and an AptMethod. Its JavaInterfaces string
    /// lists its one parent, AptStatement, after the count 1.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterface]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptStatement;")]
    public interface AptAssertStatement : com.elrevia.velbero.apt.AptStatement
    {
        AptExpression getCondition();
        AptExpression getArgument();
        AptMethod getAssertionErrorConstructor();
    }

} // end of namespace com.elrevia.velbero.apt
