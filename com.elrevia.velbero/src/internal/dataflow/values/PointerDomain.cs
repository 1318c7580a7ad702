/*
 * Models a pointer as a base value domain plus an integral offset, so pointer arithmetic and
 * comparisons become operations on the offset. Adding an integer, incrementing or decrementing
 * builds a new pointer over the same base with a new shift. Subtracting two pointers works on the
 * shifts alone. Comparisons are decided only when the two bases are equal by equalsValue, while
 * intersect0 and join0 combine the bases alone.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptPointerDomain;")]
	public class PointerDomain : ValueDomain, com.elrevia.velbero.dataflow.values.AptPointerDomain
	{
		/// <summary>
		/// The offset added to the base; if it is empty, isEmpty reports the whole pointer as
		/// empty.
		/// </summary>
		private com.elrevia.velbero.dataflow.values.AptIntegralDomain shift;
		private com.elrevia.velbero.dataflow.values.AptValueDomain @base;
		public PointerDomain(com.elrevia.velbero.dataflow.values.AptValueDomain domain)
		{
			@base = domain;
			shift = new com.elrevia.velbero.@internal.dataflow.values.I4Constant(0);
		}
		
		public PointerDomain(com.elrevia.velbero.dataflow.values.AptValueDomain domain, com.elrevia.velbero.dataflow.values.AptIntegralDomain shift)
		{
			@base = domain;
			this.shift = shift;
		}
		
		public override com.elrevia.velbero.apt.AptType frontEndType()
		{
			return com.elrevia.velbero.@internal.apt.AptTypeImpl.Void;
		}
		
		public override int getValueType()
		{
			return 20;
		}
		
		/// <summary>
		/// A pointer is empty as soon as either its base or its offset is empty.
		/// </summary>
		public override bool isEmpty()
		{
			return @base.isEmpty() || shift.isEmpty();
		}
		
		public override bool isFullDomain()
		{
			return true;
		}
		
		public virtual bool equals0(com.elrevia.velbero.dataflow.values.AptPointerDomain element)
		{
			// Both parts of the other pointer must be non-empty and equal by equalsValue to this
			// pointer's parts, so an empty argument never matches.
			return !element.getBase().isEmpty() && element.getBase().equalsValue(getBase()) && !element.getShift().isEmpty() && element.getShift().equalsValue(getShift());
		}
		
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public virtual com.elrevia.velbero.dataflow.values.AptPointerDomain intersect0(com.elrevia.velbero.dataflow.values.AptPointerDomain domain)
		{
			// Intersects the bases only. The result is built with the one-argument constructor, so
			// its shift is I4Constant(0).
			return new com.elrevia.velbero.@internal.dataflow.values.PointerDomain((com.elrevia.velbero.dataflow.values.AptValueDomain) @base.intersect(domain.getBase()));
		}
		
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain join0(com.elrevia.velbero.dataflow.values.AptPointerDomain domain)
		{
			// Joins the bases only, and the result likewise starts at shift I4Constant(0).
			return new com.elrevia.velbero.@internal.dataflow.values.PointerDomain((com.elrevia.velbero.dataflow.values.AptValueDomain) @base.join(domain.getBase()));
		}
		
		public override string printBrief(int language)
		{
			return new java.lang.StringBuffer().append("<pointer domain>, shift=").append(shift.printBrief(language)).append(" base=").append(@base.printBrief(language)).ToString();
		}
		
		public virtual com.elrevia.velbero.dataflow.values.AptPointerDomain doADD(com.elrevia.velbero.dataflow.values.AptIntegralDomain domain)
		{
			// Pointer plus integer shares the base and sets the shift to shift + domain. For
			// example, shift 4 plus constant 8 asks the shift for 4 + 8.
			return new com.elrevia.velbero.@internal.dataflow.values.PointerDomain((com.elrevia.velbero.dataflow.values.AptValueDomain) getBase(), (com.elrevia.velbero.dataflow.values.AptIntegralDomain) getShift().doADD(domain));
		}
		
		public virtual com.elrevia.velbero.dataflow.values.AptIntegralDomain doSUB(com.elrevia.velbero.dataflow.values.AptPointerDomain domain)
		{
			// The pointer difference is the difference of the shifts only; the bases are not
			// compared.
			return (com.elrevia.velbero.dataflow.values.AptIntegralDomain) getShift().doSUB(domain.getShift());
		}
		
		public virtual com.elrevia.velbero.dataflow.values.AptBooleanDomain doEQ(com.elrevia.velbero.dataflow.values.AptPointerDomain domain)
		{
			// Only pointers into equal bases are compared by offset: base+4 against base+8 reduces
			// to comparing 4 and 8. Different bases give the unknown default.
			if (getBase().equalsValue(domain.getBase()))
			{
				return getShift().doEQ(domain.getShift());
			}
			return com.elrevia.velbero.@internal.dataflow.values.BooleanDomain.getDefault();
		}
		
		public virtual com.elrevia.velbero.dataflow.values.AptBooleanDomain doNE(com.elrevia.velbero.dataflow.values.AptPointerDomain domain)
		{
			if (getBase().equalsValue(domain.getBase()))
			{
				return getShift().doNE(domain.getShift());
			}
			return com.elrevia.velbero.@internal.dataflow.values.BooleanDomain.getDefault();
		}
		
		public virtual com.elrevia.velbero.dataflow.values.AptPointerDomain doDEC()
		{
			// Decrement and increment move only the shift, through the shift's own doDEC and
			// doINC.
			return new com.elrevia.velbero.@internal.dataflow.values.PointerDomain((com.elrevia.velbero.dataflow.values.AptValueDomain) getBase(), (com.elrevia.velbero.dataflow.values.AptIntegralDomain) getShift().doDEC());
		}
		
		public virtual com.elrevia.velbero.dataflow.values.AptPointerDomain doINC()
		{
			return new com.elrevia.velbero.@internal.dataflow.values.PointerDomain((com.elrevia.velbero.dataflow.values.AptValueDomain) getBase(), (com.elrevia.velbero.dataflow.values.AptIntegralDomain) getShift().doINC());
		}
		
		public virtual com.elrevia.velbero.dataflow.values.AptIntegralDomain getShift()
		{
			return shift;
		}
		
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain getBase()
		{
			return @base;
		}
		
		public static com.elrevia.velbero.@internal.dataflow.values.PointerDomain getEmpty(com.elrevia.velbero.apt.AptType type)
		{
			// The base is an empty value domain of kind 17 for the given type, and the shift is 0.
			// getDefault below builds the same way with a default domain.
			com.elrevia.velbero.@internal.dataflow.values.ValueDomain newdomain = ValueDomain.getEmpty(17, type);
			return new com.elrevia.velbero.@internal.dataflow.values.PointerDomain((com.elrevia.velbero.dataflow.values.AptValueDomain) newdomain);
		}
		
		public static com.elrevia.velbero.@internal.dataflow.values.PointerDomain getDefault(com.elrevia.velbero.apt.AptType type)
		{
			com.elrevia.velbero.@internal.dataflow.values.ValueDomain newdomain = ValueDomain.getDefault(17, type);
			return new com.elrevia.velbero.@internal.dataflow.values.PointerDomain((com.elrevia.velbero.dataflow.values.AptValueDomain) newdomain);
		}
	}
}
