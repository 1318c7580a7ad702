//
// class com.elrevia.velbero.apt.AptDeclarationStatement
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Statement node that returns an array of AptDeclaration, so one statement can introduce
    /// several declarations at once.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterface]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptStatement;")]
    public interface AptDeclarationStatement : com.elrevia.velbero.apt
        .AptStatement
    {
        AptDeclaration[] getDeclarations();
    }

} // end of namespace com.elrevia.velbero.apt
