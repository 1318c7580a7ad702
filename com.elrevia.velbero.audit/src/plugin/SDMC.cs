/*
 * Reports a class with at least two descendants when every descendant has only const fields and at
 * least one method, and each of its methods returns a constant expression. Any descendant that
 * fails a test ends the visit with no message. Otherwise one parent message is raised on the
 * class, with a child message for each descendant.
 */
using System;



using com.elrevia.velbero.apt;
using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;
using com.elrevia.velbero.core.audit;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary> Rule for checking code structure.
	/// 
	/// </summary>
	public class SDMC:AuditRuleImpl
	{
		public SDMC():base(DECLARATION_GRP)
		{
		}
		
		public override void  visitClass(AptClass type)
		{
			AptClass[] subClasses = type.getDescendants();
			
			// Check number of subclasses
			if (subClasses.Length < 2)
				return ;
			
			for (int i = 0; i < subClasses.Length; i++)
			{
				AptClass subClass = subClasses[i];
				
				// Check sub-objects... fields
				AptVariable[] fields = subClass.getFields();
				foreach (AptVariable field in fields)
				{
					if (!field.isConst())
					{
						return ;
					}
				}
				
				// methods
				AptMethod[] methods = subClass.getMethods();
				
				// A descendant with no methods stops the check, so subclasses that hold only
				// fields are never reported.
				if (methods.Length < 1)
					return ;

				for (int j = 0; j < methods.Length; j++)
				{
					AptMethod method = methods[j];
					if (!isConstantMethod(method))
						return ;
				}
			}
			
			// Violation!
			IAuditMessage parent = message(type, "AuditSDMC.1", new System.Object[]{type});
			for (int i = 0; i < subClasses.Length; i++)
			{
				message(parent, subClasses[i], "AuditSDMC.2", new System.Object[]{subClasses[i]});
			}
		}
		
		private bool isConstantMethod(AptMethod method)
		{
			AptExpression expr = Util.getReturnExpression(method);
			// When Util.getReturnExpression gives null, the method counts as non-constant.
			return expr != null && expr.isConstant();
		}
	}
}
