/*
 * Reports return statements whose value may be null, in C# methods returning a string and in
 * methods of other languages returning an array. The dataflow domain of the returned expression
 * decides: it must have an object form, and that form must contain null.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.dataflow.values;
using AptObject = com.elrevia.velbero.apt.AptObject;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary> Rule for returning null from a method.
	/// 
	/// </summary>
	public class RZLA:AuditRuleImpl
	{
		public RZLA():base(STATEMENT_GRP)
		{
		}
		
		public override void  visitReturnStatement(AptReturnStatement stmt)
		{
			AptMethod m = ((AptObject) stmt).getDeclaringMethod();
			if (isApplicable(m))
			{
				AptExpression expr = ((AptReturnStatement) stmt).getReturnExpression();
				if (expr != null)
				{
					// asObject is checked for null, so a returned value without an object domain
					// is skipped.
					AptObjectDomain domain = expr.getDomain().asObject();
                    if ((domain != null) && domain.containsNull())
                    {
                        message(stmt, "AuditRZLA.1", (object[])null);
                    }
				}
			}
		}
		
		private bool isApplicable(AptMethod method)
		{
			if (method != null)
			{
                // The language alone picks the checked type, so a C# method returning an array, or
                // a non-C# method returning a string, is never flagged.
                if (AptObject.CSHARP_LANGUAGE == ((AptObject) method).getLanguage())
                {
                    return method.getReturnType().isString();
                }
                else
                {
                    return method.getReturnType().isArray();
                }
			}
			return false;
		}
	}
}
