namespace com.elrevia.velbero.@internal.dataflow.values
{
	using System.Runtime.Remoting;
	using System.Runtime.CompilerServices;
	using System.Runtime.Remoting.Messaging;
	using System.Runtime.Remoting.Contexts;

	/// <summary>
	/// Adds nothing to DecimalDomain, so isEmpty still returns false.
	/// </summary>
	public class EmptyDecimalDomain : DecimalDomain
	{
	}
}
