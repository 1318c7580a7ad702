/*
 * An event is a variable that also exposes AptMethod objects for its add and remove methods.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptVariable;")]
    [JavaInterface]
    public interface AptEvent : AptVariable
    {
        AptMethod getAddMethod();

        AptMethod getRemoveMethod();
    }
}
