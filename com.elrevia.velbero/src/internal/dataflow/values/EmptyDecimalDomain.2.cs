namespace com.elrevia.velbero.@internal.dataflow.values
{
	using System.Runtime.Remoting;
	using System.Runtime.CompilerServices;
	using System.Runtime.Remoting.Messaging;
	using System.Runtime.Remoting.Contexts;

	/// <summary>
	/// Overrides isEmpty of DecimalDomain so that it returns true.
	/// </summary>
	public class EmptyDecimalDomain : DecimalDomain
	{
		public override bool isEmpty()
		{
			return true;
		}
	}
}
