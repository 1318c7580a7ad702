/*
 * Reports a variable each time it is written when it was initialised with a constant of a type
 * that isBuitlinType accepts and is neither read-only nor final. Each report gets an auto-fix that
 * inserts "final " at the position of the declaration's parent. The "private" parameter, read in
 * setParameters and false by default, limits reports to private variables.
 */
using System;
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.fsa;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.core.plugin.audit;
using com.elrevia.velbero.parserCommon;

namespace com.elrevia.velbero.audit.plugin
{
	public class CVSBF : AuditRule
	{
		private bool privOnly;
		public CVSBF():base(2)
		{
		}
		public override void  setParameters(IParameterRegistry registry)
		{
			privOnly = registry.getBooleanValue("private", false);
		}
		public override void  visitVariableAccessExpression(AptVariableAccessExpression expr)
		{
			if (((AptExpression) expr).isLValue())
			{
				AptDeclaration decl = ((AptAccessExpression) expr).getReferencedDeclaration();
				if (decl != null)
				{
					// The cast throws InvalidCastException if a written access refers to a
					// declaration that is not an AptVariable.
					AptVariable var = (AptVariable) decl;
					AptExpression init = var.getInitValue();
					if (init != null && init.isConstant() && init.getType().isBuitlinType() && !var.isReadOnly() && !var.isFinal())
					{
						if (!privOnly || var.isPrivate())
						{
							IAuditMessage s = message(decl, "AuditCVSBF.1", new System.Object[]{decl});
							if (s != null)
							{
								// The auto-fix is built only when message returns a non-null
								// message.
								ESAutoFix af = new ESAutoFix(s, getAutoFixName(s));
								af.insert(((AptObject) ((AptObject) decl).getParent()).getPosition(), "final ");
							}
						}
					}
				}
			}
		}
	}
}
