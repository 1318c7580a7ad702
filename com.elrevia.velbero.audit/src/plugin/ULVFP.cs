/*
 * Reports local variables and formal parameters that are never read, with separate messages for
 * locals and for parameters. Each variable access expression tags the referenced local or
 * parameter with ACCESSED audit data. analyzeVariable reports a variable for which no
 * VariableAccess audit data is found.
 */
namespace com.elrevia.velbero.audit.plugin
{
	
	using AptAuditData = com.elrevia.velbero.apt.AptAuditData;
	using AptCatchClause = com.elrevia.velbero.apt.AptCatchClause;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	using AptVariable = com.elrevia.velbero.apt.AptVariable;
	using AptVariableAccessExpression = com.elrevia.velbero.apt.AptVariableAccessExpression;
	using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;
	public partial class ULVFP : AuditRuleImpl
	{
		public ULVFP():base(6)
		{
		}
		public override void  visitVariableAccessExpression(AptVariableAccessExpression expr)
		{
			AptVariable v = expr.getReferencedVariable();
			if (v == null)
				return ;
			AptExpression initializer = v.getInitializer();

			// A reference whose parent is the variable's own initializer does not mark the
			// variable as read.
			if (expr.getParent() != initializer)
				if (v.isLocalVariable() || v.isFormalParameter())
					v.setAuditData(ACCESSED);
		}
		public override void  analyzeVariable(AptVariable var)
		{
			ULVFP uLVFP = this;
			
			if (var.getDeclaringMethod() == null)
				return ;
            // Nameless variables and those with modifier bit 67108864 are skipped. A catch
            // variable is reported only where isLanguageSupportUnnamedCatch holds. Parameters are
            // checked only in non-virtual, non-native methods that have a body and are not a main
            // method.
            if (var.getAuditData(java.lang.Class.FromType(typeof(VariableAccess))) == null && var.getName() != null && var.getName().Length != 0 && (var.getModifiers() & 67108864) == 0 && ((var.isLocalVariable() && (uLVFP.isLanguageSupportUnnamedCatch(var) || !(var.getParent() is AptCatchClause))) || (var.isFormalParameter() && !var.getDeclaringMethod().isVirtual() && !var.getDeclaringMethod().isNative() && var.getDeclaringMethod().getBody() != null && !Util.isMainMethod(var.getDeclaringMethod()))))
			{
                uLVFP.message(var, var.isLocalVariable()?"AuditULVFP.1":"AuditULVFP.2", new System.Object[]{var.getName()});
			}
		}
		private bool isLanguageSupportUnnamedCatch(AptVariable var)
		{
			return (var.getLanguage() == 2 || var.getLanguage() == 16 || var.getLanguage() == 32);
		}
		[com.ms.vjsharp.cor.JavaFlags(42)]
		private class VariableAccess : AptAuditData
		{
			[com.ms.vjsharp.cor.JavaFlags(2)]
			public VariableAccess()
			{
			}
		}

		private static readonly VariableAccess ACCESSED = new VariableAccess();
	}
}
