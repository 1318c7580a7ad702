//
// class com.elrevia.velbero.apt.AptEvent
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Variable node that adds two AptMethod getters. AptEventAccessExpression returns this type
    /// from getEvent.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterface]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptVariable;")]
    public interface AptEvent : com.elrevia.velbero.apt.AptVariable
    {
        AptMethod getAddMethod();
        AptMethod getRemoveMethod();
    }

} // end of namespace com.elrevia.velbero.apt
