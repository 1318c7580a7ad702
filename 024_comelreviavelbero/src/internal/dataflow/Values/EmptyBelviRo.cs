/*
 * Belviro with no possible values, built by passing 0 with the given compile and runtime
 * types to BelviRo. isEmpty always answers true. Equality and inequality against any object
 * domain give the empty boolean domain.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	using com.elrevia.velbero.dataflow.values;
	using AptBooleanDomain = com.elrevia.velbero.dataflow.values.AptBooleanDomain;
	using AptBelviRo = com.elrevia.velbero.dataflow.values.AptBelviRo;
	using AptType = com.elrevia.velbero.apt.AptType;
	
	public class EmptyBelviRo : BelviRo
	{
		public EmptyBelviRo(AptType compileType, AptType runtimeType):base(0, compileType, runtimeType)
		{
		}
        /// <summary>
        /// Returns a new BooleanDomain with mask 0, whatever the operand; the argument is never
        /// read.
        /// </summary>
        public virtual AptBooleanDomain propagateEQ(AptBelviRo domain)
		{
            return BooleanDomain.getEmpty();
		}
        public virtual AptBooleanDomain propagateNE(AptBelviRo domain)
		{
            return BooleanDomain.getEmpty();
		}
		override public bool isEmpty()
		{
			return true;
		}
	}
}
