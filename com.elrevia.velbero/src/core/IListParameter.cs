/*
 * Parameter that is also a parameter registry, so it can hold nested parameters and be handled
 * either as one parameter or as a collection.
 */
namespace com.elrevia.velbero.core
{
	[com.ms.vjsharp.cor.JavaInterfaces("2;com/elrevia/velbero/core/IParameter;com/elrevia/velbero/core/IParameterRegistry;")]
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IListParameter : IParameter, IParameterRegistry
	{
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		object MemberwiseClone();
	}
}
