/*
 * Declaration reference whose target is returned as an AptClass, on top of the inherited
 * getDeclaration and getQualifiedName.
 */
namespace com.elrevia.velbero.@internal.apt
{
	
	using com.ms.vjsharp.cor;
	
	[JavaInterfaces("1;com/elrevia/velbero/internal/apt/AptDeclarationReference;")]
	[JavaInterface]
	public interface AptClassReference : AptDeclarationReference
	{
		com.elrevia.velbero.apt.AptClass getClassDeclaration();
	}
}
