using System;
using com.ms.vjsharp.lang;
using AptExpression = com.elrevia.velbero.apt.AptExpression;
using AptVariable = com.elrevia.velbero.apt.AptVariable;
using IAuditMessage=com.elrevia.velbero.core.plugin.audit.IAuditMessage;
using AptCatchClause = com.elrevia.velbero.apt.AptCatchClause;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary> 
	/// Local variable or formal parameter is declared and not referenced. 
	/// </summary>
	public class ULVFP:AuditRule
	{
		public ULVFP():base(VARIABLE)
		{
			//not much needed here
		}
		
		/// <summary> 
		/// This method is called once for each variable declaration.  
		/// If the variable is a local or a formal parameter whose 
		/// value is never accessed, audit returns a message.  
		/// </summary>
		public override void  visitVariable(AptVariable var)
		{
			// Declarations with no name, or an empty name, cannot be referenced and are skipped.
			if (var.getReferences().Length == 0 && var.getName() != null && StringImpl.length(var.getName()) != 0)
			{
				//don't flag the implicit assignment of the caught exception to the catch clause
				if ((var.isLocalVariable() && !(var.getLanguage() == AptExpression.LANG_CPLUSPLUS && var.getParent() is AptCatchClause))
					// a formal parameter of a method with a body that neither overrides nor is overridden
					|| (var.isFormalParameter() && var.getLanguage() != AptExpression.LANG_CPLUSPLUS && var.getDeclaringMethod() != null && var.getDeclaringMethod().getBody() != null && var.getDeclaringMethod().getOverridden().Length == 0 && var.getDeclaringMethod().getOverriders().Length == 0))
				{
					// Local variables and parameters use separate message ids.
					message(var, var.isLocalVariable() ? "AuditULVFP.1" : "AuditULVFP.2", new Object[]{var.getName()});
				}
			}
		}

		/// <summary> 
		/// This rule relies on data flow analysis.
		/// </summary>
		public override bool requiresDataFlowAnalysis()
		{
			// The reference counts read by visitVariable come from data flow analysis, so without
			// it every variable would appear unused.
			return true;
		}
	}
}
