/*
 * Reference that resolves to an array of declarations rather than to a single one.
 */
namespace com.elrevia.velbero.@internal.apt
{
	
	using com.ms.vjsharp.cor;
	
	[JavaInterface]
	public interface AptMembersReference
	{
		com.elrevia.velbero.apt.AptDeclaration[] getDeclarations();
	}
}
