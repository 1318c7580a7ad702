//
// class com.elrevia.velbero.apt.AptEnum
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Class node that adds one getter returning an array of AptVariable, on top of everything
    /// AptClass declares.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterface]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptClass;")]
    public interface AptEnum : com.elrevia.velbero.apt.AptClass
    {
        AptVariable[] getConstants();
    }

} // end of namespace com.elrevia.velbero.apt
