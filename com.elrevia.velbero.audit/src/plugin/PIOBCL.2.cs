/*
 * Flags a cast that narrows an int or long division or addition result to short or byte when
 * data-flow analysis finds that result definitely out of bounds, and attaches an auto-fix that
 * casts the left operand to long.
 */
namespace com.elrevia.velbero.audit.plugin
{
    using com.elrevia.velbero.core.plugin.audit;
    using com.elrevia.velbero.apt;
    using com.elrevia.velbero.dataflow.values;
    using com.elrevia.velbero.@internal.core.plugin.audit;

    /// <summary>
    /// AuditPIOBCL:
    /// Overflow may occur when narrowing conversions on primitive types is applied.
    /// </summary>
    public class PIOBCL : AuditRule
    {
        /// <summary>
        /// Initializes an instance of this class.
        /// </summary>
        public PIOBCL() : base(AuditRule.DUF_UNIT)
        {
        }
        
        /// <returns>true</returns>
        public override bool requiresDataFlowAnalysis()
        {
            // Returning true requests data-flow analysis, which visitCastExpression relies on for
            // the operand's integral domain.
            return true;
        }

        /// <summary>
        /// @see AptVisitor#visitCastExpression
        /// </summary>
        public override void visitCastExpression(AptCastExpression expr)
        {
            AptExpression operand = expr.getOperand();
            switch (operand.getKind())
            {
                case (int) AptKind.kDIVIDE:
                case (int) AptKind.kDIVIDE_ASSIGN:
                case (int) AptKind.kPLUS:
                case (int) AptKind.kPLUS_ASSIGN:
                    int kind = operand.getType().getKind();
                    int kind2 = expr.getType().getKind();

                    // For example, (short)(a + b) with int a and b qualifies, while a cast to int,
                    // or a char operand, does not.
                    if ((kind == (int) AptKind.kINT || kind == (int) AptKind.kLONG) &&
                        (kind2 == (int) AptKind.kSHORT || kind2 == (int) AptKind.kBYTE))
                    {
                        AptIntegralDomain dom = operand.getDomain().asIntegral();
                        // A missing domain, or any out-of-bounds value other than DEFINITELY, ends
                        // the check without a report.
                        if (dom == null || dom.getOutOfBounds() != AptIntegralDomain.DEFINITELY)
                            break;

                        IAuditMessage msg = message(operand, "AuditPIOBCL.1", null);
                    
                        if (msg != null)
                        {
                            ESAutoFix fix = new ESAutoFix(msg, getAutoFixName(msg));
                            // Putting (long) before the left operand makes the arithmetic run in
                            // long before the narrowing cast.
                            fix.insert(((AptBinaryExpression)operand).getLeftOperand().getPosition(), "(long)");
                        }
                    }
                    break;
            }
        }
    }
}
