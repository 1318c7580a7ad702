/*
 * Base reference to a declaration, giving both the declaration object and a qualified name string.
 */
namespace com.elrevia.velbero.@internal.apt
{
	
	using com.ms.vjsharp.cor;
	
	[JavaInterface]
	public interface AptDeclarationReference
	{
		com.elrevia.velbero.apt.AptDeclaration getDeclaration();
		
		string getQualifiedName();
	}
}
