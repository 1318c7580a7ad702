/*
 * Declaration reference whose target is returned as an AptVariable, on top of the inherited
 * declaration and qualified name.
 */
namespace com.elrevia.velbero.@internal.apt
{
	
	using com.ms.vjsharp.cor;
	
	[JavaInterfaces("1;com/elrevia/velbero/internal/apt/AptDeclarationReference;")]
	[JavaInterface]
	public interface AptVariableReference : AptDeclarationReference
	{
		com.elrevia.velbero.apt.AptVariable getVariable();
	}
}
