/*
 * Reports calls to virtual methods made without an explicit target from inside constructors and
 * destructors. visitMethodCallExpression collects qualifying calls into a VirtualMethodAccess
 * record stored as audit data on the enclosing method. analyzeMethod later reads that record back
 * and reports each call, using one message key for constructors and another otherwise.
 * analyzeMethod therefore only finds calls that were visited before it ran on that method.
 */
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.lang;
using java.util;
using System;

namespace com.elrevia.velbero.audit.plugin {
    public class CVFCD : AuditRuleImpl {
        public CVFCD() : base(6) { }

        public override void visitMethodCallExpression(AptMethodCallExpression call) {
            AptMethod declaringMethod = call.getDeclaringMethod();

            // A call with a target is skipped, so only calls on the implicit receiver count. Calls
            // with no enclosing method, or outside a constructor or destructor, are skipped as
            // well.
            if (declaringMethod == null || call.getTarget() != null || !declaringMethod.isConstructor() && !declaringMethod.isDestructor())
                return;

            AptClass declaringClass1 = declaringMethod.getDeclaringClass();

            if (declaringClass1 == null)
                return;

            AptMethod method = call.getMethod();

            if (method == null || !method.isVirtual())
                return;

            AptClass declaringClass2 = method.getDeclaringClass();

            // The called method's class must be the enclosing class, a class derived from it, or
            // one of its bases; a virtual method of an unrelated class is ignored.
            if (declaringClass2 == null || !declaringClass2.Equals((object) declaringClass1) && !declaringClass2.isDerivedFrom(declaringClass1) && !declaringClass1.isDerivedFrom(declaringClass2))
                return;

            // The record is looked up by the VirtualMethodAccess class and created on the first
            // qualifying call, so one record per enclosing method gathers all of its calls.
            CVFCD.VirtualMethodAccess virtualMethodAccess = (CVFCD.VirtualMethodAccess) declaringMethod.getAuditData(Class.FromType(typeof(CVFCD.VirtualMethodAccess)));

            if (virtualMethodAccess == null) {
                virtualMethodAccess = new CVFCD.VirtualMethodAccess();
                declaringMethod.setAuditData((AptAuditData) virtualMethodAccess);
            }

            virtualMethodAccess.add(call);
        }

        public override void analyzeMethod(AptMethod method) {
            CVFCD.VirtualMethodAccess virtualMethodAccess = (CVFCD.VirtualMethodAccess) method.getAuditData(Class.FromType(typeof(CVFCD.VirtualMethodAccess)));

                if (virtualMethodAccess == null)
                    return;

                foreach (AptMethodCallExpression call in virtualMethodAccess.getCalls()) {
                    AptMethod calledMethod = call.getMethod();

                        // Given the filter in visitMethodCallExpression, a recorded method that is
                        // not a constructor is a destructor, and it gets the second key.
                        if (method.isConstructor())
                            this.message((AptObject) call, "AuditCVFCD.1", new object[1] {
                (object) calledMethod
              });
                        else
                            this.message((AptObject) call, "AuditCVFCD.2", new object[1] {
                (object) calledMethod
              });
                }
        }

        /// <summary>
        /// Audit data holding wrapped calls in a hash set. CallWrapper defines no Equals or
        /// GetHashCode, so entries are told apart by identity, and the same call added twice is
        /// stored twice. getCalls returns the calls in the set's iteration order, not source order.
        /// </summary>
        [JavaFlags(42)]
        private class VirtualMethodAccess : AptAuditData {
            private HashSet virtualMethods;

            public virtual void add(AptMethodCallExpression call) {
                this.virtualMethods.add((object) new CVFCD.VirtualMethodAccess.CallWrapper(call));
            }

            public virtual AptMethodCallExpression[] getCalls() {
                AptMethodCallExpression[] methodCallExpressionArray = new AptMethodCallExpression[this.virtualMethods.size()];
                java.util.Iterator iterator = (java.util.Iterator) this.virtualMethods.iterator();
                int index = 0;

                    while (iterator.hasNext())
                        methodCallExpressionArray[index++] = ((CVFCD.VirtualMethodAccess.CallWrapper) iterator.next()).call;

                return methodCallExpressionArray;
            }

            [JavaFlags(2)]
            public VirtualMethodAccess() {
                this.virtualMethods = new HashSet();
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

            [JavaFlags(42)]
            private class CallWrapper {
                [JavaFlags(2)]
                public AptMethodCallExpression call;

                public CallWrapper(AptMethodCallExpression call) {
                    this.call = call;
                }

                [JavaFlags(4227077)]
                [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
                public virtual object MemberwiseClone() {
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
}
