/*
 * Real-valued parameter: extends IParameter with a double value, a double minimum and maximum, and
 * a clone that may throw CloneNotSupportedException.
 */
namespace com.elrevia.velbero.core
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/core/IParameter;")]
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IRealParameter : IParameter
	{
		double getValue();
		void setValue(double newValue);
		double getMinValue();
		double getMaxValue();
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		object MemberwiseClone();
	}
}
