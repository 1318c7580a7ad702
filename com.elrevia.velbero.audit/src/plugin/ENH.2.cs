/*
 * Finds exceptions that are thrown but never caught and reports them at public static entry points
 * and at call sites that catch other exceptions. During the visit, each throw that is not caught
 * inside its own method is stored in that method's MethodThrows record. Each call is stored as a
 * PropagatedException edge on the called method's record, and also on each overrider's record.
 * analyzeModel then spreads thrown exceptions along these edges until nothing changes, and reports
 * the result. Records are attached to methods as audit data and also linked through chain, so the
 * later passes can reach each one.
 */
using System;
using System.Collections;
using com.ms.vjsharp.cor.cast;
using com.ms.vjsharp.cor.condop;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.audit.plugin
{
	
	
	public class ENH : AuditRule
	{
		/// <summary>
		/// Head of a singly linked list of every MethodThrows record created so far; new records go
		/// at the front, so the list runs in reverse creation order.
		/// </summary>
		[JavaFlags(0)]
		public ENH.MethodThrows chain = null;
		
		public ENH() : base(7)
		{
		}
		
		/// <summary>
		/// Returns the record cached on the method, or creates one. A new record is pushed onto
		/// chain and attached, so the same method always gets the same record and its sets keep
		/// growing.
		/// </summary>
		[JavaFlags(18)]
		private ENH.MethodThrows getMethodThrows(com.elrevia.velbero.apt.AptMethod method)
		{
			ENH.MethodThrows data = (ENH.MethodThrows) ((com.elrevia.velbero.apt.AptDeclaration) method).getAuditData(java.lang.Class.FromType(typeof(ENH.MethodThrows)));
			if (data == null)
			{
				chain = data = new ENH.MethodThrows(method, chain);
				((com.elrevia.velbero.apt.AptDeclaration) method).setAuditData(data);
			}
			return data;
		}
		
		/// <summary>
		/// Records a call edge from the called method back to the caller, along with the exception
		/// classes caught around the call inside the caller.
		/// </summary>
		public override void  visitMethodCallExpression(com.elrevia.velbero.apt.AptMethodCallExpression expr)
		{
			ENH rule = this;
			com.elrevia.velbero.apt.AptMethod called = expr.getMethod();
			com.elrevia.velbero.apt.AptMethod caller = ((com.elrevia.velbero.apt.AptObject) expr).getDeclaringMethod();
			// Direct self-calls are skipped, so a record never feeds its own set;
			// propagateExceptions iterates one set while adding to the caller's.
			if (called != null && caller != null && called != caller)
			{
				ENH.MethodThrows calledThrows = rule.getMethodThrows(called);
				ENH.MethodThrows callerThrows = rule.getMethodThrows(caller);
				com.elrevia.velbero.util.SafeArrayList caught = new com.elrevia.velbero.util.SafeArrayList();
				com.elrevia.velbero.apt.AptObject node = expr;
				com.elrevia.velbero.apt.AptObject child = expr;
				// Climbs from the call toward the caller; child is the node the climb came from,
				// which tells whether the call sits in a try body or in a catch or finally block.
				for (; (node = node.getParent()) != caller; child = node)
				{
					if (node is com.elrevia.velbero.apt.AptTryStatement)
					{
						com.elrevia.velbero.apt.AptTryStatement tryStmt = (com.elrevia.velbero.apt.AptTryStatement) node;
						// Catch clauses only guard the try body, so a call inside a catch or
						// finally block of this try gains nothing from them.
						if (tryStmt.getBody() == child)
						{
							foreach (com.elrevia.velbero.apt.AptCatchClause clause in tryStmt.getCatchClauses())
							{
								com.elrevia.velbero.apt.AptVariable parameter = clause.getParameter();
								// A clause without a parameter catches everything, so the method
								// returns early and this call adds no edge.
								if (parameter != null)
								{
									com.elrevia.velbero.apt.AptType type = parameter.getType();
									if (type != null)
									{
										com.elrevia.velbero.apt.AptClass exceptionClass = type.getReferencedClass();
										if (exceptionClass != null)
											((java.util.ArrayList) caught).add(exceptionClass);
									}
								}
								else
									return ;
							}
						}
					}
				}
				// The edge keeps the call position for reports and the caller record as the place
				// where uncaught exceptions go.
				ENH.PropagatedException propagated = new ENH.PropagatedException();
				propagated.call = ((com.elrevia.velbero.apt.AptObject) expr).getPosition();
				propagated.caller = callerThrows;
				propagated.catchedExceptions = (com.elrevia.velbero.apt.AptClass[]) caught.toArray((System.Object[]) new com.elrevia.velbero.apt.AptClass[((java.util.ArrayList) caught).size()]);
				((java.util.ArrayList) calledThrows.propagatedExceptions).add(propagated);
				// The overrider list is fetched once per called method and reused for its later
				// calls.
				if (calledThrows.overrideBy == null)
					calledThrows.overrideBy = called.getOverriders();
				com.elrevia.velbero.apt.AptMethod[] overriders = calledThrows.overrideBy;
				// A call may reach any overrider, so the same edge is added to each overrider's
				// record too, except when the overrider is the caller itself.
				for (int index = 0; index < overriders.Length; index++)
					if (overriders[index] != caller)
						((java.util.ArrayList) rule.getMethodThrows(overriders[index]).propagatedExceptions).add(propagated);
			}
		}
		
		/// <summary>
		/// Stores the thrown class on the declaring method's record unless an enclosing try in the
		/// same method catches it.
		/// </summary>
		public override void  visitThrowStatement(com.elrevia.velbero.apt.AptThrowStatement stmt)
		{
			ENH rule = this;
			com.elrevia.velbero.apt.AptMethod method = ((com.elrevia.velbero.apt.AptObject) stmt).getDeclaringMethod();
			if (method == null)
				return ;
			com.elrevia.velbero.apt.AptExpression thrown = stmt.getExpression();
			com.elrevia.velbero.apt.AptType type;
			if (thrown != null)
				type = thrown.getType();
			else
			{
				// A throw with no expression rethrows, so its type comes from the parameter of the
				// nearest enclosing catch clause.
				com.elrevia.velbero.apt.AptObject node = stmt;
				com.elrevia.velbero.apt.AptObject parent;
				do
				{
					parent = node.getParent();
					node = parent;
				}
				while (parent != null && node != method && !(node is com.elrevia.velbero.apt.AptCatchClause));
				if (node == null)
					return ;
				com.elrevia.velbero.apt.AptVariable parameter = ((com.elrevia.velbero.apt.AptCatchClause) node).getParameter();
				if (parameter == null)
					return ;
				type = parameter.getType();
			}
			if (type == null)
				return ;
			com.elrevia.velbero.apt.AptClass exceptionClass = type.getReferencedClass();
			if (exceptionClass != null)
			{
				ENH.MethodThrows methodThrows = rule.getMethodThrows(method);
				com.elrevia.velbero.apt.AptObject node = stmt;
				com.elrevia.velbero.apt.AptObject child = stmt;
				// Same climb as for calls, but it checks subclassing here, so a throw of a
				// subclass of a caught class counts as handled and is not recorded.
				for (; (node = node.getParent()) != method; child = node)
				{
					if (node is com.elrevia.velbero.apt.AptTryStatement)
					{
						com.elrevia.velbero.apt.AptTryStatement tryStmt = (com.elrevia.velbero.apt.AptTryStatement) node;
						if (tryStmt.getBody() == child)
						{
							foreach (com.elrevia.velbero.apt.AptCatchClause clause in tryStmt.getCatchClauses())
							{
								com.elrevia.velbero.apt.AptVariable parameter = clause.getParameter();
								if (parameter != null)
								{
									com.elrevia.velbero.apt.AptType caughtType = parameter.getType();
									if (caughtType != null)
									{
										com.elrevia.velbero.apt.AptClass caughtClass = caughtType.getReferencedClass();
										if (exceptionClass.isDerivedFrom(caughtClass))
											return ;
									}
								}
								else
									return ;
							}
						}
					}
				}
				// thrownExceptions is a HashSet and ThrownException equality compares only the
				// class, so a second throw of the same class adds nothing and the first position
				// stays.
				ENH.ThrownException thrownException = new ENH.ThrownException();
				thrownException.throwPos = ((com.elrevia.velbero.apt.AptObject) stmt).getPosition();
				thrownException.exception = exceptionClass;
				methodThrows.thrownExceptions.add(thrownException);
			}
		}
		
		/// <summary>
		/// Both passes need every visit to be done first; propagation must run before reporting so
		/// callers hold their inherited exceptions.
		/// </summary>
		public override void  analyzeModel(com.elrevia.velbero.apt.AptModel model)
		{
			ENH rule = this;
			rule.propagateExceptions();
			rule.reportExceptions();
		}
		
		/// <summary>
		/// Repeats until a full pass adds nothing. Sets only grow and are bounded by the exception
		/// classes seen, so the loop ends. For example, if C throws E, B calls C with no try, and A
		/// calls B under a catch of E2 unrelated to E, E reaches B and then A, in one pass or two
		/// depending on chain order. A final pass with no additions stops the loop.
		/// </summary>
		private void  propagateExceptions()
		{
			bool changed;
			do 
			{
				changed = false;
				for (ENH.MethodThrows methodThrows = chain; methodThrows != null; methodThrows = methodThrows.next)
				{
					int index = 0;
					for (int count = ((java.util.ArrayList) methodThrows.propagatedExceptions).size(); index < count; index++)
					{
						ENH.PropagatedException propagated = (ENH.PropagatedException) ((java.util.ArrayList) methodThrows.propagatedExceptions).get(index);
						if (!methodThrows.thrownExceptions.isEmpty())
						{
							java.util.Iterator iterator = methodThrows.thrownExceptions.iterator();
							while (iterator.hasNext())
							{
								ENH.ThrownException thrown = (ENH.ThrownException) iterator.next();
								bool caught = false;
								// An exception passes to the caller only if it derives from none
								// of the classes caught around that call.
								for (int catchIndex = 0; catchIndex < propagated.catchedExceptions.Length; catchIndex++)
									if (thrown.exception.isDerivedFrom(propagated.catchedExceptions[catchIndex]))
									{
										caught = true;
										break;
									}
								// HashSet.add returns true only for a new class, so changed tracks
								// growth alone.
								if (!caught)
									changed |= propagated.caller.thrownExceptions.add(thrown);
							}
						}
					}
				}
			}
			while (changed);
		}
		
		/// <summary>
		/// Reports each method that still holds thrown exceptions, either as an entry point or at
		/// the call sites that catch only part of them.
		/// </summary>
		private void  reportExceptions()
		{
			for (ENH.MethodThrows methodThrows = chain; methodThrows != null; methodThrows = methodThrows.next)
			{
				if (methodThrows.thrownExceptions.size() != 0)
				{
					com.elrevia.velbero.apt.AptMethod method = methodThrows.method;
					// Entry points are public static methods named "Main" under language code 2 or
					// "main" under language code 1.
					if (((com.elrevia.velbero.apt.AptDeclaration) method).isPublic() && ((com.elrevia.velbero.apt.AptDeclaration) method).isStatic() && ((((com.elrevia.velbero.apt.AptObject) method).getLanguage() == 2 && "Main".Equals(((com.elrevia.velbero.apt.AptDeclaration) method).getName())) || (((com.elrevia.velbero.apt.AptObject) method).getLanguage() == 1 && "main".Equals(((com.elrevia.velbero.apt.AptDeclaration) method).getName()))))
					{
						com.elrevia.velbero.core.plugin.audit.IAuditMessage mainMessage = message(method, "AuditENH.1", null);
						java.util.Iterator iterator = methodThrows.thrownExceptions.iterator();
						while (iterator.hasNext())
						{
							ENH.ThrownException thrown = (ENH.ThrownException) iterator.next();
							ENH rule = this;
							com.elrevia.velbero.core.plugin.audit.IAuditMessage parentMessage = mainMessage;
							com.elrevia.velbero.apt.AptPosition position = thrown.throwPos;
							System.String key = "AuditENH.2";
							int length = 1;
							System.Object[] args = new System.Object[length];
							args[0] = thrown.exception;
							rule.message(parentMessage, position, key, args);
						}
						// An entry point's exceptions are reported under the method itself, not at
						// its call sites.
						continue;
					}
					int index = 0;
					for (int count = ((java.util.ArrayList) methodThrows.propagatedExceptions).size(); index < count; index++)
					{
						ENH.PropagatedException propagated = (ENH.PropagatedException) ((java.util.ArrayList) methodThrows.propagatedExceptions).get(index);
						java.util.Iterator iterator = methodThrows.thrownExceptions.iterator();
						com.elrevia.velbero.core.plugin.audit.IAuditMessage callMessage = null;
						while (iterator.hasNext())
						{
							ENH.ThrownException thrown = (ENH.ThrownException) iterator.next();
							int catchCount = propagated.catchedExceptions.Length;
							// A call with no catch around it is not reported here; its exceptions
							// have already passed on to the caller.
							if (catchCount > 0)
							{
								bool caught = false;
								for (int catchIndex = 0; catchIndex < catchCount; catchIndex++)
									if (thrown.exception.isDerivedFrom(propagated.catchedExceptions[catchIndex]))
									{
										caught = true;
										break;
									}
								if (!caught)
								{
									// One parent message per call site, created on the first
									// uncaught exception, groups every uncaught exception thrown
									// through that call.
									if (callMessage == null)
										callMessage = message(propagated.call, "AuditENH.3", null);
									ENH rule = this;
									com.elrevia.velbero.core.plugin.audit.IAuditMessage parentMessage = callMessage;
									com.elrevia.velbero.apt.AptPosition position = thrown.throwPos;
									System.String key = "AuditENH.2";
									int length = 1;
									System.Object[] args = new System.Object[length];
									args[0] = thrown.exception;
									rule.message(parentMessage, position, key, args);
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// An edge from a called method back to one call site: where the call is, what is caught
		/// around it and whose set receives the rest.
		/// </summary>
		[JavaFlags(40)]
		public class PropagatedException : System.Object
		{
			[JavaFlags(0)]
			public com.elrevia.velbero.apt.AptPosition call = null;
			
			[JavaFlags(0)]
			public com.elrevia.velbero.apt.AptClass[] catchedExceptions = null;
			
			[JavaFlags(0)]
			public ENH.MethodThrows caller = null;
			
			[JavaFlags(0)]
			public PropagatedException()
			{
			}
			
			
			[JavaFlags(4227076)]
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[JavaFlags(4227073)]
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}
		/// <summary>
		/// One uncaught exception class together with the position of the throw that first produced
		/// it.
		/// </summary>
		[JavaFlags(40)]
		public class ThrownException : System.Object
		{
			[JavaFlags(0)]
			public com.elrevia.velbero.apt.AptClass exception = null;
			
			[JavaFlags(0)]
			public com.elrevia.velbero.apt.AptPosition throwPos = null;
			
			/// <summary>
			/// Equality and hash both depend only on the exception class, so a set holds one entry
			/// per class.
			/// </summary>
			public override bool Equals(System.Object o)
			{
				return (o is ENH.ThrownException) && ((ENH.ThrownException) o).exception == exception;
			}
			public override int GetHashCode()
			{
				System.Object a = exception;
				return (a is System.String)?com.ms.vjsharp.lang.StringImpl.hashCode((System.String) a):((System.Object) a).GetHashCode();
			}
			
			[JavaFlags(0)]
			public ThrownException()
			{
			}
			
			
			[JavaFlags(4227076)]
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[JavaFlags(4227073)]
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}
		/// <summary>
		/// Per-method state: the thrown set, incoming call edges, the cached overrider list and the
		/// chain link.
		/// </summary>
		[JavaFlags(40)]
		public class MethodThrows : com.elrevia.velbero.apt.AptAuditData
		{
			[JavaFlags(0)]
			public com.elrevia.velbero.util.SafeArrayList propagatedExceptions = null;
			
			[JavaFlags(0)]
			public java.util.HashSet thrownExceptions = null;
			
			[JavaFlags(0)]
			public com.elrevia.velbero.apt.AptMethod[] overrideBy = null;
			
			[JavaFlags(0)]
			public ENH.MethodThrows next = null;
			
			[JavaFlags(0)]
			public com.elrevia.velbero.apt.AptMethod method = null;
			
			/// <summary>
			/// The constructor takes the current chain head as next; getMethodThrows then makes
			/// this record the new head.
			/// </summary>
			[JavaFlags(0)]
			public MethodThrows(com.elrevia.velbero.apt.AptMethod method, ENH.MethodThrows chain)
			{
				this.method = method;
				this.propagatedExceptions = new com.elrevia.velbero.util.SafeArrayList();
				this.thrownExceptions = new java.util.HashSet();
				this.next = chain;
			}
			
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			[JavaFlags(4227076)]
			public override System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[JavaFlags(4227073)]
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}
	}
}
