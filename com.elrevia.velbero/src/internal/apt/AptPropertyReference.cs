/*
 * Pairs an AptMethod with an AptProperty and stands outside the AptDeclarationReference hierarchy.
 */
namespace com.elrevia.velbero.@internal.apt
{
	
	using com.ms.vjsharp.cor;
	
	[JavaInterface]
	public interface AptPropertyReference
	{
		com.elrevia.velbero.apt.AptMethod getMethod();
		
		com.elrevia.velbero.apt.AptProperty getProperty();
	}
}
