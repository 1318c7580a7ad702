using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.@internal.core.plugin.audit;
using com.ms.vjsharp;

namespace com.elrevia.velbero.audit.plugin
{
	public class OHSSE:com.elrevia.velbero.audit.plugin.AuditRule
	{
		private int level;
		public OHSSE():base(4)
		{
			level = 1;
		}

		/// <summary> 
		/// Makes sure the variable is not read or wrote more than once.
		/// </summary>
		/// <param name="var">The variable to visit.</param>
		public override void  visitVariable(AptVariable var)
		{
			// References are compared pairwise in order, and ref0 is the earlier reference that
			// later ones are checked against.
			AptAccessExpression[] refs = var.getReferences();
			if (refs.Length > 0)
			{
				AptExpression ref0 = refs[0];
				AptExpression expr1 = getInvocation(ref0);
				
				//Find the first that is in the same expression as the previous.
				for (int i = 1; i < refs.Length; i++)
				{
					AptExpression ref1 = refs[i];
					AptExpression expr2 = getInvocation(ref1);
					// Two references conflict only when they share the same outermost expression.
					if (expr1 == expr2)
					{
						switch (level)
						{
							// Level 0 reports only when both references write the variable.
							case 0:
								if (ref1.isLValue())
									if (ref0.isLValue())
										message(ref0, "AuditOHSSE.1", null);
									else
										ref0 = ref1;
								break;
							
							// Level 1 treats assignment kinds 87 and 88 as definitions and other
							// lvalue parents as uses, and reports a definition followed by any
							// other reference.
							case 1:
								if (isUse(ref0))
								{
									if (ref1.isLValue())
										message(ref0, "AuditOHSSE.1", null);
								}
								else if (isDef(ref0))
									message(ref0, "AuditOHSSE.1", null);
								else
									ref0 = ref1;
								break;
							
							// Level 2 reports any later reference after a write.
							case 2:  //the parameter could be either of 0, 1, 2
								
								if (ref0.isLValue())
									message(ref0, "AuditOHSSE.1", null);
								else
									ref0 = ref1;
								break;
							
						}
					}
					else
					{
						// A new outermost expression starts a new group, so the reference group is
						// reset.
						ref0 = ref1;
						expr1 = expr2;
					}
				} //for
			}
		} //visitVariable
		
		
		/// <summary>
		/// Returns <code>true</code> if the reference is a used.
		/// </summary>
		/// <param name="ref0">The reference to analyze.</param>
		/// <returns><code>true</code> if the reference represents a use.</returns>
		private static bool isUse(AptExpression ref0)
		{
			if (ref0.isLValue())
			{
				// Parent kinds 87 and 88 are the ones isDef counts as definitions, so isUse and
				// isDef never both return true.
				switch (((AptObject) ref0.getParent()).getKind())
				{
					
					case 88:  // fall through
					case 87:
						return false;
					
					default: 
						return true;
					
				}
			}
			return false;
		} //isUse
		
		
		/// <summary>
		/// Returns <code>true</code> if the reference is a definition.
		/// </summary>
		/// <param name="ref0">The reference to analyze.</param>
		/// <returns><code>true</code> if the reference represents a def.</returns>
		private static bool isDef(AptExpression ref0)
		{
			if (ref0.isLValue())
			{
				switch (((AptObject) ref0.getParent()).getKind())
				{
					
					case 88: 
						// fall through
						
					case 87: 
						return true;
					
				}
			}
			return false;
		} //isDef
		
		
		/// <summary>
		/// Returns the outermost expression enclosing the given expression.
		/// </summary>
		/// <param name="expr">The expression to start the search with.</param>
		/// <returns>The outermost enclosing expression.</returns>
		private AptExpression getInvocation(AptObject expr)
		{
			AptObject lastExpr = expr;
			AptObject p = expr;
			// The walk stops at the first ancestor that is not an expression, such as a statement.
			while ((p = (AptObject) p.getParent()) is AptExpression)
				lastExpr = p;
			
			return (AptExpression) lastExpr;
		} //getInvocation
		
		
		/// <summary>
		/// Overrides setParameters  in class AuditRule
		/// </summary>
		/// <param name="registry">The registry to set.</param>
		public override void  setParameters(IParameterRegistry registry)
		{
			// The registry argument is not used here; the level is read from the analyzer's own
			// registry. If there is no "level" parameter, the default of 1 stays.
			IEnumParameter enumParameter = (IEnumParameter) getAnalyzer().getParameterRegistry().getParameter("level", 4);
			if (enumParameter != null)
				level = enumParameter.getOrdinalValue();
		}
	} //class OHSSE
	
} //namespace
