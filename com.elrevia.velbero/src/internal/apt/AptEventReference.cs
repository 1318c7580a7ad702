/*
 * Pairs an AptMethod with an AptEvent; unlike most reference contracts here, it does not extend
 * AptDeclarationReference.
 */
namespace com.elrevia.velbero.@internal.apt
{
	
	using com.ms.vjsharp.cor;
	
	[JavaInterface]
	public interface AptEventReference
	{
		com.elrevia.velbero.apt.AptMethod getMethod();
		
		com.elrevia.velbero.apt.AptEvent getEvent();
	}
}
