/*
 * A compilation unit is a package that also exposes its array of imports.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptPackage;")]
    [JavaInterface]
    public interface AptCompilationUnit : AptPackage
    {
        AptImport[] getImports();
    }
}
