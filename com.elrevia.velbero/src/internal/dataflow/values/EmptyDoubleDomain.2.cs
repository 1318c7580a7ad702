/*
 * Marks a double domain as empty by overriding isEmpty, not through its bounds, which are 0.0 to
 * 0.0.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	using System.Runtime.Remoting;
	using System.Runtime.CompilerServices;
	using System.Runtime.Remoting.Messaging;
	using System.Runtime.Remoting.Contexts;

	public class EmptyDoubleDomain : DoubleDomain
	{
		public override bool isEmpty()
		{
			return true;
		}

		public EmptyDoubleDomain() : base(0.0, 0.0)
		{
		}
	}
}
