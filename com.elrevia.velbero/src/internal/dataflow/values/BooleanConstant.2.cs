/*
 * Represents a boolean known to be exactly true or false and implements the boolean operators over
 * it. Its mask follows the BooleanDomain bit layout, 5 for true and 10 for false. AND, OR and XOR
 * combine the two masks bitwise and pass the result to BooleanDomain.build, which collapses it
 * back to a constant when only one value remains; EQ, NE and NOT reason on the known value
 * directly. Each factory call creates a new object, so constants compare by value through equals,
 * not by reference.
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
	using StringBuffer = java.lang.StringBuffer;
	using System.Runtime.Remoting;
	using System.Runtime.CompilerServices;
	using System.Runtime.Remoting.Messaging;
	using System.Runtime.Remoting.Contexts;

	[JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptBooleanConstant;")]
	public class BooleanConstant : ConstantValue, AptBooleanConstant
	{
		private bool value;

		public override bool isConstant()
		{
			return true;
		}

		public override AptBooleanDomain asBoolean()
		{
			return this;
		}

		public override bool isBoolean()
		{
			return true;
		}

		public override bool isEmpty()
		{
			return false;
		}

		public virtual bool getValue()
		{
			return value;
		}

		public virtual bool mayBeTrue()
		{
			return value;
		}

		/// <summary>
		/// XOR with true negates, so this is true exactly when the constant is false.
		/// </summary>
		public virtual bool mayBeFalse()
		{
			bool flip = true;
			return value ^ flip;
		}

		public virtual bool containsTrue()
		{
			return value;
		}

		public virtual bool containsFalse()
		{
			bool flip = true;
			return value ^ flip;
		}

		public virtual AptBooleanConstant asConstant()
		{
			return this;
		}

		public virtual int getMask()
		{
			// Example: false gives 10, the may-be-false and contains-false bits 2 and 8; true
			// gives 5, bits 1 and 4.
			return !value?10:5;
		}

		public override void printBrief(PrintStream @out)
		{
			@out.print(new StringBuffer().append(new StringBuffer().append("BooleanConstant <").append(value).ToString()).append(">").ToString());
		}

		public override AptType frontEndType()
		{
			return com.elrevia.velbero.@internal.apt.AptTypeImpl.Boolean;
		}

		public override int getValueType()
		{
			return 13;
		}

		public static BooleanConstant forTrue()
		{
			return forValue(true);
		}

		public static BooleanConstant forFalse()
		{
			return forValue(false);
		}

		public static BooleanConstant forValue(bool value)
		{
			return new BooleanConstant(value);
		}

		/// <summary>
		/// Example: false AND the default domain 3 gives 10 &amp; 3 = 2, and build turns a mask
		/// without bit 1 into the false constant.
		/// </summary>
		public virtual AptBooleanDomain doAND(AptBooleanDomain domain)
		{
			int combined = this.getMask() & domain.getMask();
			return BooleanDomain.build(combined);
		}

		public virtual AptBooleanDomain doEQ(AptBooleanDomain domain)
		{
			if (domain.isConstant())
			{
				bool otherValue = domain.asConstant().getValue();
				return forValue(this.value == otherValue);
			}
			// With a non-constant operand, true == d is d itself and false == d is its negation.
			if (this.value)
			{
				return domain;
			}
			return domain.doNOT();
		}

		public virtual AptBooleanDomain doNE(AptBooleanDomain domain)
		{
			if (domain.isConstant())
			{
				bool otherValue = domain.asConstant().getValue();
				return forValue(this.value != otherValue);
			}
			if (this.value)
			{
				return domain.doNOT();
			}
			return domain;
		}

		public virtual AptBooleanDomain doNOT()
		{
			bool flip = true;
			return forValue(this.value ^ flip);
		}

		public virtual AptBooleanDomain doXOR(AptBooleanDomain domain)
		{
			int combined = this.getMask() ^ domain.getMask();
			return BooleanDomain.build(combined);
		}

		public virtual AptBooleanDomain doOR(AptBooleanDomain domain)
		{
			int combined = this.getMask() | domain.getMask();
			return BooleanDomain.build(combined);
		}

		public override bool equals(AptValueDomain domain)
		{
			return domain is BooleanConstant && this.value == ((BooleanConstant) domain).getValue();
		}

		/// <summary>
		/// A non-bad argument is cast to AptBooleanDomain, so any other kind of domain throws
		/// InvalidCastException. The constant survives when the other domain may hold its value;
		/// otherwise the result is the empty boolean domain.
		/// </summary>
		public override AptValueDomain intersect(AptValueDomain domain)
		{
			if (domain.getValueType() == 0)
			{
				return BadDomain.get();
			}
			if (this.value && ((AptBooleanDomain) domain).mayBeTrue() || !this.value && ((AptBooleanDomain) domain).mayBeFalse())
			{
				return new BooleanConstant(this.value);
			}
			return BooleanDomain.getEmpty();
		}

		public override bool isFullDomain()
		{
			return false;
		}

		/// <summary>
		/// Example: true joined with false gives 10 | 5 = 15; bits 1 and 2 are both set, so build
		/// returns a BooleanDomain rather than a constant.
		/// </summary>
		public override AptValueDomain join(AptValueDomain domain)
		{
			if (this.equals(domain))
			{
				return this;
			}
			if (domain.getValueType() == 0)
			{
				return BadDomain.get();
			}
			int ownMask = !this.value?10:5;
			return BooleanDomain.build(((AptBooleanDomain) domain).getMask() | ownMask);
		}

		public BooleanConstant(bool value)
		{
			this.value = value;
		}
	}
}
