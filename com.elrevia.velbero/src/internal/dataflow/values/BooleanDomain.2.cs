/*
 * Represents the values a boolean may take as a bit mask: bit 1 means it may be true, bit 2 that
 * it may be false, and bits 4 and 8 that it contains true or false, which printBrief shows as
 * MUST. Each operator computes a result mask from the two operand masks and passes it to build,
 * which hands back a BooleanConstant whenever only one of true or false is still possible.
 * getDefault and getEmpty call the private constructor directly, since build would turn mask 0
 * into the false constant.
 */
using System;

namespace com.elrevia.velbero.@internal.dataflow.values
{
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptBooleanConstant = com.elrevia.velbero.dataflow.values.AptBooleanConstant;
	using AptBooleanDomain = com.elrevia.velbero.dataflow.values.AptBooleanDomain;
	using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
	using JavaInterfaces = com.ms.vjsharp.cor.JavaInterfaces;
	using PrintStream = java.io.PrintStream;
	using System.Runtime.Remoting;
	using System.Runtime.CompilerServices;
	using System.Runtime.Remoting.Messaging;
	using System.Runtime.Remoting.Contexts;

	[JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptBooleanDomain;")]
	public class BooleanDomain : ValueDomain, AptBooleanDomain
	{
		private int mask;

		public override AptBooleanDomain asBoolean()
		{
			return this;
		}

		public override bool isBoolean()
		{
			return true;
		}

		/// <summary>
		/// Only the may bits decide emptiness; a mask holding just bits 4 or 8 still counts as
		/// empty.
		/// </summary>
		public override bool isEmpty()
		{
			return (this.mask & 3) == 0;
		}

		public virtual AptBooleanConstant asConstant()
		{
			return null;
		}

		public virtual bool containsFalse()
		{
			return (this.mask & 8) != 0;
		}

		public virtual bool containsTrue()
		{
			return (this.mask & 4) != 0;
		}

		public virtual int getMask()
		{
			return this.mask;
		}

		public virtual bool mayBeFalse()
		{
			return (this.mask & 2) != 0;
		}

		public virtual bool mayBeTrue()
		{
			return (this.mask & 1) != 0;
		}

		public override AptType frontEndType()
		{
			return com.elrevia.velbero.@internal.apt.AptTypeImpl.Boolean;
		}

		public override int getValueType()
		{
			return 13;
		}

		public virtual AptBooleanDomain doAND(AptBooleanDomain domain)
		{
			// True bits survive only if both operands have them, false bits if either has them.
			// Example: 3 AND 10 gives 0 | 10 = 10, which build turns into the false constant.
			int otherMask = domain.getMask();
			return build((this.mask & otherMask & 5) | ((this.mask | otherMask) & 10));
		}

		public virtual AptBooleanDomain doEQ(AptBooleanDomain domain)
		{
			// Only a constant operand refines the result, through its own doEQ; two non-constant
			// domains give the full default domain.
			if (domain.isConstant())
			{
				return domain.doEQ(this);
			}
			return getDefault();
		}

		public virtual AptBooleanDomain doNE(AptBooleanDomain domain)
		{
			if (domain.isConstant())
			{
				return domain.doNE(this);
			}
			return getDefault();
		}

		/// <summary>
		/// Swaps each true bit with its false counterpart, 1 with 2 and 4 with 8. Example: 9
		/// becomes 4 | 2 = 6.
		/// </summary>
		public virtual AptBooleanDomain doNOT()
		{
			int swapped = (this.mask & 10) >> 1 | (this.mask & 5) << 1;
			return build(swapped);
		}

		/// <summary>
		/// The result may be false when both operands can take the same value and may be true when
		/// they can differ; bits 4 and 8 follow the same rule over the contains bits. Example: 5
		/// XOR 10 sets bits 1 and 4, giving 5, the true constant.
		/// </summary>
		public virtual AptBooleanDomain doXOR(AptBooleanDomain domain)
		{
			int otherMask = domain.getMask();
			int result = 0;
			if ((this.mask & otherMask & 3) != 0)
			{
				result = 2;
			}
			if ((this.mask & otherMask & 12) != 0)
			{
				result |= 8;
			}
			if ((this.mask & 1) != 0 && (otherMask & 2) != 0 || (this.mask & 2) != 0 && (otherMask & 1) != 0)
			{
				result |= 1;
			}
			if ((this.mask & 4) != 0 && (otherMask & 8) != 0 || (this.mask & 8) != 0 && (otherMask & 4) != 0)
			{
				result |= 4;
			}
			return build(result);
		}

		/// <summary>
		/// Mirror of doAND: true bits come from either operand, false bits only from both. Example:
		/// 3 OR 5 gives 5, the true constant.
		/// </summary>
		public virtual AptBooleanDomain doOR(AptBooleanDomain domain)
		{
			int otherMask = domain.getMask();
			return build(((this.mask | otherMask) & 5) | (this.mask & otherMask & 10));
		}

		public override bool equals(AptValueDomain domain)
		{
			return domain is BooleanDomain && this.mask == ((BooleanDomain) domain).getMask();
		}

		public virtual AptValueDomain intersect0(AptBooleanDomain domain)
		{
			return build(this.mask & domain.getMask());
		}

		public virtual AptValueDomain join0(AptBooleanDomain domain)
		{
			return build(this.mask | domain.getMask());
		}

		public override void printBrief(PrintStream @out)
		{
			@out.print("Boolean domain ( true =");
			if (this.containsTrue())
			{
				@out.print(" MUST ");
			}
			else if (this.mayBeTrue())
			{
				@out.print(" MAY ");
			}
			else
			{
				@out.print(" NONE ");
			}
			@out.print(", false = ");
			if (this.containsFalse())
			{
				@out.print(" MUST ");
			}
			else if (this.mayBeFalse())
			{
				@out.print(" MAY ");
			}
			else
			{
				@out.print(" NONE ");
			}
			@out.print(")");
		}

		public override bool isFullDomain()
		{
			return (this.mask & 3) == 3;
		}

		private BooleanDomain(int mask)
		{
			this.mask = mask;
		}

		/// <summary>
		/// Bit 1 is tested before bit 2, so mask 0 yields the false constant, and bits 4 and 8 are
		/// dropped whenever the mask collapses to a constant.
		/// </summary>
		public static AptBooleanDomain build(int mask)
		{
			if ((mask & 1) == 0)
			{
				return new BooleanConstant(false);
			}
			if ((mask & 2) == 0)
			{
				return new BooleanConstant(true);
			}
			return new BooleanDomain(mask);
		}

		public static BooleanDomain getDefault()
		{
			return new BooleanDomain(3);
		}

		public static BooleanDomain getEmpty()
		{
			return new BooleanDomain(0);
		}
	}
}
