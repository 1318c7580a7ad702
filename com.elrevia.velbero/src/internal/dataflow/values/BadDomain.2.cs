/*
 * Provides an absorbing domain for values of a bad type: intersect and join on it return this
 * object whatever the argument. It counts as full but not empty, and its value type 0 is what
 * BooleanConstant checks to detect it.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
	using PrintStream = java.io.PrintStream;
	using System.Runtime.Remoting;
	using System.Runtime.CompilerServices;
	using System.Runtime.Remoting.Messaging;
	using System.Runtime.Remoting.Contexts;

	public class BadDomain : ValueDomain
	{
		private static BadDomain instance;

		public override bool isBad()
		{
			return true;
		}

		public override bool isEmpty()
		{
			return false;
		}

		public override AptType frontEndType()
		{
			return com.elrevia.velbero.@internal.apt.AptTypeImpl.Bad;
		}

		public override int getValueType()
		{
			return 0;
		}

		/// <summary>
		/// Identity comparison, so only this very object is equal; the private constructor keeps
		/// outside code from creating other instances.
		/// </summary>
		public override bool equals(AptValueDomain domain)
		{
			return domain == this;
		}

		public override AptValueDomain intersect(AptValueDomain domain)
		{
			return this;
		}

		public override AptValueDomain join(AptValueDomain domain)
		{
			return this;
		}

		public override void printBrief(PrintStream @out)
		{
			@out.print("<bad type domain>");
		}

		public static BadDomain get()
		{
			return BadDomain.instance;
		}

		public override bool isFullDomain()
		{
			return true;
		}

		private BadDomain()
		{
		}
	}
}
