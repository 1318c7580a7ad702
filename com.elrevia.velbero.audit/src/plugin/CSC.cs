/*
 * Reports binary expressions of six particular kinds whose two operands mix a signed and an
 * unsigned integer type. visitBinaryExpression selects the kinds, and the two private helpers
 * classify each operand's declared type, looking one level into a nullable type through its first
 * template parameter.
 */
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.ms.vjsharp.cor;
using java.lang;

namespace com.elrevia.velbero.audit.plugin {
    public class CSC : AuditRuleImpl {
        public CSC() : base(2) { }

        public override void visitBinaryExpression(AptBinaryExpression expr) {
            CSC cSC = this;

            switch (expr.getKind()) {
            case AptObject.GT_EXPRESSION:
            case AptObject.LE_EXPRESSION:
            case AptObject.GE_EXPRESSION:
            case AptObject.EQ_EXPRESSION:
            case AptObject.NE_EXPRESSION:
            case AptObject.LT_EXPRESSION:

                // Either order counts: unsigned with signed, or signed with unsigned. For example,
                // a left operand that is nullable over an unsigned type and a signed right operand
                // make the first half true. Two unsigned or two signed operands report nothing.
                if ((cSC.isUnsignedIntegerType(expr.getLeftOperand().getDeclaredType()) && cSC.isSignedIntegerType(expr.getRightOperand().getDeclaredType())) || (cSC.isSignedIntegerType(expr.getLeftOperand().getDeclaredType()) && cSC.isUnsignedIntegerType(expr.getRightOperand().getDeclaredType())))
                    cSC.message((AptObject) expr, "AuditCSC.1", null);

                return;
            }
        }

        private bool isUnsignedIntegerType(AptType type) {
            if (type.isUnsignedIntegerType())
                return true;

            if (type.isNullable()) {
                // Only the first template parameter is examined and only one level deep; the inner
                // type's own answer is returned directly.
                type = (AptType) type.getTemplateParameters()[0];
                return type.isUnsignedIntegerType();
            }

            return false;
        }

        private bool isSignedIntegerType(AptType type) {
            if (type.isSignedIntegerType())
                return true;

            if (type.isNullable()) {
                type = (AptType) type.getTemplateParameters()[0];
                return type.isSignedIntegerType();
            }

            return false;
        }
    }
}
