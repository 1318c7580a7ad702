//
// class com.elrevia.velbero.apt.AptCompilationUnit
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Package node that adds arrays of imports and comments. AptPackage is its only parent, as
    /// both the base list and the attribute show.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterface]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptPackage;")]
    public interface AptCompilationUnit : com.elrevia.velbero.apt.AptPackage
    {
        AptImport[] getImports();
        AptComment[] getComments();
    }

} // end of namespace com.elrevia.velbero.apt
