/*
 * An import exposes the imported declaration, an on-demand flag and an alias string.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptObject;")]
    [JavaInterface]
    public interface AptImport : AptObject
    {
        AptDeclaration getImportedDeclaration();

        bool isOnDemand();

        string getAlias();
    }
}
