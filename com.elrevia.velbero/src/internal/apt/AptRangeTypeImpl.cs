/*
 * Models a range type described by one bound expression, and evaluates constant integer
 * expressions as long values. The evaluator handles literals, variable initializers and unary or
 * binary operators by recursing through operands and initializers. It limits nesting depth and
 * throws for any expression form it does not handle.
 */
using System;
using java.lang;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{
	[com.ms.vjsharp.cor.JavaInterfaces(@"1;com/elrevia/velbero/apt/AptRangeType;")]
	public partial class AptRangeTypeImpl : AptTypeImpl, AptRangeType
	{
		private AptExpression bound;

		public AptRangeTypeImpl(AptSourceAccessor sourceAccessor, int kind, int primitiveLanguage, AptExpression bound):base(sourceAccessor, kind, primitiveLanguage)
		{
			this.bound = bound;
		}

		public virtual long getLowBound()
		{
			// Both bounds are derived from the same bound expression, with this type passed along.
			return evaluateLowExpression(bound, this);
		}
		
		public virtual long getHighBound()
		{
			return evaluateHighExpression(bound, this);
		}

		public virtual AptExpression getBoundExpression()
		{
			return bound;
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/Exception;")]
		public static long evaluateExpression(AptExpression expr)
		{
			return evaluateExpression(expr, 0);
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/Exception;")]
		private static long evaluateExpression(AptExpression expr, int antiloop)
		{
			// The counter tracks nesting depth, not total calls: each recursive call gets the
			// incremented value while sibling operands share it, so the call at depth 100, the
			// 101st nested level, throws, as happens for variables whose initializers refer to
			// each other in a cycle.
			if (antiloop == 100) throw new java.lang.Exception("May be infinit loop in evaluate");
			antiloop++;
			
			if (expr is AptLiteralExpression)
				return ((AptLiteralExpression) expr).getLongValue();
			if (expr is AptVariableAccessExpression)
			{
				// A variable reference evaluates to its initializer's value, which follows chains
				// of constants.
				AptExpression value = ((AptVariableAccessExpression) expr).getReferencedVariable().getInitValue();
				return evaluateExpression(value, antiloop);
			}
			else if (expr is AptBinaryExpression)
			{
				AptBinaryExpression binaryExpr = (AptBinaryExpression) expr;
				switch (binaryExpr.getKind())
				{
					
					case AptObject.ADD_EXPRESSION : 
						return evaluateExpression(binaryExpr.getLeftOperand(), antiloop) + evaluateExpression(binaryExpr.getRightOperand(), antiloop);
					
					case AptObject.SUB_EXPRESSION : 
						return evaluateExpression(binaryExpr.getLeftOperand(), antiloop) - evaluateExpression(binaryExpr.getRightOperand(), antiloop);
					
					case AptObject.MUL_EXPRESSION : 
						return evaluateExpression(binaryExpr.getLeftOperand(), antiloop) * evaluateExpression(binaryExpr.getRightOperand(), antiloop);
					
					case AptObject.DIV_EXPRESSION : 
						return evaluateExpression(binaryExpr.getLeftOperand(), antiloop) / evaluateExpression(binaryExpr.getRightOperand(), antiloop);
					
					case AptObject.MOD_EXPRESSION : 
						return evaluateExpression(binaryExpr.getLeftOperand(), antiloop) % evaluateExpression(binaryExpr.getRightOperand(), antiloop);
					
					case AptObject.SL_EXPRESSION : 
						// The shift count is the right operand truncated to int, so 1 with a count
						// of 3 gives 8; C# uses only the low six bits of a long shift count.
						return evaluateExpression(binaryExpr.getLeftOperand(), antiloop) << (int) evaluateExpression(binaryExpr.getRightOperand(), antiloop);
					
					case AptObject.SR_EXPRESSION : 
						return evaluateExpression(binaryExpr.getLeftOperand(), antiloop) >> (int) evaluateExpression(binaryExpr.getRightOperand(), antiloop);
					
					case AptObject.BAND_EXPRESSION : 
						return evaluateExpression(binaryExpr.getLeftOperand(), antiloop) & evaluateExpression(binaryExpr.getRightOperand(), antiloop);
					
					case AptObject.BXOR_EXPRESSION : 
						return evaluateExpression(binaryExpr.getLeftOperand(), antiloop) ^ evaluateExpression(binaryExpr.getRightOperand(), antiloop);
					
					case AptObject.BOR_EXPRESSION : 
						return evaluateExpression(binaryExpr.getLeftOperand(), antiloop) | evaluateExpression(binaryExpr.getRightOperand(), antiloop);
					}
			}
			else if (expr is AptUnaryExpression)
			{
				AptUnaryExpression unaryExpr = (AptUnaryExpression) expr;
				switch (unaryExpr.getKind())
				{
					
					case AptObject.CAST_EXPRESSION : 
					case AptObject.IMPLICIT_CAST_EXPRESSION : 
					case AptObject.PLUS_EXPRESSION : 
						return evaluateExpression(unaryExpr.getOperand(), antiloop);
					
					case AptObject.MINUS_EXPRESSION :
						return - evaluateExpression(unaryExpr.getOperand(), antiloop);
					
					case AptObject.BNOT_EXPRESSION : 
						// XOR with -1 flips every bit, so an operand of 5 gives -6.
						return (evaluateExpression(unaryExpr.getOperand(), antiloop)) ^ - 1;
					}
			}
			
			// Binary and unary kinds missing from the switches fall through to here, as do all
			// other expression types.
			throw new java.lang.Exception("Unsupported expression in evaluate. Expression kind=" + expr.getKind());
		}
	}
}
