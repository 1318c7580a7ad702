/*
 * Runs every configured analyzer over a tree of source declarations, statements, expressions and
 * attributes, acting as its own visitor. Each declaration first gets dataflow analysis, then
 * declaration analyzers, and then its children are walked. Statement and expression analyzers run
 * as each node is reached. Declarations met inside a method body are collected in a separate list;
 * once that body is walked they go through a second analyze pass and are reset. A per-declaration
 * stack records whether dataflow failed, so some audit rules are skipped below that point. Every
 * analyzer call is isolated, so one failure is logged and the walk goes on.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.lang;
using java.util;

namespace com.elrevia.velbero.audit.impl
{
	[JavaFlags(32)]
	public class CodeVisitor : com.elrevia.velbero.apt.AptVisitor
	{
		/// <summary>
		/// Maps each analyzer to its accumulated run time in Util.nanoTime units; null turns timing
		/// off, and setTimering hands the same map to the dataflow analyzer.
		/// </summary>
		private java.util.HashMap myPluginTimering;

		/// <summary>
		/// Declarations collected during traversal for the deferred analyze pass; visitDeclaration
		/// swaps in a fresh list while walking a method, so that method's nested declarations are
		/// analyzed as soon as it finishes.
		/// </summary>
		private List myDeclarationList;

		/// <summary>
		/// The analyzer arrays and the dataflow analyzer below are read once from the
		/// RulesContainer; clean sets them to null, after which no visit or analyze call can run.
		/// </summary>
		private com.elrevia.velbero.apt.AptAnalyzer[] myStatementAnalyzers;

		private com.elrevia.velbero.apt.AptAnalyzer[] myExpressionAnalyzers;

		private com.elrevia.velbero.apt.AptAnalyzer[] myDeclarationAnalyzers;

		private com.elrevia.velbero.dataflow.DataflowAnalyzer myDataflowAnalyzer;

		private RulesContainer myRulesContainer;

		private readonly AuditManager myAuditManager;

		/// <summary>
		/// Both launchers are single shared static instances: fill stores one analyzer and node
		/// pair and returns the instance, and run clears it, so each fill must be followed directly
		/// by its run.
		/// </summary>
		private static readonly AnalyzerLauncher myAnalyzerLauncher = new AnalyzerLauncher();

		private static readonly VisitorLauncher myVisitorLauncher = new VisitorLauncher();

		private readonly DataflowLauncher myDataflowLauncher;

		private readonly JobControlWrapper myJobControlWrapper;

		/// <summary>
		/// Holds one failure flag per declaration being visited, with the innermost on top.
		/// </summary>
		private readonly DataFlowStateStack myDataFlowStateStack;

		public CodeVisitor(AuditManager auditManager, RulesContainer rulesContainer, com.elrevia.velbero.core.JobControl jobControl, com.elrevia.velbero.apt.AptDeclaration[] decls)
		{
			myDeclarationList = new java.util.ArrayList();
			myDataflowLauncher = new DataflowLauncher(this);
			myDataFlowStateStack = new DataFlowStateStack();
			myAuditManager = auditManager;
			myRulesContainer = rulesContainer;
			myDeclarationAnalyzers = rulesContainer.getDeclarationAnalyzers();
			myStatementAnalyzers = rulesContainer.getStatementAnalyzers();
			myExpressionAnalyzers = rulesContainer.getExpressionAnalyzers();
			myDataflowAnalyzer = rulesContainer.getDataflowAnalyzer();
			// Walks decls right away to count methods for progress, and may throw
			// CancelTraverseException out of this constructor if the job is already canceled.
			myJobControlWrapper = new JobControlWrapper(jobControl, decls);
		}

		/// <summary>
		/// Runs the deferred pass on the top-level list, so call it after traversal or
		/// addDeclaration has filled that list.
		/// </summary>
		public virtual void analyze()
		{
			CodeVisitor _Current = this;
			_Current.analyze(myDeclarationList);
		}

		public virtual void addDeclaration(com.elrevia.velbero.apt.AptDeclaration model)
		{
			myDeclarationList.add(model);
		}

		/// <summary>
		/// Passing the map to DataflowAnalyzerImpl makes dataflow timings accumulate in the same
		/// map as rule timings.
		/// </summary>
		public virtual void setTimering(java.util.HashMap plugin)
		{
			myPluginTimering = plugin;
			if (myDataflowAnalyzer is com.elrevia.velbero.@internal.dataflow.DataflowAnalyzerImpl)
			{
				((com.elrevia.velbero.@internal.dataflow.DataflowAnalyzerImpl)myDataflowAnalyzer).setTimering(myPluginTimering);
			}
		}

		/// <summary>
		/// Called with operation -1 before an analyzer runs and +1 after it, so the stored value
		/// grows by end minus start; it does nothing unless ErrorLog.timering is on and a map is set.
		/// </summary>
		private void add(System.Object plugin, long operation)
		{
			if (com.elrevia.velbero.util.ErrorLog.timering)
			{
				if (myPluginTimering == null)
				{
					return;
				}
				long time = com.elrevia.velbero.util.Util.nanoTime();
				if (plugin != null)
				{
					// Example: a start at 1000 stores -1000, and an end at 1250 adds 1250, leaving
					// 250; each later run adds its own difference to that total.
					Long timer = (Long)myPluginTimering.get(plugin);
					if (timer == null)
					{
						myPluginTimering.put(plugin, new Long(operation * time));
					}
					else
					{
						myPluginTimering.put(plugin, new Long(timer.longValue() + operation * time));
					}
				}
			}
		}

		/// <summary>
		/// Gives each collected declaration to every matching declaration analyzer through
		/// AnalyzerLauncher, which calls decl.analyze(analyzer) rather than visit as
		/// runDeclarationAnalyzers does. Every element must be an AptDeclarationImpl, or the cast
		/// throws.
		/// </summary>
		private void analyze(List declarations)
		{
			CodeVisitor _Current = this;
			Iterator it = declarations.iterator();
			com.elrevia.velbero.@internal.apt.AptDeclarationImpl decl;
			while (it.hasNext())
			{
				decl = (com.elrevia.velbero.@internal.apt.AptDeclarationImpl)it.next();
				for (int ii = 0; ii < myDeclarationAnalyzers.Length; ii++)
				{
					com.elrevia.velbero.apt.AptAnalyzer analyzer = myDeclarationAnalyzers[ii];
					if (_Current.isProperData(analyzer, decl))
					{
						_Current.add(analyzer, -1L);
						try
						{
							_Current.safeRun(myAnalyzerLauncher.fill(analyzer, decl));
						}
						finally
						{
							_Current.add(analyzer, 1L);
						}
					}
				}
			}
			// Resetting happens in a second loop, so no declaration is reset until all analyzers
			// have seen every declaration in the list.
			it = declarations.iterator();
			while (it.hasNext())
			{
				decl = (com.elrevia.velbero.@internal.apt.AptDeclarationImpl)it.next();
				decl.reset();
			}
		}

		/// <summary>
		/// Runs the declaration analyzers as visitors on decl at visit time, before its children
		/// are walked.
		/// </summary>
		[JavaFlags(0)]
		public virtual void runDeclarationAnalyzers(com.elrevia.velbero.apt.AptDeclaration decl)
		{
			CodeVisitor _Current = this;
			for (int ii = 0; ii < myDeclarationAnalyzers.Length; ii++)
			{
				com.elrevia.velbero.apt.AptAnalyzer analyzer = myDeclarationAnalyzers[ii];
				if (_Current.isProperData(analyzer, decl))
				{
					_Current.add(analyzer, -1L);
					try
					{
						_Current.safeRun(myVisitorLauncher.fill(analyzer, decl));
					}
					finally
					{
						_Current.add(analyzer, 1L);
					}
				}
			}
		}

		/// <summary>
		/// Steps for each declaration: record the context depth, queue decl, push a fresh dataflow
		/// frame, run dataflow, run the declaration analyzers, walk the children, pop the frame,
		/// then drop contexts added meanwhile.
		/// </summary>
		public override void visitDeclaration(com.elrevia.velbero.apt.AptDeclaration decl)
		{
			CodeVisitor _Current = this;
			if (decl != null)
			{
				int size = myAuditManager.getInheritedAttributesSize();
				// Queued in the current list; for a method this is the enclosing list, not the one
				// created for its own body.
				myDeclarationList.add(decl);
				myDataFlowStateStack.push();
				try
				{
					// Dataflow runs before the declaration analyzers, so a failure already marks
					// this frame when skipAudit is consulted for those analyzers and for the
					// children.
					com.elrevia.velbero.apt.AptCompoundStatement body = _Current.doDataflowAnalysis(decl);
					runDeclarationAnalyzers(decl);
					if (decl is com.elrevia.velbero.apt.AptMethod)
					{
						// Advances progress by one method's share, and throws
						// CancelTraverseException out of the walk if the job was canceled.
						myJobControlWrapper.updateJobControl();
						List list = myDeclarationList;
						// Declarations found inside the method body go to a fresh list, are
						// analyzed and reset once the body is walked, and then the enclosing list
						// is restored.
						myDeclarationList = new java.util.ArrayList();
						decl.visitChildren(this);
						_Current.analyze(myDeclarationList);
						myDeclarationList = list;
					}
					else
					{
						decl.visitChildren(this);
					}
					if (body != null)
					{
						body = null;
					}
				}
				finally
				{
					// Sits in finally, so the frame is removed even when CancelTraverseException
					// leaves the walk; popContexts below runs only on normal completion.
					myDataFlowStateStack.pop();
				}
				myAuditManager.popContexts(size);
			}
		}

		/// <summary>
		/// Returns the body for a method and null otherwise; for a class it runs dataflow on each
		/// initializer instead, and with no dataflow analyzer it does nothing.
		/// </summary>
		private com.elrevia.velbero.apt.AptCompoundStatement doDataflowAnalysis(com.elrevia.velbero.apt.AptDeclaration decl)
		{
			CodeVisitor _Current = this;
			com.elrevia.velbero.apt.AptCompoundStatement body = null;
			if (myDataflowAnalyzer == null)
			{
				return null;
			}
			if (decl is com.elrevia.velbero.apt.AptMethod)
			{
				com.elrevia.velbero.apt.AptMethod method = (com.elrevia.velbero.apt.AptMethod)decl;
				body = method.getBody();
				_Current.doDataflowAnalysis(method);
			}
			else
			{
				if (decl is com.elrevia.velbero.apt.AptClass)
				{
					com.elrevia.velbero.apt.AptMethod[] methods = ((com.elrevia.velbero.apt.AptClass)decl).getInitializers();
					for (int i = 0; i < methods.Length; i++)
					{
						_Current.doDataflowAnalysis(methods[i]);
					}
				}
			}
			return body;
		}

		private void doDataflowAnalysis(com.elrevia.velbero.apt.AptMethod method)
		{
			CodeVisitor _Current = this;
			// The qualified name serves only as the log message; any exception from the analyzer
			// is caught by safeRun, which returns false, and the top frame is then marked failed.
			if (!_Current.safeRun(myDataflowLauncher.setMethod(method), ((com.elrevia.velbero.apt.AptDeclaration)method).getQualifiedName()))
			{
				myDataFlowStateStack.setDataFlowStateFail();
			}
		}

		/// <summary>
		/// Statement analyzers run on the node before its children are visited, so parents are
		/// audited before nested nodes.
		/// </summary>
		public override void visitStatement(com.elrevia.velbero.apt.AptStatement stmt)
		{
			CodeVisitor _Current = this;
			if (stmt != null)
			{
				int size = myAuditManager.getInheritedAttributesSize();
				for (int ii = 0; ii < myStatementAnalyzers.Length; ii++)
				{
					com.elrevia.velbero.apt.AptAnalyzer analyzer = myStatementAnalyzers[ii];
					if (_Current.isProperData(analyzer, stmt))
					{
						_Current.add(analyzer, -1L);
						try
						{
							_Current.safeRun(myVisitorLauncher.fill(analyzer, stmt));
						}
						finally
						{
							_Current.add(analyzer, 1L);
						}
					}
				}
				stmt.visitChildren(this);
				// Contexts pushed by analyzers on this statement stay in place for its children
				// and are popped back to the recorded size afterwards.
				myAuditManager.popContexts(size);
			}
		}

		public override void visitExpression(com.elrevia.velbero.apt.AptExpression expr)
		{
			CodeVisitor _Current = this;
			if (expr != null)
			{
				int size = myAuditManager.getInheritedAttributesSize();
				for (int ii = 0; ii < myExpressionAnalyzers.Length; ii++)
				{
					com.elrevia.velbero.apt.AptAnalyzer analyzer = myExpressionAnalyzers[ii];
					if (_Current.isProperData(analyzer, expr))
					{
						_Current.add(analyzer, -1L);
						try
						{
							_Current.safeRun(myVisitorLauncher.fill(analyzer, expr));
						}
						finally
						{
							_Current.add(analyzer, 1L);
						}
					}
				}
				expr.visitChildren(this);
				myAuditManager.popContexts(size);
			}
		}

		/// <summary>
		/// An analyzer applies when its supported-language mask shares a bit with the node's
		/// language and skipAudit does not exclude it.
		/// </summary>
		private bool isProperData(com.elrevia.velbero.apt.AptAnalyzer expressionAnalyzer, com.elrevia.velbero.apt.AptObject expr)
		{
			bool @true = true;
			CodeVisitor _Current = this;
			// Example: supported 3 and language 4 give 3 & 4 = 0, so the analyzer is skipped.
			if ((expressionAnalyzer.getSupportedLanguages() & expr.getLanguage()) == 0)
			{
				return false;
			}
			// XOR with true negates skipAudit.
			return @true ^ _Current.skipAudit(expressionAnalyzer);
		}

		/// <summary>
		/// True only for an AuditRule whose group has bit 4096 set while the innermost dataflow
		/// frame is marked failed; other analyzers are never skipped here.
		/// </summary>
		private bool skipAudit(com.elrevia.velbero.apt.AptAnalyzer a)
		{
			if (!(a is com.elrevia.velbero.core.audit.AuditRule))
			{
				return false;
			}
			if (!myDataFlowStateStack.isDataFlowFailed())
			{
				return false;
			}
			// Turns the bit test into "0" or "1" and compares it with "0": a group of 4097 yields
			// "1" and the rule is skipped, while 4095 yields "0" and the rule runs.
			System.String t = System.Convert.ToString(((((com.elrevia.velbero.core.audit.AuditRule)a).getGroup() & 4096) == 0) ? 0 : 1);
			System.String t_2 = System.Convert.ToString(0);
			if (t.Equals(t_2))
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Checks expression, then statement, then declaration, then attribute, so a node that is
		/// more than one of these takes the first matching path; any other node runs no analyzers
		/// and only has its children walked.
		/// </summary>
		public override void visit(com.elrevia.velbero.apt.AptObject obj)
		{
			if (obj != null)
			{
				if (obj is com.elrevia.velbero.apt.AptExpression)
				{
					visitExpression((com.elrevia.velbero.apt.AptExpression)obj);
				}
				else
				{
					if (obj is com.elrevia.velbero.apt.AptStatement)
					{
						visitStatement((com.elrevia.velbero.apt.AptStatement)obj);
					}
					else
					{
						if (obj is com.elrevia.velbero.apt.AptDeclaration)
						{
							visitDeclaration((com.elrevia.velbero.apt.AptDeclaration)obj);
						}
						else
						{
							if (obj is com.elrevia.velbero.apt.AptAttribute)
							{
								visitAttribute((com.elrevia.velbero.apt.AptAttribute)obj);
							}
							else
							{
								obj.visitChildren(this);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Attributes are audited by the expression analyzers, with the same language check, skip
		/// check and context cleanup as expressions.
		/// </summary>
		public override void visitAttribute(com.elrevia.velbero.apt.AptAttribute att)
		{
			CodeVisitor _Current = this;
			if (att != null)
			{
				int size = myAuditManager.getInheritedAttributesSize();
				for (int ii = 0; ii < myExpressionAnalyzers.Length; ii++)
				{
					com.elrevia.velbero.apt.AptAnalyzer analyzer = myExpressionAnalyzers[ii];
					if (_Current.isProperData(analyzer, att))
					{
						_Current.add(analyzer, -1L);
						try
						{
							_Current.safeRun(myVisitorLauncher.fill(analyzer, att));
						}
						finally
						{
							_Current.add(analyzer, 1L);
						}
					}
				}
				att.visitChildren(this);
				myAuditManager.popContexts(size);
			}
		}

		private bool safeRun(Runnable analyzerLauncher)
		{
			CodeVisitor _Current = this;
			return _Current.safeRun(analyzerLauncher, null);
		}

		/// <summary>
		/// Returns false when the runnable threw and never rethrows; the error is logged only when
		/// ErrorLog.debug is on, prefixed with "Error in method" and msg when msg is given.
		/// </summary>
		private bool safeRun(Runnable analyzerLauncher, System.String msg)
		{
			Throwable ex = null;
			try
			{
				analyzerLauncher.run();
			}
			catch (System.Exception e)
			{
				ex = e is Throwable ? (Throwable) e : com.elrevia.velbero.util.Util.wrapException(e);
			}
			if (ex != null)
			{
				if (com.elrevia.velbero.util.ErrorLog.debug)
				{
					if (msg != null)
					{
						com.elrevia.velbero.util.ErrorLog.log(1, new System.Text.StringBuilder().Append("Error in method ").Append(msg).ToString(), ex);
					}
					else
					{
						com.elrevia.velbero.util.ErrorLog.log(1, ex);
					}
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Drops the references to the collected declarations and the rules; the visitor cannot
		/// analyze again afterward.
		/// </summary>
		public virtual void clean()
		{
			myDeclarationList = null;
			myStatementAnalyzers = null;
			myExpressionAnalyzers = null;
			myDeclarationAnalyzers = null;
			myDataflowAnalyzer = null;
			myRulesContainer = null;
		}

		/// <summary>
		/// Goes through ObjectImpl.clone before the shallow copy, matching the declared
		/// CloneNotSupportedException.
		/// </summary>
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227077)]
		public new virtual System.Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			return ObjectImpl.jloToString(this);
		}

		/// <summary>
		/// Runs decl.analyze(analyzer) for the deferred pass; the fields are cleared after a normal
		/// run, so the shared instance keeps no node.
		/// </summary>
		[JavaInterfaces("1;java/lang/Runnable;")]
		[JavaFlags(42)]
		private class AnalyzerLauncher : Runnable
		{
			private com.elrevia.velbero.apt.AptAnalyzer myDeclarationAnalyzer;

			private com.elrevia.velbero.apt.AptDeclaration myDecl;

			public virtual void run()
			{
				myDecl.analyze(myDeclarationAnalyzer);
				myDecl = null;
				myDeclarationAnalyzer = null;
			}

			public virtual Runnable fill(com.elrevia.velbero.apt.AptAnalyzer declarationAnalyzer, com.elrevia.velbero.apt.AptDeclaration decl)
			{
				myDeclarationAnalyzer = declarationAnalyzer;
				myDecl = decl;
				return this;
			}

			[JavaFlags(2)]
			public AnalyzerLauncher()
			{
			}

			[JavaFlags(4227077)]
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public new virtual System.Object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}

			[JavaFlags(4227073)]
			public override System.String ToString()
			{
				return ObjectImpl.jloToString(this);
			}
		}

		[JavaFlags(42)]
		[JavaInterfaces("1;java/lang/Runnable;")]
		private class VisitorLauncher : Runnable
		{
			private com.elrevia.velbero.apt.AptVisitor myVisitor;

			private com.elrevia.velbero.apt.AptObject myObj;

			public virtual Runnable fill(com.elrevia.velbero.apt.AptVisitor visitor, com.elrevia.velbero.apt.AptObject obj)
			{
				myVisitor = visitor;
				myObj = obj;
				return this;
			}

			public virtual void run()
			{
				// Lets the node drive the analyzer as a visitor; the fields are cleared only if
				// visit returns normally, and the next fill overwrites them either way.
				myObj.visit(myVisitor);
				myObj = null;
				myVisitor = null;
			}

			[JavaFlags(2)]
			public VisitorLauncher()
			{
			}

			[JavaFlags(4227077)]
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public new virtual System.Object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}

			[JavaFlags(4227073)]
			public override System.String ToString()
			{
				return ObjectImpl.jloToString(this);
			}
		}

		/// <summary>
		/// Holds its CodeVisitor so it can reach that visitor's dataflow analyzer and rules
		/// container at run time.
		/// </summary>
		[JavaInterfaces("1;java/lang/Runnable;")]
		[JavaFlags(34)]
		[Inner]
		private class DataflowLauncher : Runnable
		{
			private com.elrevia.velbero.apt.AptMethod myMethod;

			private CodeVisitor myCodeVisitor;

			public virtual void run()
			{
				// The method is analyzed against the finite state automaton taken from the rules
				// container.
				myCodeVisitor.myDataflowAnalyzer.analyze(myMethod, myCodeVisitor.myRulesContainer.getFiniteStateAutomaton());
				myMethod = null;
			}

			public virtual Runnable setMethod(com.elrevia.velbero.apt.AptMethod method)
			{
				myMethod = method;
				return this;
			}

			[JavaFlags(2)]
			public DataflowLauncher(CodeVisitor codeVisitor)
			{
				myCodeVisitor = codeVisitor;
			}

			[JavaFlags(4227077)]
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public new virtual System.Object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}

			[JavaFlags(4227073)]
			public override System.String ToString()
			{
				return ObjectImpl.jloToString(this);
			}
		}

		/// <summary>
		/// The constructor pushes a base frame so that peek works before any declaration is
		/// visited; visitDeclaration pushes and pops one frame per declaration.
		/// </summary>
		[JavaFlags(42)]
		private class DataFlowStateStack
		{
			private readonly java.util.Stack myStack;

			public DataFlowStateStack()
			{
				myStack = new java.util.Stack();
				push();
			}

			public virtual void pop()
			{
				myStack.pop();
			}

			public virtual void push()
			{
				myStack.push(new FailContainer());
			}

			public virtual bool isDataFlowFailed()
			{
				return ((FailContainer)myStack.peek()).isFail();
			}

			/// <summary>
			/// Marks only the top frame, so a failure in one method does not carry over to
			/// declarations nested in it; each of those gets its own fresh frame.
			/// </summary>
			public virtual void setDataFlowStateFail()
			{
				((FailContainer)myStack.peek()).setFail();
			}

			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			[JavaFlags(4227077)]
			public new virtual System.Object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}

			[JavaFlags(4227073)]
			public override System.String ToString()
			{
				return ObjectImpl.jloToString(this);
			}

			/// <summary>
			/// The flag starts false and can only be set, never cleared; only a new frame starts
			/// out unfailed again.
			/// </summary>
			[JavaFlags(42)]
			private class FailContainer
			{
				private bool myFail;

				public virtual bool isFail()
				{
					return myFail;
				}

				public virtual void setFail()
				{
					myFail = true;
				}

				[JavaFlags(2)]
				public FailContainer()
				{
					myFail = false;
				}

				[JavaFlags(4227077)]
				[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
				public new virtual System.Object MemberwiseClone()
				{
					ObjectImpl.clone(this);
					return base.MemberwiseClone();
				}

				[JavaFlags(4227073)]
				public override System.String ToString()
				{
					return ObjectImpl.jloToString(this);
				}
			}
		}
	}
}
