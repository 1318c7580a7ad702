/*
 * Runs the audit rules built from the analyzer descriptors over a project's model, then prints
 * their messages. For each root declaration, run first executes declaration analyzers on unvisited
 * enclosing declarations and compilation units, then visits the root, then empties the context
 * stack. Afterwards the model is added if no root was the model, and the visitor's analyze pass
 * follows. pushContext and popContexts use a stack created in run, so they work only once run has
 * started. Per-rule times are logged when ErrorLog.timering is on.
 */
using System;
using System.Collections;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.core.misc;
using com.elrevia.velbero.@internal.apt;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.audit.impl
{
	public class AuditManager:ICodeInspector
	{
		
		/// <summary>
		/// This is null until run creates it.
		/// </summary>
		private java.util.Stack myInheritedAttributes;
		
		public AuditManager()
		{
		}
		public virtual void  configureRegistry(IAnalyzerRegistry registry)
		{
		}

		public virtual void  setParameters(IParameterRegistry registry)
		{
		}
		
		public virtual void  pushContext(AptVisitorContext ctx)
		{
			myInheritedAttributes.push(ctx);
		}
		
        public virtual int getInheritedAttributesSize()
        {
            return myInheritedAttributes.size();
        }
        
        /// <summary>
        /// Pops every entry above the first top entries and calls pop on each popped context. With
        /// 5 entries and top 2, three are popped; top 0 empties the stack.
        /// </summary>
        public virtual void  popContexts(int top)
        {
            for (int i = myInheritedAttributes.size() - top; (--i) >= 0; )
                ((AptVisitorContext)myInheritedAttributes.pop()).pop();
        }
		
		private void  visitParents(CodeVisitor cv, AptObject obj)
		{
			AptObject par = obj.getParent();
			// Recursing before running means analyzers run from the outermost declaration inward.
			// The VISITED bit keeps any ancestor from running twice across roots.
			if (par is AptDeclaration && (((AptObjectImpl) par).getMask() & AptObjectImpl.VISITED) == 0)
            {
                visitParents(cv, par);
                ((AptObjectImpl) par).setBits(AptObjectImpl.VISITED);
                cv.runDeclarationAnalyzers((AptDeclaration) par);
            }
		}
		private void  visitCompilationUnits(CodeVisitor cv, AptDeclaration decl)
		{
			// Delphi declarations, the model and compilation units themselves get no
			// compilation-unit pass.
			if (decl.getLanguage() == AptObject.DELPHI_LANGUAGE)
				return ;
			if (decl.getKind() == AptObject.MODEL || decl.getKind() == AptObject.COMPILATION_UNIT)
				return ;
			AptDeclaration[] pkgMembers = null;
			if (decl.getKind() == AptObject.PACKAGE_DECLARATION)
			{
				AptPackage me = (AptPackage) decl;
				pkgMembers = me.getMembers();
			}
			else
			{
				pkgMembers = new AptDeclaration[]{decl};
			}
			for (int i = 0; i < pkgMembers.Length; i++)
			{
				AptCompilationUnit comp = pkgMembers[i].getCompilationUnit();
				// The VISITED bit makes a compilation unit shared by several package members
				// run only once.
				if (comp != null && !System.Object.ReferenceEquals(decl, comp) && ((((AptObjectImpl) comp).getMask() & AptObjectImpl.VISITED) == 0))
				{
					((AptObjectImpl) comp).setBits(AptObjectImpl.VISITED);
					cv.runDeclarationAnalyzers(comp);
				}
			}
		}

		public virtual void  run(IProject project, IAnalyzerDescriptor[] analyzers, JobControl jobControl, String platform)
		{
			AptModel model = project.getModel();
			RulesContainer rules = new RulesContainer(this, model);
			IReportManager messages = new ReportManager(project.getProjectLanguage(), 
                project.getLog(), platform);
            // A fresh stack per run, created before any visiting, drops contexts left by an
            // earlier run.
            myInheritedAttributes = new java.util.Stack();
			for (int i = 0; i < analyzers.Length; i++)
            {
				AuditRule rule = createRule(analyzers[i], project, messages);
				if (rule != null)
					rules.addRule(rule);
			}
			AptDeclaration[] roots = project.getDeclarations();
			CodeVisitor cv = new CodeVisitor(this, rules, jobControl, roots);
			java.util.HashMap pluginTiming = null;
			// pluginTiming stays null unless timering is on.
			if (ErrorLog.timering)
			{
				pluginTiming = new java.util.HashMap();
				cv.setTimering(pluginTiming);
			}
			try
			{
				// we set the top scope at the first place we can but not for full
				// builds since it fscks up visitor contexts completely
				if (!project.isFull())
					setTopScope(roots, jobControl);
				bool found = false;
				for (int i = 0; i < roots.Length; i++)
				{
					if (System.Object.ReferenceEquals(roots[i], model))
						found = true;
					visitParents(cv, roots[i]);
					visitCompilationUnits(cv, roots[i]);
					cv.visitDeclaration(roots[i]);
                    // rationale: each file visit gets a fresh stack
                    popContexts(0);					
				}
				// some analyzers want to visit (almost all) the code
				if (!found)
					cv.addDeclaration(model);
				cv.analyze();
			}
			catch (JobControlWrapper.CancelTraverseException jcte)
			{
			}
			// A cancel during traversal ends it early, but clean and message printing still run.
			cv.clean();
			// Only the sorting and printing of messages is timed here, apart from the per-rule
			// times.
			long t1 = 0L;
			if (ErrorLog.timering)
			{
				printTimering(pluginTiming);
				t1 = Util.nanoTime();
			}
			messages.printMessages(project);
			if (ErrorLog.timering)
			{
				long t2 = Util.nanoTime();
				ErrorLog.log(ErrorLog.ERRLEVEL_INFO, Util.nanoToString(t2 - t1) + "\tSort Audit messages");
			}
		}
		
		private void  printTimering(java.util.HashMap myPluginTimering)
		{
			// Entries are keyed by a string: the rule id for rules, the string itself, or the
			// type's full name. The TreeMap then logs them sorted. ncheck counts only rule
			// entries, and all values are summed for the All line.
			java.util.TreeMap ht = new java.util.TreeMap();
			java.util.Iterator it = myPluginTimering.entrySet().iterator();
			int ncheck = 0;
			while (it.hasNext())
			{
				java.util.Map.Entry m = (java.util.Map.Entry) it.next();
				Object an = m.getKey();
				if (an is AuditRule)
				{
					ncheck++;
					ht.put(((AuditRule) an).getAnalyzer().getId(), m.getValue());
				}
				else if (an is String)
					ht.put(an, m.getValue());
				else
					ht.put(an.GetType().FullName, m.getValue());
            }
			it = ht.entrySet().iterator();
			long total = 0;
			ErrorLog.log(ErrorLog.ERRLEVEL_INFO, "===Audit===");
			ErrorLog.log(ErrorLog.ERRLEVEL_INFO, ncheck + "\tCount");
			while (it.hasNext())
			{
				java.util.Map.Entry m = (java.util.Map.Entry) it.next();
                String s = (String)m.getKey();
				java.lang.Long value = (java.lang.Long) m.getValue();
				total += value.longValue();
				ErrorLog.log(ErrorLog.ERRLEVEL_INFO, Util.nanoToString(value.longValue()) + "\t" + s);
			}
			ErrorLog.log(ErrorLog.ERRLEVEL_INFO, Util.nanoToString(total) + "\tAll");
		}
		
		//-------------------------------------
		private AuditRule createRule(IAnalyzerDescriptor analyzerDescriptor, IProject project, IReportManager logger)
		{
			ILog log = project.getLog();
			IParameterRegistry pr = analyzerDescriptor.getParameterRegistry();
			// A descriptor with no integer severity parameter is logged and gets no rule.
			IIntegerParameter sevparam = (IIntegerParameter) pr.getParameter("severity", IParameter_Fields.INTEGER);
			if (sevparam == null)
			{
				log.log(Messages.getMessages().getString("AuditPlugin.7"), new System.Object[]{analyzerDescriptor.getId()});
				return null;
			}
			AuditRule rule = createAudit(log, analyzerDescriptor);
			if (rule == null)
				return null;
			// The mask bits are java 1, csharp 2, vbnet 4, delphi 16 and cpp 32; with no language
			// list all are set, giving 55. A list with only java and cpp gives 33.
			int langs = 0;
			IListParameter lp = (IListParameter) pr.getParameter("language", IParameter_Fields.LIST);
			if (lp != null)
			{
				if (((IParameterRegistry) lp).getBooleanValue("java", false))
					langs |= 1;
				if (((IParameterRegistry) lp).getBooleanValue("csharp", false))
					langs |= 2;
				if (((IParameterRegistry) lp).getBooleanValue("vbnet", false))
					langs |= 4;
				if (((IParameterRegistry) lp).getBooleanValue("delphi", false))
					langs |= 16;
                if (((IParameterRegistry)lp).getBooleanValue("cpp", false))
					langs |= 32;
			}
			else
			{
				langs = 1 | 2 | 4 | 16 | 32; // all default
			}
            // The context is set before setParameters, so a rule's parameter code runs with its
            // context in place.
            rule.setContext(project.getModel(), analyzerDescriptor, (int)sevparam.getValue(), logger, langs, this);
			rule.setParameters(analyzerDescriptor.getParameterRegistry());
			return rule;
		}
		
		private AuditRule createAudit(ILog log, IAnalyzerDescriptor analyzerDescriptor)
		{
			try
			{
				return (AuditRule) ((com.elrevia.velbero.@internal.core.AnalyzerDescriptor) analyzerDescriptor).createExecutable(analyzerDescriptor.getImplementation(), java.lang.Class.FromType(typeof(AuditRule)));
			}
			catch (System.Exception e)
			{
				log.log(Messages.getMessages().getString("AuditPlugin.8"), new System.Object[]{analyzerDescriptor.getId(), e.Message});
				return null;
			}
		}
		
		//-------------------------------------
		
		private void  setTopScope(AptDeclaration[] decls, JobControl jobControl)
		{
			for (int i = 0; i < decls.Length; i++)
            {
				// A cancel stops the marking between declarations.
				if (jobControl != null)
				{
					jobControl.update(0);
					if (jobControl.isCanceled())
						return ;
				}
				// Compilation units are not marked themselves; their package members are marked
				// INSIDE_SCOPE instead.
				if (decls[i].getKind() == AptObject.COMPILATION_UNIT)
					// need these two seps since all we have is the interface
					setTopScope(((AptPackage) ((AptCompilationUnit) decls[i])).getMembers(), jobControl);
				else
				    ((AptDeclarationImpl) decls[i]).setBits(AptObjectImpl.TOP_SCOPE);
			}
		}
	}
}
