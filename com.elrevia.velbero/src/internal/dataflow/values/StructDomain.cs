/*
 * Represents a value of a struct type and tracks only the type itself. equals0 compares types,
 * while intersect and union return this unchanged whatever the other domain is. A struct value is
 * therefore never narrowed, widened or empty, and it always counts as the full domain.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptStructDomain;")]
	public class StructDomain : ValueDomain, com.elrevia.velbero.dataflow.values.AptStructDomain
	{
		private com.elrevia.velbero.apt.AptType type;
		public override bool isStruct()
		{
			return true;
		}
		
		public override bool isEmpty()
		{
			return false;
		}
		
		public override com.elrevia.velbero.dataflow.values.AptStructDomain asStruct()
		{
			return this;
		}
		
		public override com.elrevia.velbero.apt.AptType frontEndType()
		{
			return this.type;
		}
		
		public override int getValueType()
		{
			return 19;
		}
		
		public virtual bool equals0(com.elrevia.velbero.dataflow.values.AptStructDomain domain)
		{
			// Equal when the other domain's front-end type Equals this type.
			return ((this.type.Equals((object) domain.frontEndType())));
		}
		
		public override com.elrevia.velbero.dataflow.values.AptValueDomain intersect(com.elrevia.velbero.dataflow.values.AptValueDomain domain)
		{
			return this;
		}
		
		public override bool isFullDomain()
		{
			return true;
		}
		
		public override string printBrief(int language)
		{
			return "<struct domain>";
		}
		
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain union(com.elrevia.velbero.dataflow.values.AptValueDomain domain)
		{
			return this;
		}
		
		public StructDomain(com.elrevia.velbero.apt.AptType type)
		{
			this.type = type;
		}
	}
}
