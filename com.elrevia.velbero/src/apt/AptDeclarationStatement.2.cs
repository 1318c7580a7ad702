/*
 * A declaration statement exposes the declarations it introduces as an AptDeclaration array.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptStatement;")]
    [JavaInterface]
    public interface AptDeclarationStatement : AptStatement
    {
        AptDeclaration[] getDeclarations();
    }
}
