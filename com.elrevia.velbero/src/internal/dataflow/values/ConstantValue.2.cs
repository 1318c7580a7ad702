/*
 * Serves as the abstract base for constant domains such as BooleanConstant and DecimalConstant: it
 * fixes isConstant to true and re-declares the other members abstract, so each subclass must
 * supply its type, emptiness, fullness and printing.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	using AptType = com.elrevia.velbero.apt.AptType;
	using PrintStream = java.io.PrintStream;
	using System.Runtime.Remoting;
	using System.Runtime.CompilerServices;
	using System.Runtime.Remoting.Messaging;
	using System.Runtime.Remoting.Contexts;

	public abstract class ConstantValue : ValueDomain
	{
		public override abstract AptType frontEndType();
		public override abstract int getValueType();
		public override abstract bool isEmpty();
		public override abstract bool isFullDomain();
		public override abstract void printBrief(PrintStream @out);

		public override bool isConstant()
		{
			return true;
		}
	}
}
