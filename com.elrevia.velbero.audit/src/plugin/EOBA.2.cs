/*
 * Flags each visited binary expression of kind 60 or 61 that has an operand of kind 71; no state
 * is kept between visits.
 */
using com.ms.vjsharp.cor.cast;
using com.ms.vjsharp.cor.condop;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.audit.plugin
{
	public class EOBA : AuditRule
	{
		public EOBA() : base(2)
		{
		}
		
		public override void  visitBinaryExpression(com.elrevia.velbero.apt.AptBinaryExpression expr)
		{
			// Gives one message per expression even when both operands match.
			if (((com.elrevia.velbero.apt.AptObject) expr).getKind() == 60 || ((com.elrevia.velbero.apt.AptObject) expr).getKind() == 61)
				if (((com.elrevia.velbero.apt.AptObject) expr.getLeftOperand()).getKind() == 71 || ((com.elrevia.velbero.apt.AptObject) expr.getRightOperand()).getKind() == 71)
					message((com.elrevia.velbero.apt.AptObject) expr, "AuditEOBA.1", null);
		}
	}
}
