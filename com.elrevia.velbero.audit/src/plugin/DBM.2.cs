/*
 * Uses data-flow bit information on the operands of binary expressions of two kinds, 60 and 61. It
 * reports when the bits that may be non-zero on each side never overlap; all other kinds are
 * ignored.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.parserCommon;

namespace com.elrevia.velbero.audit.plugin
{
	public class DBM : AuditRule
	{
		public DBM():base(2)
		{
		}
		
		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}
		
		public override void  visitBinaryExpression(AptBinaryExpression expr)
		{
            switch (expr.getKind())
            {
                case 61:
                case 60:
                    AptValueDomain leftDomain = expr.getLeftOperand().getDomain();
                    AptValueDomain rightDomain = expr.getRightOperand().getDomain();

                    if (leftDomain is AptIntegralDomain && rightDomain is AptIntegralDomain)
                    {
                        // XOR with -1 inverts the zero-bit mask, giving the bits that may be
                        // non-zero. For example, masks 0x0F and 0xF0 are both non-zero but AND to
                        // 0, so the message is sent carrying both masks.
                        long leftMask = ((AptIntegralDomain)leftDomain).getZeroBitMask() ^ -1L;
                        long rightMask = ((AptIntegralDomain)rightDomain).getZeroBitMask() ^ -1L;

                        // A mask of 0 on either side suppresses the report.
                        if (leftMask != 0 && rightMask != 0 && ((leftMask & rightMask) == 0))
                        {
                            message(expr, "AuditDBM.1", new object[] { new java.lang.Long(leftMask), new java.lang.Long(rightMask) });
                        }
                    }

                    break;
            }
        }
	}
}
