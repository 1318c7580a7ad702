//
// class com.elrevia.velbero.apt.AptDelegateExpression
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Expression node whose single getter returns an AptMethod. AptClass exposes AptMethod arrays
    /// for delegates through getDelegates and getAllDelegates.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptExpression;")]
    [com.ms.vjsharp.cor.JavaInterface]
    public interface AptDelegateExpression : com.elrevia.velbero.apt
        .AptExpression
    {
        AptMethod getReferencedMethod();
    }

} // end of namespace com.elrevia.velbero.apt
