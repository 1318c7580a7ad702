/*
 * Reports assignments of kind 29 whose right side is a binary expression that reuses the assigned
 * target as an operand, for a chosen set of operator kinds. The left operand is compared first,
 * and when it matches, only the first kind list decides. The right operand is tried only when the
 * left one does not match. same decides whether two expressions denote the target.
 */
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
    public class UAAO : AuditRule {
        public UAAO() : base(2) {
        }

        public override void visitAssignmentExpression(AptAssignmentExpression expr) {
            if (expr.getKind() != 29)
                return;

            if (!(expr.getRightOperand() is AptBinaryExpression))
                return;

            AptBinaryExpression re = (AptBinaryExpression)expr.getRightOperand();
            // For a target a, the shape a = a op b is judged by this list, and a = b op a by the
            // next one.
            if (same(re.getLeftOperand(), expr.getLeftOperand())) {
                switch (re.getKind()) {
                case 44:
                case 45:
                case 41:
                case 42:
                case 43:
                case 46:
                case 47:
                case 48:
                case 53:
                case 55:
                case 54:
                    break;
                default:
                    return;
                }
            }
            else if (same(re.getRightOperand(), expr.getLeftOperand()))
                switch (re.getKind()) {
                case 41:
                case 53:
                case 55:
                case 54:
                    break;
                // Kind 44 with the target on the right is reported only when the assignment's type
                // is not a string.
                case 44:
                    if (expr.getType().isString())
                        return;
                    break;
                default:
                    return;
                }
            else
                return;

            message(expr, "AuditUAAO.1", null);
        }
        
        /// <summary>
        /// Both expressions must resolve to the same non-null declaration. They then match when
        /// Equals holds, or when both are kind 74 variable accesses whose reference is absent or a
        /// self expression. An access through any other reference, e.g. the same field of another
        /// instance, does not match.
        /// </summary>
        private bool same(AptExpression left, AptExpression right) {
            if (left == null || right == null)
                return false;
                
            AptDeclaration ldecl = left.getReferencedDeclaration();
            AptDeclaration rdecl = right.getReferencedDeclaration();
            if (ldecl != null && ldecl == rdecl) {
                if (left.Equals(right))
                    return true;
                
                int lkind = left.getKind();
                int rkind = right.getKind();
                if (lkind == 74 && lkind == rkind) {
                    AptExpression lreference = ((AptVariableAccessExpression)left).getReference();
                    AptExpression rreference = ((AptVariableAccessExpression)right).getReference();
                    return (lreference == null || lreference is AptSelfExpression) && 
                        (rreference == null || rreference is AptSelfExpression);
                        
                }
            }
            return false;
        }
    }
}
