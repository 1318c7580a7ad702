/*
 * Represents an array whose value is a known constant, using the one given type as both
 * compile-time and runtime type and keeping the value beside the inherited length domain.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptIntegralDomain = com.elrevia.velbero.dataflow.values.AptIntegralDomain;
	using AptObjectDomain = com.elrevia.velbero.dataflow.values.AptObjectDomain;
	using JavaInterfaces = com.ms.vjsharp.cor.JavaInterfaces;
	using System.Runtime.Remoting;
	using System.Runtime.CompilerServices;
	using System.Runtime.Remoting.Messaging;
	using System.Runtime.Remoting.Contexts;

	[JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptObjectDomain;")]
	public class ArrayObjectConstant : ArrayDomain, AptObjectDomain
	{
		private object constantValue;

		public override bool isConstant()
		{
			return true;
		}

		/// <summary>
		/// The mask passed to ArrayDomain depends only on whether value is null: 10 for a non-null
		/// value and 5 for null.
		/// </summary>
		public ArrayObjectConstant(AptType type, AptIntegralDomain lengthDomain, object value) : base((value != null?10:5), type, type, lengthDomain)
		{
			this.constantValue = value;
		}
	}
}
