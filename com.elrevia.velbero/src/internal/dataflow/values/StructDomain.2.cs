/*
 * Holds a struct-typed value as nothing but its type. It reports itself full and never empty,
 * intersect and union return it unchanged, printBrief writes nothing, and getValueType reports
 * code 19.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.values;
 
namespace com.elrevia.velbero.@internal.dataflow.values
{
 
	public class StructDomain:ValueDomain, AptStructDomain
	{
		private AptType _type;

        public StructDomain(AptType type)
        {
            this._type = type;
        }
		
		public override bool isStruct()
		{
			return true;
		}
		
		public override bool isEmpty()
		{
			return false;
		}
		
		public override AptStructDomain asStruct()
		{
			return this;
		}
		
		public override AptType frontEndType()
		{
			return _type;
		}
		
		public override int getValueType()
		{
			return 19;
		}
		
		public virtual bool equals0(AptStructDomain domain)
		{
			// Calls Equals on the stored type, so that type must not be null here; the other
			// domain's type may be.
			return _type.Equals((System.Object) (domain).frontEndType());
		}
		
		public override AptValueDomain intersect(AptValueDomain domain)
		{
			return this;
		}
		
		public override bool isFullDomain()
		{
			return true;
		}
		
		public override void  printBrief(java.io.PrintStream @out)
		{
		}
		
		public virtual AptValueDomain union(AptValueDomain domain)
		{
			return this;
		}
	}
}
