//
// class com.elrevia.velbero.apt.AptConstructorInvocationExpression
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Method-call expression node that adds two boolean queries. AptEventAccessExpression also
    /// extends AptMethodCallExpression.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterface]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptMethodCallExpression;")]
    public interface AptConstructorInvocationExpression : com.elrevia
        .velbero.apt.AptMethodCallExpression
    {
        bool isSuperCall();
        bool isThisCall();
    }

} // end of namespace com.elrevia.velbero.apt
