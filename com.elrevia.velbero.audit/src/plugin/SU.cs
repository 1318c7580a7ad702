/*
 * Reports the first statement of each run of unreachable statements inside methods that are not
 * obscure. The reachable flag carries state across visits: a reachable statement sets it and a
 * reported statement clears it, so the statements after a reported one stay silent until a
 * reachable one appears. The exception classes are looked up once through init, which
 * visitStatement calls before anything else.
 */
using System;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin {
	
	/// <summary>Audits code for <code>SU</code>: <em>Unreachable program fragments</em>.
	/// <p>
	/// When the Java compiler translates unreachable source code, the compiler need not
	/// generate bytecode for the offending fragment.  On the other hand, if the fragment
	/// is reachable, the javac compiler must use one of the bytecode jump instructions,
	/// a Java instruction with an inherent execution-time cost.  Therefore, if a program
	/// appears to contain unreachable code, use the cause -O15 or otherwise to test
	/// whether the offending code is gone in the list file.</p>
	/// </summary> */
	public class SU:AuditRuleImpl {
		
		/// <summary>  True if current statement is reachable </summary>
		private bool reachable;
		
		/// <summary>  Lazily created array of unchecked exception classes </summary>
		private AptClass[] uncheckedExceptions = null;

		/// <summary>  Lazily created throwable exception </summary>
		private AptClass throwableException = null;

		/// <summary>  Lazily created base exception </summary>
		private AptClass baseException = null;
		
		public SU():base(4097) {
		}
		
		/// <summary>
		/// The null check on uncheckedExceptions makes the lookups happen only on the first call
		/// for this rule instance.
		/// </summary>
		public virtual void  init() {
			if (uncheckedExceptions == null) {
				AptModel model = this.getModel();
				this.uncheckedExceptions = new AptClass[]{
				                                        	model.findClass("java.lang.RuntimeException"), 
				                                        	model.findClass("java.lang.Error"), 
				                                        	model.findClass("System.Exception")
				                                        };
				this.throwableException = model.findClass("java.lang.Throwable");
				this.baseException = model.findClass("java.lang.Exception");
			}
		}
		
		private bool isCatchRuntimeExceptionBody(AptStatement stmt) {
			AptObject obj;

			AptObject next = stmt;
			// Walks outward from the statement. The first enclosing catch clause decides the
			// answer, but a try whose finally clause is the child just left returns true before
			// any outer catch is seen.
			while ((obj = next.getParent()) != null) {
				if (obj is AptCatchClause) {
					var param = ((AptCatchClause) obj).getParameter();
					if (param == null) {
						return true; // Java grammar couldn't determine exception type : default case during miss parse
					}
					AptClass cl = param.getType().getReferencedClass();
					if (cl != null) {
						if (cl == this.throwableException || cl == this.baseException) {
							return true;
						}
						else {
							// Any other caught class counts when it derives from one of the three
							// unchecked exception classes. Otherwise, including when the caught
							// type has no resolved class, the nearest catch gives false.
							for (int i = 0; i < this.uncheckedExceptions.Length; i++) {
								if (cl.isDerivedFrom(this.uncheckedExceptions[i])) {
									return true;
								}
							}
						}
					}
					return false;
				}
				else {
					if (obj is AptTryStatement && ((AptTryStatement) obj).getFinallyClause() == next) {
						return true;
					}
				}
				next = obj;
			}
			return false;
		}
		
		public override void  visitStatement(AptStatement stmt) {
			init();
			AptMethod method = stmt.getDeclaringMethod();
			if (method != null && !method.isObscure()) {
				if (!stmt.isReachable()) {
					// Compound, empty and declaration statements, and statements in bodies
					// accepted by isCatchRuntimeExceptionBody, never report and leave the flag
					// unchanged. Because reachable starts false, an unreachable statement seen
					// before any reachable one is not reported.
					if (
						!(stmt is AptCompoundStatement || stmt is AptEmptyStatement || stmt is AptDeclarationStatement || this.isCatchRuntimeExceptionBody(stmt)) &&
						reachable
					) {
						message(stmt, "AuditSU.1", null);
						reachable = false;
					}
				}
				else {
					reachable = true;
				}
			}
		}
	}
}
