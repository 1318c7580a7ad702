/*
 * Holds a method-typed value in the dataflow value lattice as nothing but its type. It is never
 * empty or full, intersect and join return this instance unchanged, printBrief gives an empty
 * string, and getValueType reports code 18.
 */
using com.ms.vjsharp.lang;
using com.ms.vjsharp.util;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.values;
 
namespace com.elrevia.velbero.@internal.dataflow.values
{
 
	public class MethodDomain : ValueDomain, AptMethodDomain
	{
		private AptType _type;
		
		public override bool isMethod()
		{
			return true;
		}
		
		public override AptMethodDomain asMethod()
		{
			return this;
		}
		
		public override bool isEmpty()
		{
			return false;
		}
		
		public override AptType frontEndType()
		{
			return _type;
		}
		
		public override int getValueType()
		{
			return 18;
		}
		
		/// <summary>
		/// Reports false for every argument, this same instance included, so no two method domains
		/// ever count as equal.
		/// </summary>
		public override bool equalsValue(AptValueDomain domain)
		{
			return false;
		}
		
		public override AptValueDomain intersect(AptValueDomain domain)
		{
			return this;
		}
		
		public override bool isFullDomain()
		{
			return false;
		}
		
		public override string printBrief(int language)
		{
			return "";
		}
		
		public override AptValueDomain join(AptValueDomain domain)
		{
			return this;
		}
		
		public MethodDomain(AptType type)
		{
			{
				_type = type;
				return ;
			}
		}
		
		public static MethodDomain getDefault(AptType type)
		{
			return new MethodDomain(type);
		}
		
		/// <summary>
		/// Builds the same domain as getDefault around the given type.
		/// </summary>
		public static MethodDomain getEmpty(AptType type)
		{
			return new MethodDomain(type);
		}
	}
}
