/*
 * Integer-valued parameter: extends IParameter with a 64-bit long value, its minimum and maximum,
 * and a clone that may throw CloneNotSupportedException.
 */
namespace com.elrevia.velbero.core
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/core/IParameter;")]
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IIntegerParameter : IParameter
	{
		long getValue();
		void setValue(long newValue);
		long getMinValue();
		long getMaxValue();
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		object MemberwiseClone();
	}
}
