/*
 * Reports object creations whose type is a string type and which pass exactly one argument of
 * expression kind 200.
 */
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.audit.plugin {
    public class CSOSL : AuditRuleImpl {
        public CSOSL() : base(2) { }

        public override void visitObjectCreationExpression(AptObjectCreationExpression expr) {
            CSOSL cSOSL = this;
            AptType type = expr.getType();

                // A null type is skipped before isString is called, and zero or several arguments
                // never match.
                if (type != null && type.isString() && cSOSL.holdStringLiteral(expr.getArguments()))
                    cSOSL.message((AptObject) expr, "AuditCSOSL.1", null);
        }

        private bool holdStringLiteral(AptExpression[] args) {
            return args.Length == 1 && args[0].getKind() == AptObject.STRING_LITERAL_EXPRESSION;
        }
    }
}
