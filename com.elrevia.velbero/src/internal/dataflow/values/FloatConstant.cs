/*
 * Models one exact float as a domain whose low and high bounds are equal. When both operands are
 * constants, arithmetic is folded by computing the float result directly and wrapping it in a new
 * constant. A folded result keeps only the NaN flags (36, may-be-NaN plus contains-NaN) from
 * either operand and adds the flags getValueMask derives from the result. When the other operand
 * is a range, each binary operation falls back to the FloatDomain range rule.
 */
using System;




using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.apt;
namespace com.elrevia.velbero.@internal.dataflow.values
{
	public class FloatConstant : FloatDomain, AptFloatingPointDomain
	{
		public override bool isConstant()
		{
			return true;
		}

		public override AptFloatingPointDomain doADD(AptFloatingPointDomain domain)
		{
			if (domain.isConstant())
			{
				int sm = (stateMask | domain.getStateMask()) & 36;
				float l = (lowValue + (float)domain.getLowValue());
				// Example: 1f plus +Infinity gives +Infinity, so the new mask is any carried NaN
				// flags ORed with 9.
				return new FloatConstant(l,sm | FloatConstant.getValueMask(l));
			}
			return base.doADD(domain);
		}

		public override AptFloatingPointDomain doDEC()
		{
			float l = (lowValue - 1f);
			// Unary results take their mask only from the new value, so no flag of this constant
			// survives.
			return new FloatConstant(l,FloatConstant.getValueMask(l));
		}

		public override AptFloatingPointDomain doDIV(AptFloatingPointDomain domain)
		{
			if (domain.isConstant())
			{
				int sm = (stateMask | domain.getStateMask()) & 36;
				// Division by a constant zero is left to float arithmetic: 1f/0f yields +Infinity
				// with mask 9, and 0f/0f yields NaN with mask 36.
				float l = (lowValue / (float)domain.getLowValue());
				return new FloatConstant(l,sm | FloatConstant.getValueMask(l));
			}
			return base.doDIV(domain);
		}

		public override AptFloatingPointDomain doMOD(AptFloatingPointDomain domain)
		{
			if (domain.isConstant())
			{
				int sm = (stateMask | domain.getStateMask()) & 36;
				float l = (lowValue % (float)domain.getLowValue());
				return new FloatConstant(l,sm | FloatConstant.getValueMask(l));
			}
			return base.doMOD(domain);
		}

		public override AptFloatingPointDomain doINC()
		{
			float l = (lowValue + 1f);
			return new FloatConstant(l,FloatConstant.getValueMask(l));
		}

		public override AptFloatingPointDomain doMUL(AptFloatingPointDomain domain)
		{
			if (domain.isConstant())
			{
				int sm = (stateMask | domain.getStateMask()) & 36;
				float l = (lowValue * (float)domain.getLowValue());
				return new FloatConstant(l,sm | FloatConstant.getValueMask(l));
			}
			return base.doMUL(domain);
		}

		public override AptFloatingPointDomain doNEG()
		{
			float l = (-lowValue);
			return new FloatConstant(l,FloatConstant.getValueMask(l));
		}

		public override AptFloatingPointDomain doSUB(AptFloatingPointDomain domain)
		{
			if (domain.isConstant())
			{
				int sm = (stateMask | domain.getStateMask()) & 36;
				float l = (lowValue - (float)domain.getLowValue());
				return new FloatConstant(l,sm | FloatConstant.getValueMask(l));
			}
			return base.doSUB(domain);
		}

		private static int getValueMask(float value)
		{
			// Maps a value to the flags it fixes: +Infinity gives 9 (contains and may be
			// +Infinity), -Infinity gives 18, NaN gives 36, zero gives 64, and any other finite
			// value gives 0.
			return value != System.Single.PositiveInfinity ? (value != System.Single.NegativeInfinity ? (!float.IsNaN(value)?(value != 0?0:64):36):18):9;
		}

		public FloatConstant(float value, int mask):base(value,value,mask)
		{
		}

		/// <summary>
		/// The one-argument constructor derives the mask from the value alone.
		/// </summary>
		public FloatConstant(float value):this(value,FloatConstant.getValueMask(value))
		{
		}
	}
}
