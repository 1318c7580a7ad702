/*
 * Models a range expression with a low and a high bound expression, passing kind 171 to the base
 * and visiting the low bound before the high one.
 */
using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptRangeExpression;")]
	public class AptRangeExpressionImpl : AptExpressionImpl, AptRangeExpression
	{
		private AptExpression low;
		private AptExpression high;

		public virtual AptExpression getLowExpression()
		{
			return low;
		}

		public virtual AptExpression getHighExpression()
		{
			return high;
		}
		public override void  visit(AptVisitor visitor)
		{
			visitor.visitRangeExpression(this);
		}

		public override void  visitChildren(AptVisitor visitor)
		{
			// This order makes child lists and pairwise equality compare low with low and high
			// with high.
			visitor.visitExpression(low);
			visitor.visitExpression(high);
		}
		public AptRangeExpressionImpl(AptSourceAccessor sourceAccessor, System.Object ast, AptType type, AptExpression low, AptExpression high):base(sourceAccessor, 171, ast, type)
		{
			this.low = low;
			this.high = high;
		}
	}
}
