/*
 * Reports reachable ordering comparisons whose operand domains, from data-flow analysis, meet at a
 * single boundary value.
 */
namespace com.elrevia.velbero.audit.plugin
{
    using com.elrevia.velbero.core.plugin.audit;
    using com.elrevia.velbero.apt;
    using com.elrevia.velbero.dataflow.values;
    using com.elrevia.velbero.@internal.core.plugin.audit;

    /// <summary>
    /// AuditRICEC:
    /// 
    /// Don't use constant expression in conditional comparisons.
    /// </summary>
    public class RICEC : AuditRule
    {
        /// <summary>
        /// Initializes an instance of this class.
        /// </summary>
        public RICEC() : base(AuditRule.DUF_UNIT)
        {
        }
        
        /// <returns>true</returns>
        public override bool requiresDataFlowAnalysis()
        {
            // Returning true requests data-flow analysis, which the domain checks below rely on.
            return true;
        }

        /// <summary>
        /// @see AptVisitor#visitBinaryExpression
        /// </summary>
        public override void visitBinaryExpression(AptBinaryExpression expr)
        {
            if (!expr.isReachable())
                return;
            
            int op = expr.getKind();
            
            switch (op)
            {
                // Equal and not-equal reach the test below but satisfy neither of its branches, so
                // only the four ordering operators can be reported.
                case (int) AptKind.kEQUAL_OP:
                case (int) AptKind.kNOT_EQUAL_OP:
                case (int) AptKind.kLESS_THAN_OP:
                case (int) AptKind.kGREATER_THAN_OP:
                case (int) AptKind.kLESS_THAN_OR_EQUAL_OP:
                case (int) AptKind.kGREATER_THAN_OR_EQUAL_OP:
                    AptIntegralDomain lop = expr.getLeftOperand().getDomain().asIntegral();
                    AptIntegralDomain rop = expr.getRightOperand().getDomain().asIntegral();
                    // && binds tighter than ||, so the test reads (< or <= and left low equals
                    // right high) or (> or >= and left high equals right low); for example, a left
                    // domain of [5, 9] compared with < against a right domain of [0, 5] is
                    // reported.
                    if (lop != null && rop != null)
                        if ((op == (int) AptKind.kLESS_THAN_OP ||
                             op == (int) AptKind.kLESS_THAN_OR_EQUAL_OP) &&
                                lop.getLowValue() == rop.getHighValue() ||
                            (op == (int) AptKind.kGREATER_THAN_OP ||
                             op == (int) AptKind.kGREATER_THAN_OR_EQUAL_OP) &&
                                lop.getHighValue() == rop.getLowValue())
                            message(expr, "AuditRICEC.1", null);
                    break;
            }
        }
    }
}
