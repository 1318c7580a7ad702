/*
 * The model is a declaration that lists its packages and finds a package or a class by name.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptDeclaration;")]
    [JavaInterface]
    public interface AptModel : AptDeclaration
    {
        AptPackage[] getPackages();

        AptPackage findPackage(string name);

        AptClass findClass(string name);
    }
}
