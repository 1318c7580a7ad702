/*
 * An enum declaration exposes its constants as an array of AptVariable.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptDeclaration;")]
    [JavaInterface]
    public interface AptEnum : AptDeclaration
    {
        AptVariable[] getConstants();
    }
}
