/*
 * Reports variables whose initial value is a constant of a built-in type and that are never
 * assigned elsewhere and not already read-only or final. When possible it attaches an autofix that
 * changes their modifiers. visitVariableAccessExpression marks each variable written outside its
 * initializer by setting updatableFlag as audit data, and analyzeVariable skips marked variables.
 * Every write must therefore be visited before the variable is analyzed.
 */
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.core.misc.audit;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.lang;

namespace com.elrevia.velbero.audit.plugin {
    public class CVSBF : AuditRuleImpl {
        /// <summary>
        /// One shared instance marks every variable; only its presence is checked, and it carries
        /// no data.
        /// </summary>
        [JavaFlags(24)]
        public static readonly CVSBF.UpdatableVariable updatableFlag = new CVSBF.UpdatableVariable();

        public CVSBF()
          : base(4102) {
        }

        public override void visitVariableAccessExpression(AptVariableAccessExpression expr) {
            if (!expr.isLValue())
                return;

            AptDeclaration referencedDeclaration = expr.getReferencedDeclaration();

                if (referencedDeclaration == null)
                    return;

            AptVariable aptVariable = (AptVariable)referencedDeclaration;
            AptExpression initializer = aptVariable.getInitializer();

            // A write that is part of the initializer itself is not an update, and a variable
            // without an initializer is never marked.
            if (expr.getParent() == initializer || initializer == null)
                return;

            if (((AptDeclaration) aptVariable).getAuditData(Class.FromType(typeof(CVSBF.UpdatableVariable))) != null)
                return;

            ((AptDeclaration) aptVariable).setAuditData((AptAuditData) CVSBF.updatableFlag);
        }

        public override void analyzeVariable(AptVariable var) {
            AptExpression initValue = var.getInitValue();

                if (initValue == null || !initValue.isConstant()) return;

                AptType type = initValue.getType();

                if (!type.isBuitlinType()) return;

                // Non-local variables are reported only when Util.hasFullInfo holds for them;
                // local variables need no such check.
                if (((AptDeclaration) var).getAuditData(Class.FromType(typeof(CVSBF.UpdatableVariable))) != null ||((AptDeclaration) var).isReadOnly() || ((AptDeclaration) var).isFinal() || !var.isLocalVariable() && !Util.hasFullInfo(var))
                    return;

                IAuditMessage message = this.message((AptObject) var, var.isLocalVariable() ? "AuditCVSBF.1" : "AuditCVSBF.2", new object[1] {
              (object) ((AptDeclaration) var).getName()
            });

                // The autofix, which passes 0 and 32 to changeModifiers, is attached only when a
                // message was created and isSingleDeclaration holds.
                if (message == null || !var.isSingleDeclaration())
                    return;

            RefactoringAutofixFactory.changeModifiers(message, this.getAutoFixName(message), var, 0, 32);
        }

        [JavaFlags(40)]
        public class UpdatableVariable : AptAuditData {
            [JavaFlags(0)]
            public UpdatableVariable() {
            }

            [JavaFlags(4227077)]
            [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            public new virtual object MemberwiseClone() {
                ObjectImpl.clone((object) this);
                return base.MemberwiseClone();
            }

            [JavaFlags(4227073)]
            public override string ToString() {
                return ObjectImpl.jloToString((object) this);
            }
        }
    }
}
