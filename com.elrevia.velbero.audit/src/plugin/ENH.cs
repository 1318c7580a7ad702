/*
 * Tracks which exception classes can escape each method and reports those that reach a main method
 * or get past the catch clauses around a call. During the model visit, visitThrowStatement records
 * exceptions that are thrown and not caught locally. visitMethodCallExpression records each call
 * site, with the catch classes enclosing it, on the called method and on its overriders.
 * Per-method state lives in MethodThrows objects, which are attached to each method as audit data
 * and linked through chain. analyzeModel then runs buildClosure to push uncaught exceptions from
 * callees to callers until nothing changes, and checkForUnhandledExceptions reports the result, so
 * it depends on the visits having run first.
 */
namespace com.elrevia.velbero.audit.plugin
{
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using java.lang;
	using java.util;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	using AptMethodCallExpression = com.elrevia.velbero.apt.AptMethodCallExpression;
	using AptPosition = com.elrevia.velbero.apt.AptPosition;
	using AptThrowStatement = com.elrevia.velbero.apt.AptThrowStatement;
	using AptVariable = com.elrevia.velbero.apt.AptVariable;
	using IAuditMessage = com.elrevia.velbero.core.audit.IAuditMessage;
	using SafeArrayList = com.elrevia.velbero.util.SafeArrayList;
	using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;
	[JavaFlags(32)]
	public class ENH : AuditRuleImpl
	{
		/// <summary>
		/// Head of a singly linked list of every MethodThrows created, newest first. buildClosure
		/// and checkForUnhandledExceptions reach all tracked methods through it, and while it is
		/// null they report nothing.
		/// </summary>
		private MethodThrows chain;

		public ENH() : base(7)
		{
		}

		[JavaFlags(18)]
		private MethodThrows getThrows(com.elrevia.velbero.apt.AptMethod method)
		{
            // Returns the single MethodThrows cached on the method. The first request creates it,
            // prepends it to chain and stores it as the method's audit data, so each method
            // appears on the chain exactly once.
            MethodThrows result = (MethodThrows)(object)method.getAuditData(Class.FromType(typeof(MethodThrows)));
            if (result == null)
            {
                chain = result = new MethodThrows(method, chain);
                method.setAuditData(result);
            }
            return result;
        }

        public override void visitMethodCallExpression(com.elrevia.velbero.apt.AptMethodCallExpression expr)
        {
            ENH plugin = this;
            com.elrevia.velbero.apt.AptMethod called = expr.getMethod();
            com.elrevia.velbero.apt.AptMethod declaring = expr.getDeclaringMethod();
            // Skips calls whose target or enclosing method is unknown, and calls of a method to
            // itself.
            if (called != null && declaring != null && called != declaring)
            {
                MethodThrows calledThrows = plugin.getThrows(called);
                MethodThrows declaringThrows = plugin.getThrows(declaring);
                SafeArrayList catchedExceptions = new SafeArrayList();
                com.elrevia.velbero.apt.AptObject current = expr, from = expr;
                com.elrevia.velbero.apt.AptTryStatement tryStmt;
                // Walks from the call up to the enclosing method, with from holding the child the
                // walk came through. A try statement's catch clauses therefore count only when the
                // call lies in that try's body, not in its catch or finally parts.
                while ((current = current.getParent()) != declaring)
                {
                    if (current is com.elrevia.velbero.apt.AptTryStatement)
                    {
                        tryStmt = (com.elrevia.velbero.apt.AptTryStatement)(object)current;
                        if (tryStmt.getBody() == from)
                        {
                            foreach (com.elrevia.velbero.apt.AptCatchClause clause in tryStmt.getCatchClauses())
                            {
                                com.elrevia.velbero.apt.AptVariable parameter = clause.getParameter();
                                if (parameter != null)
                                {
                                    com.elrevia.velbero.apt.AptType varType = parameter.getType();
                                    if (varType != null)
                                    {
                                        com.elrevia.velbero.apt.AptClass varClass = varType.getReferencedClass();
                                        // A catch parameter whose class can't be resolved adds
                                        // nothing, so it matches no exception in later checks.
                                        if (varClass != null)
                                            catchedExceptions.add(varClass);
                                    }
                                }
                                else return;
                            }
                        }
                    }
                    from = current;
                }

                // Describes this call site: its position, the caller's MethodThrows that receives
                // exceptions passing through it, and the enclosing catch classes, innermost first.
                // The same object is shared by the called method and all its overriders.
                PropagatedException pe = new PropagatedException();
                pe.call = expr.getPosition();
                pe.caller = declaringThrows;
                pe.catchedExceptions = (com.elrevia.velbero.apt.AptClass[])(object)(object[])catchedExceptions.toArray((object[])new com.elrevia.velbero.apt.AptClass[catchedExceptions.size()]);
                calledThrows.propagatedExceptions.add(pe);
                // getOverriders is asked once per method and the answer is cached in overrideBy.
                // The call is also recorded on each overrider, since it may dispatch to any of
                // them, except one that is the calling method itself.
                if (calledThrows.overrideBy == null)
                    calledThrows.overrideBy = called.getOverriders();
                com.elrevia.velbero.apt.AptMethod[] overrides = calledThrows.overrideBy;
                for (int i = 0; i < overrides.Length; i++)
                    if (overrides[i] != declaring)
                        plugin.getThrows(overrides[i]).propagatedExceptions.add(pe);
            }
        }

        public override void visitThrowStatement(com.elrevia.velbero.apt.AptThrowStatement stmt)
        {
            ENH plugin = this;
            com.elrevia.velbero.apt.AptMethod method = stmt.getDeclaringMethod();
            if (method == null) return;
            com.elrevia.velbero.apt.AptExpression expr = stmt.getExpression();
            com.elrevia.velbero.apt.AptType type;
            // A throw with an expression uses that expression's type. A bare throw instead walks
            // up to the nearest enclosing catch clause and uses its parameter's type; it is
            // ignored when the walk runs out of parents or the clause has no parameter.
            if (expr != null)
                type = expr.getType();
            else
            {
                com.elrevia.velbero.apt.AptObject current = stmt;
                while ((current = current.getParent()) != null)
                    if (current == method || (current is com.elrevia.velbero.apt.AptCatchClause)) break;
                if (current == null) return;
                com.elrevia.velbero.apt.AptCatchClause catchClause = (com.elrevia.velbero.apt.AptCatchClause)(object)current;
                com.elrevia.velbero.apt.AptVariable var = catchClause.getParameter();
                if (var == null) return;
                type = var.getType();
            }
            if (type == null) return;
            com.elrevia.velbero.apt.AptClass thrownClass = type.getReferencedClass();
            if (thrownClass != null)
            {
                MethodThrows methodThrows = plugin.getThrows(method);
                com.elrevia.velbero.apt.AptObject current = stmt, from = stmt;
                com.elrevia.velbero.apt.AptTryStatement tryStmt;
                // Same upward walk as for calls: a try counts only when the throw is in its body.
                // If any of its catch classes is one the thrown class derives from, the exception
                // is handled locally and nothing is recorded.
                while ((current = current.getParent()) != method)
                {
                    if (current is com.elrevia.velbero.apt.AptTryStatement)
                    {
                        tryStmt = (com.elrevia.velbero.apt.AptTryStatement)(object)current;
                        if (tryStmt.getBody() == from)
                        {
                            foreach (com.elrevia.velbero.apt.AptCatchClause clause in tryStmt.getCatchClauses())
                            {
                                com.elrevia.velbero.apt.AptVariable parameter = clause.getParameter();
                                if (parameter != null)
                                {
                                    com.elrevia.velbero.apt.AptType varType = parameter.getType();
                                    if (varType != null)
                                    {
                                        com.elrevia.velbero.apt.AptClass varClass = varType.getReferencedClass();
                                        if (thrownClass.isDerivedFrom(varClass))
                                            return;
                                    }
                                }
                                else return;
                            }
                        }
                    }
                    from = current;
                }

                // Stored in a HashSet whose equality uses only the exception class. A later throw
                // of the same class in this method is therefore dropped, and the first throw
                // position is kept.
                ThrownException te = new ThrownException();
                te.throwPos = stmt.getPosition();
                te.exception = thrownClass;
                methodThrows.thrownExceptions.add(te);
            }
        }

        public override void analyzeModel(com.elrevia.velbero.apt.AptModel model)
        {
            ENH plugin = this;
            // The closure must come before the check, because the check reads thrownExceptions as
            // the complete set of exceptions each method can let escape.
            plugin.buildClosure();
            plugin.checkForUnhandledExceptions();
        }

        /// <summary>
        /// Repeats passes over the chain until no caller's set grows. For each call site recorded
        /// on a method, every exception that method lets escape and no catch class at the site
        /// matches is added to the caller. Sets only grow and are bounded by the exception classes
        /// in the model, so the loop ends. Example: A calls B, B calls C, and C throws X with no
        /// catches on the way; one pass adds X to B, the next adds it to A unless chain order
        /// already did, and a final pass changes nothing.
        /// </summary>
        private void buildClosure()
        {
            bool changed;
            do
            {
                changed = false;
                MethodThrows methodThrows = chain;
                for (; methodThrows != null; methodThrows = methodThrows.next)
                {
                    int i = 0, len = methodThrows.propagatedExceptions.size();
                    for (; i < len; i++)
                    {
                        PropagatedException pe = (PropagatedException)(object)methodThrows.propagatedExceptions.get(i);
                        if (!methodThrows.thrownExceptions.isEmpty())
                        {
                            java.util.Iterator thrownIterator = methodThrows.thrownExceptions.iterator();
                            while (thrownIterator.hasNext())
                            {
                                ThrownException te = (ThrownException)(object)thrownIterator.next();

                                bool caught = false;
                                // An exception counts as caught at the site when its class derives
                                // from any of the site's catch classes; the loop stops at the
                                // first match.
                                for (int j = 0; j < pe.catchedExceptions.Length && !caught; j++)
                                    caught = te.exception.isDerivedFrom(pe.catchedExceptions[j]);

                                if (!caught)
                                    changed |= pe.caller.thrownExceptions.add(te);
                            }
                        }
                    }
                }
            }
            while (changed);
        }

        private void checkForUnhandledExceptions()
        {
            MethodThrows methodThrows = chain;
            for (; methodThrows != null; methodThrows = methodThrows.next)
            {
                // Methods that let nothing escape produce no messages.
                if (methodThrows.thrownExceptions.size() == 0) continue;
                com.elrevia.velbero.apt.AptMethod method = methodThrows.method;

                // For a main method, one message names the method, and each escaping exception is
                // attached beneath it at the position where it was thrown. The call sites of a
                // main method are not checked.
                if (Util.isMainMethod(method))
                {
                    IAuditMessage mainMessage = message((com.elrevia.velbero.apt.AptObject)method, "AuditENH.1", null);
                    for (java.util.Iterator thrownIterator = methodThrows.thrownExceptions.iterator(); thrownIterator.hasNext(); ) 
                    {
                        ThrownException thrown = (ThrownException)(object)thrownIterator.next();
                        message(mainMessage, thrown.throwPos, "AuditENH.2", new object[]{thrown.exception});
                    }
                    continue;
                }
            
                // propagatedExceptions holds the sites that call this method, not the calls it
                // makes, so each site is checked against what this method lets escape.
                for (int i = 0, len = methodThrows.propagatedExceptions.size(); i < len; i++) 
                {
                    PropagatedException propagated = (PropagatedException)(object)methodThrows.propagatedExceptions.get(i);
                    java.util.Iterator thrownIterator = methodThrows.thrownExceptions.iterator();
                    IAuditMessage propagatedMessage = null;
                    while (thrownIterator.hasNext()) 
                    {
                        ThrownException thrown = (ThrownException)(object)thrownIterator.next();
                        int catchLen = propagated.catchedExceptions.Length;
                        // Only sites enclosed by at least one catch clause are reported; a site
                        // with none just passes the exceptions on to its caller through
                        // buildClosure. The call-site message is created on the first uncaught
                        // exception, and each uncaught exception is attached beneath it with its
                        // throw position.
                        if (catchLen > 0) 
                        {
                            bool caught = false;
                            for (int j = 0; j < catchLen && !caught; j++)
                                caught = thrown.exception.isDerivedFrom(propagated.catchedExceptions[j]);
                            if (!caught)
                            {
                                if (propagatedMessage == null)
                                    propagatedMessage = message(propagated.call, "AuditENH.3", null);
                                message(propagatedMessage, thrown.throwPos, "AuditENH.2", new object[]{thrown.exception});
                            }
                        }
                    }
                }
            }
        }

		/// <summary>
		/// One call site: where the call is, which caller's MethodThrows receives exceptions that
		/// get past it, and the catch classes of the try bodies enclosing it.
		/// </summary>
		[JavaFlags(40)]
		public class PropagatedException
		{
			[JavaFlags(0)]
			public com.elrevia.velbero.apt.AptClass[] catchedExceptions;

			[JavaFlags(0)]
			public com.elrevia.velbero.apt.AptPosition call;

            [JavaFlags(0)]
            public MethodThrows caller;

            [JavaFlags(0)]
			public PropagatedException()
			{
			}

			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), JavaFlags(4227077)]
			public virtual object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}

			[JavaFlags(4227073)]
			public override string ToString() => ObjectImpl.jloToString(this);
		}

		/// <summary>
		/// An exception class a method can let escape, with the position of the throw statement it
		/// came from. Equality and hashing use only the class.
		/// </summary>
		[JavaFlags(40)]
		public class ThrownException
		{
			[JavaFlags(0)]
			public com.elrevia.velbero.apt.AptClass exception;

			[JavaFlags(0)]
			public com.elrevia.velbero.apt.AptPosition throwPos;

            public override bool Equals(object o) => o is ThrownException && ((ThrownException)o).exception == exception;
            public override int GetHashCode()
            {
                com.elrevia.velbero.apt.AptClass o = exception;
                return o is string ? StringImpl.hashCode((string)(object)o) : ObjectImpl.hashCode(o);
            }

            [JavaFlags(0)]
			public ThrownException()
			{
            }

			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), JavaFlags(4227077)]
			public virtual object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}

			[JavaFlags(4227073)]
			public override string ToString() => ObjectImpl.jloToString(this);
		}

		/// <summary>
		/// Per-method state attached as audit data. It holds the call sites of this method, the set
		/// of exceptions it lets escape, its cached overriders and the next link of chain.
		/// </summary>
		[JavaFlags(40)]
		public class MethodThrows : com.elrevia.velbero.apt.AptAuditData
		{

            /// <summary>
            /// Call sites that invoke this method directly or through a method it overrides; each
            /// names its caller.
            /// </summary>
            [JavaFlags(0)]
            public com.elrevia.velbero.util.SafeArrayList propagatedExceptions;

            /// <summary>
            /// Grows during the visits and in buildClosure, with at most one entry per exception
            /// class.
            /// </summary>
            [JavaFlags(0)]
            public java.util.HashSet thrownExceptions;

            /// <summary>
            /// Null until the first call to this method is visited, then the cached result of
            /// getOverriders.
            /// </summary>
            [JavaFlags(0)]
			public com.elrevia.velbero.apt.AptMethod[] overrideBy;

            [JavaFlags(0)]
            public MethodThrows next;

            [JavaFlags(0)]
			public com.elrevia.velbero.apt.AptMethod method;

            [JavaFlags(0)]
            public MethodThrows(com.elrevia.velbero.apt.AptMethod method, MethodThrows chain)
			{
				this.method = method;
				this.propagatedExceptions = new com.elrevia.velbero.util.SafeArrayList();
				this.thrownExceptions = new java.util.HashSet();
				this.next = chain;
            }

			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), JavaFlags(4227077)]
			public new virtual object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
            }

            [JavaFlags(4227073)]
            public override string ToString() => ObjectImpl.jloToString(this);
        }
    }
}
