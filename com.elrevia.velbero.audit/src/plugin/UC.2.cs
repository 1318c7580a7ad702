/*
 * Reports explicit casts that have no effect on typing, and adds an automatic fix for casts used
 * only to reach a member the operand already has. A cast is reported when its source type equals
 * the target, or is assignable to a non-built-in target outside a few parent contexts. It is also
 * reported when it is the reference of an access expression whose member the operand's class
 * reaches directly or through an overridden method.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.core.plugin.audit;
using com.elrevia.velbero.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin
{
    /** useless cast */
    public class UC : AuditRule {
        public UC() : base(2) {
        }

        /// <summary>
        /// True only for methods: type must derive from the declaring class of one of the methods d
        /// overrides.
        /// </summary>
        private bool inherit(AptClass type, AptDeclaration d) {
            if (d is AptMethod) {
                AptMethod[] overridenMethods = ((AptMethod)d).getOverridden();
                for (int i = 0; i < overridenMethods.Length; ++i)
                    if (type.isDerivedFrom(overridenMethods[i].getDeclaringClass()))
                        return true;
            }
            return false;
        }


        public override void visitCastExpression(AptCastExpression expr) {
            if (expr.isImplicitCast())
                return;
                
            AptType target = expr.getType();
            AptType source = expr.getOperand().getType();
            AptObject parent = expr.getParent();

            if (target.isBad() || source.isBad() || parent == null)
                return;

            // Under parents of kind 72, 26 or 73, the cast is examined further only when target
            // and source are the same type object.
            switch (parent.getKind()) {
            case 72:
            case 26:
            case 73:
                if (target != source)
                    return;
                break;

            }
            
            // Because && binds tighter than ||, source.Equals(target) alone is enough. The
            // assignable case also requires a non-built-in target, a parent not of kind 62, 60 or
            // 61, and a parent that is not a method call.
            if (source.Equals(target) ||
                source.isAssignableTo(target) && !target.isBuitlinType() && 
                parent.getKind() != 62 &&
                parent.getKind() != 60 &&
                parent.getKind() != 61 &&
                !(parent is AptMethodCallExpression) )
            {
                message(expr, "AuditUC.1", null); 
            }
            else if (parent is AptAccessExpression && 
                     ((AptAccessExpression)parent).getReference() == expr)
            {
                AptDeclaration d = ((AptAccessExpression)parent).getReferencedDeclaration();
                if (d != null && source.getReferencedClass() != null)
                    if (source.getReferencedClass().isDerivedFrom(d.getDeclaringClass()) ||
                        inherit(source.getReferencedClass(), d))
                    {
                        IAuditMessage msg = message(expr, "AuditUC.1", null);
                        // The fix keeps only the operand text: for a cast spanning 10–25 with
                        // operand 18–24, it removes 10–17 and 25–25. When message returns null, no
                        // fix is attached.
                        if (msg != null) {
                            ESAutoFix f = new ESAutoFix(msg, getAutoFixName(msg));
                            AptPosition pos = expr.getPosition();
                            AptPosition posx = expr.getOperand().getPosition();
                            f.remove(pos.getStartOffset(), posx.getStartOffset()-1);
                            f.remove(posx.getEndOffset()+1, pos.getEndOffset());
                        }
                    }
            }
        }
    }
}
