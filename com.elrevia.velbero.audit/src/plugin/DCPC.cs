/*
 * Reports a class or struct that is copied somewhere but has no constructor taking a single
 * pointer to its own class. The visitors call setCopyable on the type of an assignment's left
 * side, of a variable's initial value, and of each method's return value and parameters. The first
 * such site per class is stored on that class as Copyable audit data. analyzeClass reports only
 * classes that carry this data, so the visits must have run first, and it attaches the stored site
 * as a second message.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.elrevia.velbero.audit.plugin{
    using AptAssignmentExpression = com.elrevia.velbero.apt.AptAssignmentExpression;
    using AptClass = com.elrevia.velbero.apt.AptClass;
using AptMethod = com.elrevia.velbero.apt.AptMethod;
    using AptVariable = com.elrevia.velbero.apt.AptVariable;

    public class DCPC : AuditRuleImpl {
        public DCPC(): base(6) {}

        private void  setCopyable(AptType type, AptObject expr) {
            if (type.isClass() || type.isStruct()) {
                AptClass cls = type.getReferencedClass();
                // Only the first recorded site is kept; later copies of the same class never
                // overwrite it.
                if ((cls != null) && (cls.getAuditData(java.lang.Class.FromType(typeof(DCPC.Copyable))) == null))
                    cls.setAuditData(new DCPC.Copyable(expr.getPosition()));
            }
        }
        
        public override void  visitAssignmentExpression(AptAssignmentExpression expr) {
			DCPC _dcpc = this;
            AptExpression leftOp = expr.getLeftOperand();
            // The whole assignment is passed, so the recorded position is the assignment's rather
            // than the left operand's.
            _dcpc.setCopyable(leftOp.getType(), expr);
        }
        
        public override void  visitVariable(AptVariable var) {
			DCPC _dcpc = this;
            AptExpression init = var.getInitValue();
            if (init != null)
                _dcpc.setCopyable(init.getType(), init);
        }
        
        public override void  visitMethod(AptMethod method) {
			DCPC _dcpc = this;
            _dcpc.setCopyable(method.getReturnType(), method);
            AptVariable[] prm = method.getParameters();
            for (int i = 0; i < prm.Length; i++)
                _dcpc.setCopyable(prm[i].getType(), prm[i]);
        }
        
        public override void  analyzeClass(AptClass cls) {
            DCPC.Copyable copyable = (DCPC.Copyable) cls.getAuditData(java.lang.Class.FromType(typeof(DCPC.Copyable)));
            if (copyable != null) {
                AptMethod[] consts = cls.getConstructors();
                for (int i = 0; i < consts.Length; i++) {
                    AptVariable[] consParams = consts[i].getParameters();
                    // A constructor counts only when it has exactly one parameter, that parameter
                    // is a pointer, and it points to this same class. Finding one ends the check
                    // without a message.
                    if (consParams.Length == 1) {
                        AptType ptrType = consParams[0].getType();
                        if (ptrType.isPointer() && (ptrType.getReferencedClass() == cls))
                            return ;
                    }
                }
                
                // message can return null, and the secondary message pointing at the copy site is
                // added only when it does not.
                IAuditMessage msg = message(cls, "AuditDCPC.1", null);
                if (msg != null)
                    message(msg, copyable.copiedHere, "AuditDCPC.2", null);
            }
        }

		[JavaFlags(40)]
        public class Copyable : AptAuditData {
            [JavaFlags(0)]
            public AptPosition copiedHere;

            [JavaFlags(0)]
            public Copyable(AptPosition pos) {
                copiedHere = pos;
            }
            
            [JavaFlags(4227077)]
            public new virtual object MemberwiseClone() {
                ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }
            
            [JavaFlags(4227073)]
            public override string ToString() {
                return ObjectImpl.jloToString(this);
            }
        }
    }
}
