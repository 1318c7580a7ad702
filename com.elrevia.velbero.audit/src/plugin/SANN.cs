/*
 * Finds synchronized methods that are never called from an unsynchronized context. A call to a
 * synchronized method counts as synchronized if the calling method is synchronized, or if the call
 * lies in the body of an enclosing synchronized statement. Any other call stores
 * nonSynchronizedFlag as the called method's audit data. analyzeMethod then reports each
 * synchronized method with full info that has no NonSynchronizedCall data, so all calls must be
 * visited first.
 */
using System;



using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.util;
using com.elrevia.velbero.core.misc.audit;
using AptObject = com.elrevia.velbero.apt.AptObject;
using AptSynchronizedStatement = com.elrevia.velbero.apt.AptSynchronizedStatement;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary> Rule for methods declared as "synchronized" that are only ever called
	/// from code that is already synchronized.
	/// </summary>
	public class SANN:AuditRuleImpl
	{
		public static readonly NonSynchronizedCall nonSynchronizedFlag = new NonSynchronizedCall();

		/// <summary>
		/// Marker type with no members; its class serves as the audit data key.
		/// </summary>
		public class NonSynchronizedCall:AptAuditData
		{
		}
		
		public SANN():base(EXPRESSION_GRP | DECLARATION_GRP)
		{
		}
		
		public override void  visitMethodCallExpression(AptMethodCallExpression expr)
		{
			AptMethod method = expr.getMethod();
			
			if (method != null && ((AptObject) expr).getDeclaringMethod() != null && ((AptDeclaration) method).isSynchronized() == true)
			{
				// Method is SYNCHRONIZED, method containing call is too => call is synchronized
				if (((AptDeclaration) ((AptObject) expr).getDeclaringMethod()).isSynchronized() == true)
					return ;
				else
				{
					AptObject stmt = (AptObject) expr;
					System.Object tmp = stmt;
					// tmp trails one step behind stmt, so the test sees whether the call sits in
					// the synchronized statement's body rather than in its lock expression; a call
					// inside synchronized(lockOf()) keeps climbing.
					while ((stmt = stmt.getParent()) != null)
					{
						// Call is member of a SYNCHRONIZED statement => call is synchronized
						if (stmt is AptSynchronizedStatement && (object) ((AptSynchronizedStatement) stmt).getBody() == tmp)
						{
							return ;
						}
						tmp = stmt;
					}
					
					// Call is not synchronized
                    NonSynchronizedCall val = (NonSynchronizedCall)method.getAuditData(java.lang.Class.FromType(typeof(NonSynchronizedCall)));
					if (val == null)
						method.setAuditData(nonSynchronizedFlag);
				}
			}
		}
		
		public override void  analyzeMethod(AptMethod method)
		{
			if (((AptDeclaration) method).isSynchronized() == true && Util.hasFullInfo(method) == true)
			{
                if (method.getAuditData(java.lang.Class.FromType(typeof(NonSynchronizedCall))) == null)
				{
					IAuditMessage msg = message(method, "AuditSANN.1", new System.Object[]{method});
					// The autofix is attached only when a message was actually created.
					if (msg != null)
						RefactoringAutofixFactory.changeModifiers(msg, getAutoFixName(msg), (AptDeclaration) method, 64, 0);
				}
			}
		}
	}

}
