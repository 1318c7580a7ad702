/*
 * Models one known object value, null or a given object, as an object domain whose null-fact mask
 * is fixed at construction. Comparing two constants folds to a boolean constant by reference
 * equality of the held values. With a non-constant operand, the comparison is handed to that
 * operand with the two sides swapped.
 */
using System;
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.values;
 
namespace com.elrevia.velbero.@internal.dataflow.values
{
 
	public class ObjectConstant:ObjectDomain, AptObjectConstant
	{
		
		private static ObjectConstant _nullObject;
		
		public System.Object value;
		
		public override bool isConstant()
		{
			return true;
		}
		
		public override AptBooleanDomain doEQ(AptObjectDomain domain)
		{
			if (!domain.isConstant())
				return domain.doEQ(this);
			if (value == ((ObjectConstant) domain).getValue())
				return BooleanConstant.forTrue();
			else
				return BooleanConstant.forFalse();
		}
		
		public override AptBooleanDomain doNE(AptObjectDomain domain)
		{
			if (!domain.isConstant())
				return domain.doNE(this);
			if (value != ((ObjectConstant) domain).getValue())
				return BooleanConstant.forTrue();
			else
				return BooleanConstant.forFalse();
		}
		
		public override void  printBrief(java.io.PrintStream @out)
		{
			if ((System.Object) value is System.String)
                @out.print("ObjectConst: " + (System.String) value);
			else
                @out.print("ObjectConst: " + (value != null?"non null":"null"));
		}
		
		/// <summary>
		/// Non-null values get mask 10 (contains and may be non-null), and null gets mask 5
		/// (contains and may be null).
		/// </summary>
		public ObjectConstant(AptType type, System.Object value):base((value != null)?10:5, type, type)
		{
			{
				this.value = value;
				return ;
			}
		}
		
		/// <summary>
		/// The first call creates and caches the constant with its type; later calls return that
		/// instance whatever type they pass.
		/// </summary>
		public static ObjectConstant forNull(AptType type)
		{
			if (_nullObject == null)
				_nullObject = new ObjectConstant(type, null);
			return _nullObject;
		}
		
		public virtual System.Object getValue()
		{
			return value;
		}
	}
}
