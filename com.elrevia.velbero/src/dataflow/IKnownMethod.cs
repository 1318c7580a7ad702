/*
 * Method summary: whether it has side effects, plus value domains for its return value and for
 * each argument by index.
 */
namespace com.elrevia.velbero.dataflow
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IKnownMethod
	{
		bool hasSideEffect();
		values.AptValueDomain getReturnValue();
		values.AptValueDomain getParameterValue(int arg);
	}
}
