/*
 * Double domain whose two bounds hold one value. When the other operand is also constant, binary
 * arithmetic is folded in double arithmetic into a new DoubleConstant. The new state mask keeps
 * only the bits in 36 from either operand and adds the flags getValueMask finds in the result.
 * Non-constant operands fall back to DoubleDomain's interval rules. Unary operations rebuild the
 * mask from the result alone.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	using System;
	using AptFloatingPointDomain = com.elrevia.velbero.dataflow.values.AptFloatingPointDomain;
	using JavaInterfaces = com.ms.vjsharp.cor.JavaInterfaces;
	
	[JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptFloatingPointDomain;")]
	public class DoubleConstant:DoubleDomain,AptFloatingPointDomain
	{
		override public bool isConstant()
		{
			return true;
		}
		override public AptFloatingPointDomain doADD(AptFloatingPointDomain domain)
		{
			if (domain.isConstant())
			{
				// Only bits within 36, the mask getValueMask gives NaN, carry over from the
				// operands. Example: NaN plus 1.0 folds to NaN with mask 36.
				int resultMask = (stateMask | domain.getStateMask()) & (36);
				double result = lowValue + domain.getLowValue();
				return new DoubleConstant(result, resultMask | getValueMask(result));
			}
			
			return base.doADD(domain);
		}
		override public AptFloatingPointDomain doDEC()
		{
			// Unary results take their mask only from getValueMask, so operand flags are dropped.
			double result = lowValue - 1;
			return new DoubleConstant(result, getValueMask(result));
		}
		override public AptFloatingPointDomain doDIV(AptFloatingPointDomain domain)
		{
			if (domain.isConstant())
			{
				int resultMask = (stateMask | domain.getStateMask()) & (36);
				// Division follows IEEE doubles. Example: 1.0 / 0.0 folds to positive infinity,
				// and getValueMask adds 9; 0.0 / 0.0 gives NaN and mask 36.
				double result = lowValue / domain.getLowValue();
				return new DoubleConstant(result, resultMask | getValueMask(result));
			}
			
			return base.doDIV(domain);
		}
		override public AptFloatingPointDomain doMOD(AptFloatingPointDomain domain)
		{
			if (domain.isConstant())
			{
				int resultMask = (stateMask | domain.getStateMask()) & (36);
				// The remainder takes the sign of the dividend. A zero divisor gives NaN, and
				// getValueMask marks it 36.
				double result = lowValue % domain.getLowValue();
				return new DoubleConstant(result, resultMask | getValueMask(result));
			}
			
			return base.doMOD(domain);
			
		}
		override public AptFloatingPointDomain doINC()
		{
			double result = lowValue + 1;
			return new DoubleConstant(result, getValueMask(result));
		}
		override public AptFloatingPointDomain doMUL(AptFloatingPointDomain domain)
		{
			if (domain.isConstant())
			{
				int resultMask = (stateMask | domain.getStateMask()) & (36);
				double result = lowValue * domain.getLowValue();
				return new DoubleConstant(result, resultMask | getValueMask(result));
			}
			
			return base.doMUL(domain);
		}
		override public AptFloatingPointDomain doNEG()
		{
			// Negating 0.0 gives -0.0, which still compares equal to 0.0 and so gets mask 64.
			double result = -lowValue;
			return new DoubleConstant(result, getValueMask(result));
		}
		override public AptFloatingPointDomain doSUB(AptFloatingPointDomain domain)
		{
			if (domain.isConstant())
			{
				int resultMask = (stateMask | domain.getStateMask()) & (36);
				double result = lowValue - domain.getLowValue();
				return new DoubleConstant(result, resultMask | getValueMask(result));
			}
			
			return base.doSUB(domain);
		}
		public DoubleConstant(double value, int mask):base(value, value, mask)
		{
		}
		
		/// <summary>
		/// Maps positive infinity to 9, negative infinity to 18, NaN to 36, either zero to 64, and
		/// any other value to 0. NaN fails every == test, so it has to be caught by isNaN.
		/// </summary>
		private static int getValueMask(double value)
		{
			if (value == 1.0 / 0.0)
			{
				return 9;
			}
			
			if (value == - 1.0 / 0.0)
			{
				return 18;
			}
			
			if (java.lang.Double.isNaN(value))
			{
				return 36;
			}
			
			if (value == 0.0)
			{
				return 64;
			}
			
			return 0;
		}
		/// <summary>
		/// Derives the state mask from the value itself.
		/// </summary>
		public DoubleConstant(double value):base(value, value, getValueMask(value))
		{
		}
	}
}
