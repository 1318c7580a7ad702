/*
 * AuditRule is a base analyzer that keeps the model, descriptor, severity, report manager,
 * language mask and inspector given to it by setContext, and hands findings to the report manager.
 * Element-based message overloads adjust the position, then call the position-based overloads,
 * which call ReportManager.message. Explanation text comes from a template whose name is built
 * from the descriptor's implementation package and the message id. setContext must run before
 * message, getExplainMessage or pushContext, since those use fields that only setContext assigns,
 * and a null field there throws NullReferenceException.
 */
using global::System;
using global::System.Collections;
using global::System.Text;

namespace com.elrevia.velbero.audit
{
	public class AuditRule:com.elrevia.velbero.apt.AptAnalyzer

	{
		public override void pushContext(com.elrevia.velbero.apt.AptVisitorContext context)
		{
			// Forwards to the inspector assigned in setContext.
			inspector.pushContext(context);
		}

		public override int getSupportedLanguages()
		{
			return languages;
		}

		public override com.elrevia.velbero.audit.sync.LockAnalyzer getLockAnalyzer()
		{
			return lockAnalyzer;
		}

		public override void setLockAnalyzer(com.elrevia.velbero.audit.sync.LockAnalyzer lockAnalyzer)
		{
			this.lockAnalyzer = lockAnalyzer;
		}

		public static readonly global::com.elrevia.velbero.dataflow.fsa.FSA[] EMPTY_FSA_LIST = new global::com.elrevia.velbero.dataflow.fsa.FSA[0];
		/// <summary>
		/// Group values are bit flags, so ALL_GRP is 1 | 2 | 4 = 7.
		/// </summary>
		public const int STATEMENT_GRP = 1;
		public const int EXPRESSION_GRP = 2;

		public const int DECLARATION_GRP = 4;
		public const int	ALL_GRP = 7;

		com.elrevia.velbero.core.IAnalyzerDescriptor descr;
		int severity;
		int group;
		com.elrevia.velbero.audit.impl.ReportManager curMan;
		com.elrevia.velbero.audit.sync.LockAnalyzer lockAnalyzer;
		com.elrevia.velbero.apt.AptModel aptModel;

		public static string getAutoFixName(System.String id)
		{
			return com.elrevia.velbero.audit.impl.Messages.getString(id);
		}


		public static string getAutoFixName(com.elrevia.velbero.core.plugin.audit.IAuditMessage m)
		{
			return getAutoFixName("Audit"+m.getAnalyzer().getId()+".Autofix");
		}


		public static string getAutoFixName(com.elrevia.velbero.core.plugin.audit.IAuditMessage m, int fixNo)
		{
			return getAutoFixName("Audit"+m.getAnalyzer().getId()+".Autofix."+fixNo);
		}

		/// <summary>
		/// The group is stored unchanged and returned by getGroup.
		/// </summary>
		public AuditRule(int group):base()
		{
			this.group = group;
		}


		public override bool requiresDataFlowAnalysis()
		{
			return false;
		}


		public override bool requiresResourceLockAnalysis()
		{
			return false;
		}


		public override bool isDatafloawPathIndedependent()
		{
			return false;
		}

		int languages;
		com.elrevia.velbero.core.ICodeInspector inspector;

		/// <summary>
		/// Builds a fix that adds the comment "$SUP-&lt;id&gt;$" at the message's position, where
		/// &lt;id&gt; is the analyzer id.
		/// </summary>
		public override com.elrevia.velbero.core.plugin.audit.AutoFix getSuppressionFix(com.elrevia.velbero.core.plugin.audit.IAuditMessage msg)
		{
			string cmt = "$SUP-"+msg.getAnalyzer().getId()+"$";
			com.elrevia.velbero.apt.AptPosition pos =  msg.getPosition();
			// With a null position or a start offset of 0, no fix is offered and null is returned.
			if (pos != null && pos.getStartOffset() != 0)
			{
				com.elrevia.velbero.@internal.core.plugin.audit.ESAutoFix fix = new global::com.elrevia.velbero.@internal.core.plugin.audit.ESAutoFix(getAutoFixName("SuppressionAutofix"));
				fix.comment(pos, cmt);
				return fix;

			}

			return null;
		}


		public override com.elrevia.velbero.apt.AptModel getModel()
		{
			return aptModel;
		}


		public override void  setContext(com.elrevia.velbero.apt.AptModel model, com.elrevia.velbero.core.IAnalyzerDescriptor analyzer, int severity, com.elrevia.velbero.audit.impl.ReportManager logger, int languages, com.elrevia.velbero.core.ICodeInspector inspector)
		{
			this.aptModel = model;
			this.descr = analyzer;
			this.severity = severity;
			this.curMan = logger;
			this.languages = languages;
			this.inspector = inspector;
		}
		
		
		
		
		public override void setParameters(com.elrevia.velbero.core.IParameterRegistry registry)
		{
		}
		
		
		public override com.elrevia.velbero.core.IAnalyzerDescriptor getAnalyzer()
		{
			return descr;
		}
		
		
		public override int getSeverity()
		{
			return severity;
		}

		
		public override int getGroup()
		{
			return group;
		}


		/// <summary>
		/// Class and method findings are anchored at getSubposition(0, 0) of the element's
		/// position. Every other element keeps its full position.
		/// </summary>
		com.elrevia.velbero.apt.AptPosition adjustPos(com.elrevia.velbero.apt.AptObject a)
		{
			if (a is com.elrevia.velbero.apt.AptClass || a is com.elrevia.velbero.apt.AptMethod)
				return a.getPosition().getSubposition(0, 0);
			else
				return a.getPosition();
		}

		public override com.elrevia.velbero.core.plugin.audit.IAuditMessage message(com.elrevia.velbero.apt.AptObject element, System.String msg, System.Object[] values)
		{
			return message(adjustPos(element), msg, values);
		}

		public override com.elrevia.velbero.core.plugin.audit.IAuditMessage message(com.elrevia.velbero.core.plugin.audit.IAuditMessage parentMessage, com.elrevia.velbero.apt.AptObject element, System.String msg, System.Object[] values)
		{
			return message(parentMessage, adjustPos(element), msg, values);
		}

		public override com.elrevia.velbero.core.plugin.audit.IAuditMessage message(com.elrevia.velbero.apt.AptPosition pos, System.String msg, System.Object[] values)
		{
			// Top-level message: no parent, and the last argument is false.
			return curMan.message(this, null, pos, msg, values, false);
		}

		public override com.elrevia.velbero.core.plugin.audit.IAuditMessage message(com.elrevia.velbero.core.plugin.audit.IAuditMessage parentMessage, com.elrevia.velbero.apt.AptPosition pos, System.String msg, System.Object[] values)
		{
			// Child message: it is attached to parentMessage, and the last argument is true.
			return curMan.message(this, parentMessage, pos, msg, values, true);
		}

		public override System.String getExplainMessage(System.String messageId, System.Object[] values)
		{
			// Works out the package prefix that begins the template name.
			string pkg = descr.getImplementation();
			// An implementation of "builtin" maps to the built-in audit package prefix.
			if ("builtin".Equals(pkg))
				pkg = "com.elrevia.velbero.internal.plugin.audit.";
			else pkg = pkg.Substring(0,pkg.LastIndexOf(".")+1);

			// If messageId equals the descriptor's name, the analyzer id is used. Otherwise dots
			// become underscores, so "x.y" gives prefix + "x_y".
			string tmplName = pkg+ (descr.getName().Equals(messageId) ? descr.getId() : messageId.Replace('.', '_')); 
			return getExplainMessage(tmplName, messageId, values);
		}
		
		public override com.elrevia.velbero.dataflow.fsa.FSA[] getFSA()
		{
			return EMPTY_FSA_LIST;
		}

		/// <summary>
		/// Formats the named template with the values, using AuditManager's shared template manager
		/// and class loader.
		/// </summary>
		public override System.String getExplainMessage(System.String tmplFileName, System.String messageId, System.Object[] values)
		{
			return com.elrevia.velbero.audit.impl.AuditManager.getTemplateManager().formatTemplateFile(tmplFileName, com.elrevia.velbero.audit.impl.AuditManager.getClassLoader(), values);
		}
		
		public override System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
