/*
 * Runs a set of audit rules over a project's declarations in a single traversal. run turns each
 * analyzer descriptor into an AuditRule, sorts it into statement, expression and declaration lists
 * by its group bits, and gathers its FSAs. It also creates a shared dataflow analyzer and lock
 * analyzer when a rule needs them. A CodeVisitor then walks the declaration trees and runs each
 * matching rule through a shared static Runnable launcher and Util.safeRun, so a failing rule is
 * logged and the walk continues. Contexts pushed onto inheritedAttributes inside a node's subtree
 * are popped when the visitor leaves that node, and an optional JobControl receives per-method
 * progress and can cancel the walk.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.util;
using java.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.audit.sync;
using com.elrevia.velbero.dataflow.fsa;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.util;
using com.elrevia.velbero.@internal.apt;

namespace com.elrevia.velbero.audit.impl
{
[JavaInterfaces("1;com/elrevia/velbero/core/ICodeInspector;")]
public partial class AuditManager : com.elrevia.velbero.core.ICodeInspector
{
	/// <summary>
	/// Built once when the type initializes, using this type's class loader; getTemplateManager
	/// hands out this single instance.
	/// </summary>
	private static readonly TemplateManager templateManager = (TemplateManager) new TemplateManagerSupport(AuditManager.getClassLoader());
	/// <summary>
	/// The three launchers are static and shared. Each call site overwrites their fields just
	/// before Util.safeRun, so a launcher only holds the target of the most recent run.
	/// </summary>
	[JavaFlags(8)] public static AnalyzerLauncher analyzerLauncher = new AnalyzerLauncher();
	[JavaFlags(8)] public static VisitorLauncher visitorLauncher = new VisitorLauncher();
	[JavaFlags(8)] public static DataflowLauncher dataflowLauncher = new DataflowLauncher();
	/// <summary>
	/// Progress step reported for each visited method, set by run to 1 divided by the method count.
	/// For example, 4 methods give 0.25 each, so the updates add up to 1.0.
	/// </summary>
	[JavaFlags(0)] public double delta;
	/// <summary>
	/// Stack of AptVisitorContext objects. A visitor records its size on entering a node and pops
	/// back to that size on leaving. run creates a new stack each time.
	/// </summary>
	[JavaFlags(0)] public Stack inheritedAttributes;
	/// <summary>
	/// Assigned by run only when a JobControl is passed. Both visitors read it for cancellation and
	/// progress.
	/// </summary>
	[JavaFlags(0)] public com.elrevia.velbero.core.JobControl jobControl;

	/// <summary>
	/// Unchecked exception thrown on cancellation to unwind the recursive traversal in one step.
	/// run catches it and still prints the reports collected so far.
	/// </summary>
	[JavaFlags(40)]
	public class CancelTraverseException : RuntimeException
	{
		[JavaFlags(0)] public CancelTraverseException() : base()
		{
		}

		[JavaFlags(4227076), JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public override object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}

	/// <summary>
	/// Runs the analyze pass of one rule on one declaration. CodeVisitor.analyze uses it after a
	/// declaration's subtree has been walked, unlike the visit pass that VisitorLauncher performs.
	/// </summary>
	[JavaInterfaces("1;java/lang/Runnable;"), JavaFlags(40)]
	public class AnalyzerLauncher : Runnable
	{
		[JavaFlags(0)] public com.elrevia.velbero.apt.AptAnalyzer analyzer;
		[JavaFlags(0)] public com.elrevia.velbero.apt.AptDeclaration decl;

		public virtual void run()
		{
			decl.analyze(analyzer);
		}

		[JavaFlags(0)] public AnalyzerLauncher() : base()
		{
		}

		[JavaFlags(4227076), JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}

	/// <summary>
	/// Runs the visit pass of one rule on one node. It serves statements, expressions and the entry
	/// into declarations.
	/// </summary>
	[JavaInterfaces("1;java/lang/Runnable;"), JavaFlags(40)]
	public class VisitorLauncher : Runnable
	{
		[JavaFlags(0)] public com.elrevia.velbero.apt.AptVisitor visitor;
		[JavaFlags(0)] public com.elrevia.velbero.apt.AptObject obj;

		public virtual void run()
		{
			obj.visit(visitor);
		}

		[JavaFlags(0)] public VisitorLauncher() : base()
		{
		}

		[JavaFlags(4227076), JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}

	/// <summary>
	/// Runs dataflow analysis of one method against the combined FSA array from all rules.
	/// </summary>
	[JavaInterfaces("1;java/lang/Runnable;"), JavaFlags(40)]
	public class DataflowLauncher : Runnable
	{
		[JavaFlags(0)] public com.elrevia.velbero.dataflow.DataflowAnalyzer analyzer;
		[JavaFlags(0)] public com.elrevia.velbero.apt.AptMethod method;
		[JavaFlags(0)] public FSA[] fsa;

		public virtual void run()
		{
			analyzer.analyze(method, fsa);
		}

		[JavaFlags(0)] public DataflowLauncher() : base()
		{
		}

		[JavaFlags(4227076), JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}

	/// <summary>
	/// Does the main walk. At each node it first runs the matching analyzers of that node's kind,
	/// then visits the children, then pops any contexts pushed on the way down.
	/// </summary>
	[InnerAttribute, JavaFlags(32)]
	public class CodeVisitor : com.elrevia.velbero.apt.AptVisitor
	{
		[JavaFlags(0)] public com.elrevia.velbero.apt.AptAnalyzer[] stmtAnalyzers;
		[JavaFlags(0)] public com.elrevia.velbero.apt.AptAnalyzer[] exprAnalyzers;
		[JavaFlags(0)] public com.elrevia.velbero.apt.AptAnalyzer[] declAnalyzers;
		[JavaFlags(0)] public DataflowAnalyzer dataflowAnalyzer;
		[JavaFlags(0)] public FSA[] fsa;
		/// <summary>
		/// Declarations seen at the current nesting level that still wait for their analyze pass.
		/// visitDeclaration swaps in a fresh list while inside a method.
		/// </summary>
		[JavaFlags(0)] public ArrayList declList;
		private AuditManager manager;

		public CodeVisitor(AuditManager a, com.elrevia.velbero.apt.AptAnalyzer[] declAnalyzers, com.elrevia.velbero.apt.AptAnalyzer[] stmtAnalyzers, com.elrevia.velbero.apt.AptAnalyzer[] exprAnalyzers, DataflowAnalyzer dataflowAnalyzer, FSA[] fsa) : base()
		{
			manager = a;
			ObjectImpl.getClass(a);
			declList = new ArrayList();
			this.declAnalyzers = declAnalyzers;
			this.stmtAnalyzers = stmtAnalyzers;
			this.exprAnalyzers = exprAnalyzers;
			this.dataflowAnalyzer = dataflowAnalyzer;
			this.fsa = fsa;
		}

		/// <summary>
		/// For each declaration, runs every declaration analyzer whose language bits overlap the
		/// declaration's, logs any failure and carries on, then resets the declaration. The cast
		/// means every entry must be an AptDeclarationImpl.
		/// </summary>
		public override void analyze(ArrayList declarations)
		{
			Iterator it = declarations.iterator();

			while (it.hasNext())
			{
				AptDeclarationImpl decl =
					(AptDeclarationImpl) it.next();

				for (int i = 0; i < declAnalyzers.Length; ++i)
				{
					// The language match is a bitwise AND. An analyzer supporting 3 matches nodes
					// of language 1 or 2, while 1 against 2 gives 0 and skips that node.
					if ((declAnalyzers[i].getSupportedLanguages() & decl.getLanguage()) != 0)
					{
						analyzerLauncher.analyzer = declAnalyzers[i];
						analyzerLauncher.decl = decl;
						Throwable t = Util.safeRun(analyzerLauncher);
						if (t != null)
							Factory.getStaticAnalyzer().getLog().log(
								new Message(3, t.getMessage(), null, t));
					}
				}

				decl.reset();
			}
		}

		/// <summary>
		/// A throwable from the dataflow analyzer is logged and not rethrown, so the rest of the
		/// walk goes on.
		/// </summary>
		private void runDataflow(com.elrevia.velbero.apt.AptMethod method)
		{
			dataflowLauncher.analyzer = this.dataflowAnalyzer;
			dataflowLauncher.method = method;
			dataflowLauncher.fsa = this.fsa;
			Throwable t = Util.safeRun(dataflowLauncher);
			if (t != null)
				Factory.getStaticAnalyzer().getLog().log(new Message(3, t.getMessage(), null, t));
		}

		/// <summary>
		/// Entry pass over declaration rules. visitParents also calls it for ancestors of top-level
		/// declarations.
		/// </summary>
		[JavaFlags(2)]
		public override void runDeclarationAnalyzers(com.elrevia.velbero.apt.AptDeclaration decl)
		{
			for (int i = 0; i < declAnalyzers.Length; ++i)
			{
				if ((declAnalyzers[i].getSupportedLanguages() & decl.getLanguage()) != 0)
				{
					visitorLauncher.visitor = declAnalyzers[i];
					visitorLauncher.obj = decl;
					Throwable t = Util.safeRun(visitorLauncher);
					if (t != null)
						Factory.getStaticAnalyzer().getLog().log(
							new Message(3, t.getMessage(), null, t));
				}
			}
		}

		public override void visitDeclaration(com.elrevia.velbero.apt.AptDeclaration decl)
		{
			// An unsafe declaration is skipped together with its whole subtree.
			if (decl != null && !decl.isUnsafe())
			{
				int attrLevel = manager.inheritedAttributes.size();
				com.elrevia.velbero.apt.AptCompoundStatement body = null;
				// The declaration is added before any list swap, so a method joins its siblings'
				// list while declarations nested in its body go to the new list.
				declList.add(decl);

				// Dataflow runs only if some rule asked for it. It covers a method's own body, or
				// each initializer of a class, and happens before the declaration rules see the
				// node.
				if (dataflowAnalyzer != null)
				{
					if (decl is com.elrevia.velbero.apt.AptMethod)
					{
						com.elrevia.velbero.apt.AptMethod method = (com.elrevia.velbero.apt.AptMethod) decl;
						body = method.getBody();
						runDataflow(method);
					}
					else if (decl is com.elrevia.velbero.apt.AptClass)
					{
						com.elrevia.velbero.apt.AptMethod[] initializers =
							((com.elrevia.velbero.apt.AptClass) decl).getInitializers();
						for (int i = 0; i < initializers.Length; ++i)
							runDataflow(initializers[i]);
					}
				}

				runDeclarationAnalyzers(decl);

				if (decl is com.elrevia.velbero.apt.AptMethod)
				{
					// Cancellation is checked once per method, before its body is entered, and
					// progress advances by delta.
					if (manager.jobControl != null)
					{
						if (manager.jobControl.isCanceled())
							throw new CancelTraverseException();
						manager.jobControl.update(manager.delta);
					}

					// Collects the declarations inside this method separately, analyzes them as
					// soon as the body is done, and then restores the outer list.
					ArrayList old = declList;
					declList = new ArrayList();
					decl.visitChildren(this);
					analyze(declList);
					declList = old;
				}
				else
				{
					decl.visitChildren(this);
				}

				// Pops contexts pushed anywhere in this subtree, restoring the stack size recorded
				// on entry.
				manager.pop(attrLevel);
			}
		}

		public override void visitStatement(com.elrevia.velbero.apt.AptStatement stmt)
		{
			// An unsafe statement skips both its analyzers and its children.
			if (stmt != null && !stmt.isUnsafe())
			{
				int attrLevel = manager.inheritedAttributes.size();

				for (int i = 0; i < stmtAnalyzers.Length; ++i)
				{
					if ((stmtAnalyzers[i].getSupportedLanguages() & stmt.getLanguage()) != 0)
					{
						visitorLauncher.visitor = stmtAnalyzers[i];
						visitorLauncher.obj = stmt;
						Throwable t = Util.safeRun(visitorLauncher);
						if (t != null)
							Factory.getStaticAnalyzer().getLog().log(
								new Message(3, t.getMessage(), null, t));
					}
				}

				stmt.visitChildren(this);
				manager.pop(attrLevel);
			}
		}

		public override void visitExpression(com.elrevia.velbero.apt.AptExpression expr)
		{
			// Expressions have no isUnsafe check. Only a null expression is skipped.
			if (expr != null)
			{
				int attrLevel = manager.inheritedAttributes.size();

				for (int i = 0; i < exprAnalyzers.Length; ++i)
				{
					if ((exprAnalyzers[i].getSupportedLanguages() & expr.getLanguage()) != 0)
					{
						visitorLauncher.visitor = exprAnalyzers[i];
						visitorLauncher.obj = expr;
						Throwable t = Util.safeRun(visitorLauncher);
						if (t != null)
							Factory.getStaticAnalyzer().getLog().log(
								new Message(3, t.getMessage(), null, t));
					}
				}

				expr.visitChildren(this);
				manager.pop(attrLevel);
			}
		}

		/// <summary>
		/// Sends each object to the visit method of its kind. Any other object is only traversed.
		/// </summary>
		public override void visit(com.elrevia.velbero.apt.AptObject obj)
		{
			if (obj != null)
			{
				if (obj is com.elrevia.velbero.apt.AptExpression)
					visitExpression((com.elrevia.velbero.apt.AptExpression) obj);
				else if (obj is com.elrevia.velbero.apt.AptStatement)
					visitStatement((com.elrevia.velbero.apt.AptStatement) obj);
				else if (obj is com.elrevia.velbero.apt.AptDeclaration)
					visitDeclaration((com.elrevia.velbero.apt.AptDeclaration) obj);
				else
					obj.visitChildren(this);
			}
		}

		[JavaFlags(4227076), JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public override object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}

	/// <summary>
	/// Counts methods reachable through non-method declarations. Method bodies are never entered,
	/// so declarations inside methods are not counted.
	/// </summary>
	[InnerAttribute, JavaFlags(32)]
	public class CountMethods : com.elrevia.velbero.apt.AptVisitor
	{
		[JavaFlags(0)] public int nMethods;
		private AuditManager manager;

		public override void visitDeclaration(com.elrevia.velbero.apt.AptDeclaration decl)
		{
			if (decl != null)
			{
				if (decl is com.elrevia.velbero.apt.AptMethod)
				{
					++nMethods;
					// Every 256th method (when the low 8 bits are zero, e.g. 256 or 512) checks
					// cancellation and calls update(0.0). This lets the job be cancelled during
					// counting without advancing progress.
					if (manager.jobControl != null && (nMethods & 0xff) == 0)
					{
						if (manager.jobControl.isCanceled())
							throw new AuditManager.CancelTraverseException();
						manager.jobControl.update(0.0);
					}
				}
				else
				{
					decl.visitChildren(this);
				}
			}
		}

		public override int getNumberOfMethods()
		{
			return nMethods;
		}

		[JavaFlags(0)] public CountMethods(AuditManager a) : base()
		{
			manager = a;
			ObjectImpl.getClass(a);
		}

		[JavaFlags(4227076), JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public override object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}

	public virtual void configureRegistry(com.elrevia.velbero.core.IAnalyzerRegistry registry)
	{
	}

	/// <param name="registry"></param>
	public virtual void setParameters(com.elrevia.velbero.core.IParameterRegistry registry)
	{
	}

	public static ClassLoader getClassLoader()
	{
		return java.lang.Class.FromType(typeof(AuditManager)).getClassLoader();
	}

	public static TemplateManager getTemplateManager()
	{
		return templateManager;
	}

	public virtual void pushContext(AptVisitorContext ctx)
	{
		inheritedAttributes.push(ctx);
	}

	/// <summary>
	/// Pops down to the given stack size and calls pop on each removed context. Size 5 with level 2
	/// pops 3 entries, and a level at or above the size pops none.
	/// </summary>
	private void pop(int level)
	{
		int numToPop = inheritedAttributes.size() - level;
		while (--numToPop >= 0)
			((AptVisitorContext) inheritedAttributes.pop()).pop();
	}

	/// <summary>
	/// Walks up through declaration ancestors that lack the mask bit. It recurses first, so the
	/// outermost unmarked ancestor gets its declaration rules before inner ones. The bit is set
	/// before the analyzers run, so each ancestor is entered only once per run. The walk stops at a
	/// non-declaration parent or an ancestor that is already marked.
	/// </summary>
	private void visitParents(CodeVisitor visitor, com.elrevia.velbero.apt.AptObject obj, int mask)
	{
		com.elrevia.velbero.apt.AptObject parent = obj.getParent();

		if ((parent is com.elrevia.velbero.apt.AptDeclaration) &&
			(((AptObjectImpl) parent).getMask() & mask) == 0)
		{
			visitParents(visitor, parent, mask);
			((AptObjectImpl) parent).setBits(mask);
			visitor.runDeclarationAnalyzers((com.elrevia.velbero.apt.AptDeclaration) parent);
		}
	}

	/// <summary>
	/// Builds the rule lists from the descriptors, walks the project's declarations, runs the final
	/// analyze pass on the top-level list, and prints the reports.
	/// </summary>
	public virtual void run(com.elrevia.velbero.apt.AptModel model, com.elrevia.velbero.core.IProject project,
		com.elrevia.velbero.core.IAnalyzerDescriptor[] analyzers, com.elrevia.velbero.core.JobControl jobControl)
	{
		SafeArrayList stmtAnalyzerList = new SafeArrayList();

		SafeArrayList exprAnalyzerList = new SafeArrayList();

		SafeArrayList declAnalyzerList = new SafeArrayList();

		SafeArrayList fsaList = new SafeArrayList();

		DataflowAnalyzer dataflowAnalyzer = null;

		LockAnalyzer lockAnalyzer = null;

		com.elrevia.velbero.core.ILog log = project.getLog();
		ReportManager reportManager = new ReportManager(log);

		inheritedAttributes = new Stack();

		for (int i = 0; i < analyzers.Length; ++i)
		{
			com.elrevia.velbero.core.IAnalyzerDescriptor descriptor = analyzers[i];
			com.elrevia.velbero.core.IParameterRegistry parameters = descriptor.getParameterRegistry();

			// A descriptor without a severity parameter is logged and skipped. A null result from
			// createAudit is skipped the same way.
			com.elrevia.velbero.core.IIntegerParameter severity = (com.elrevia.velbero.core.IIntegerParameter)
				parameters.getParameter("severity", 0);
			if (severity == null)
			{
				log.log(Messages.getString("AuditPlugin.7"), new object[] { descriptor.getId() });
				continue;
			}

			AuditRule auditRule = createAudit(log, descriptor);
			if (auditRule == null)
				continue;

			// Builds the language filter: java adds 1 and csharp adds 2. With no language
			// parameter the filter is 3, meaning both. For example, only csharp selected gives 2.
			int filter = 0;

			com.elrevia.velbero.core.IListParameter languageParam = (com.elrevia.velbero.core.IListParameter)
				parameters.getParameter("language", 5);
			if (languageParam != null)
			{
				if (languageParam.getBooleanValue("java", false))
					filter |= 1;
				if (languageParam.getBooleanValue("csharp", false))
					filter |= 2;
			}
			else
				filter = 3;

			auditRule.setContext(model, descriptor, (int) severity.getValue(), reportManager, filter, this);
			auditRule.setParameters(descriptor.getParameterRegistry());

			com.elrevia.velbero.dataflow.fsa.FSA[] fsa = auditRule.getFSA();
			// A single dataflow analyzer is shared by all rules. It is created from the inspector
			// location of the first descriptor whose rule has FSAs or needs dataflow.
			if (fsa.Length > 0 || auditRule.requiresDataFlowAnalysis())
			{
				if (dataflowAnalyzer == null)
					dataflowAnalyzer = new com.elrevia.velbero.@internal.dataflow.DataflowAnalyzerImlp(
						((com.elrevia.velbero.core.IExtensionDescriptor) descriptor.getInspector()).getLocation(), model);
			}

			for (int j = 0; j < fsa.Length; ++j)
				fsaList.add(fsa[j]);

			// Group bits choose the traversal lists: 1 for statements, 2 for expressions and 4 for
			// declarations. A rule with group 5 goes into the statement and declaration lists.
			if ((auditRule.getGroup() & 1) != 0)
				stmtAnalyzerList.add(auditRule);

			if ((auditRule.getGroup() & 2) != 0)
				exprAnalyzerList.add(auditRule);

			if ((auditRule.getGroup() & 4) != 0)
				declAnalyzerList.add(auditRule);

			// All rules that need lock analysis share one LockAnalyzer.
			if (auditRule.requiresResourceLockAnalysis())
			{
				if (lockAnalyzer == null)
					lockAnalyzer = new LockAnalyzer(this);
				auditRule.setLockAnalyzer(lockAnalyzer);
			}
		}

		if (lockAnalyzer != null)
		{
			// The lock analyzer is placed at index 0 of all three lists, so at every node it runs
			// before the rules.
			declAnalyzerList.add(0, lockAnalyzer);
			stmtAnalyzerList.add(0, lockAnalyzer);
			exprAnalyzerList.add(0, lockAnalyzer);
		}

		CodeVisitor visitor = new CodeVisitor(this,
			(com.elrevia.velbero.apt.AptAnalyzer[]) declAnalyzerList.toArray(new com.elrevia.velbero.apt.AptAnalyzer[declAnalyzerList.size()]),
			(com.elrevia.velbero.apt.AptAnalyzer[]) stmtAnalyzerList.toArray(new com.elrevia.velbero.apt.AptAnalyzer[stmtAnalyzerList.size()]),
			(com.elrevia.velbero.apt.AptAnalyzer[]) exprAnalyzerList.toArray(new com.elrevia.velbero.apt.AptAnalyzer[exprAnalyzerList.size()]),
			dataflowAnalyzer,
			(FSA[]) fsaList.toArray(new FSA[fsaList.size()]));
		com.elrevia.velbero.apt.AptDeclaration[] decls = project.getDeclarations();
		try
		{
			// Counting the methods first fixes delta. With no methods, progress jumps straight to
			// 1.0.
			if (jobControl != null)
			{
				this.jobControl = jobControl;
				CountMethods methodCounter = new CountMethods(this);
				for (int i = 0; i < decls.Length; ++i)
					methodCounter.visitDeclaration(decls[i]);
				int numMethods = methodCounter.getNumberOfMethods();
				if (numMethods > 0)
					delta = 1.0 / numMethods;
				else
					jobControl.update(1.0);
			}

			bool seenModel = false;
			for (int i = 0; i < decls.Length; ++i)
			{
				// Reference comparison, so the model is only counted as seen if it is itself one
				// of the declarations.
				if ((object) decls[i] == (object) model) seenModel = true;

				// Bit 8 is set on each top-level declaration when the project is not full.
				if (!project.isFull())
					((AptDeclarationImpl) decls[i]).setBits(8);

				// Bit 2 marks ancestors whose declaration rules have already run, so an ancestor
				// shared by several declarations is processed once.
				visitParents(visitor, decls[i], 2);
				visitor.visitDeclaration(decls[i]);
				// Empties the context stack between top-level declarations.
				pop(0);
			}

			// The model still gets the analyze pass even when it is not among the project's
			// declarations.
			if (!seenModel) visitor.declList.add(model);
			visitor.analyze(visitor.declList);
		}
		catch (CancelTraverseException)
		{
		}
		// Runs even after cancellation, so results gathered so far are still printed.
		reportManager.printMessages(project);
	}

	public AuditManager()
	{
	}

	[JavaFlags(4227076), JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
	public virtual object MemberwiseClone()
	{
		ObjectImpl.clone(this);
		return base.MemberwiseClone();
	}

	[JavaFlags(4227073)]
	public override string ToString()
	{
		return ObjectImpl.jloToString(this);
	}
}
}
