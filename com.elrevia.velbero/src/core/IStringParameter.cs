/*
 * String parameter: extends IParameter with a typed getter. Values are set only through the
 * inherited setValue(string).
 */
namespace com.elrevia.velbero.core
{
	[com.ms.vjsharp.cor.JavaInterface]
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/core/IParameter;")]
	public interface IStringParameter : IParameter
	{
		string getValue();
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		object MemberwiseClone();
	}
}
