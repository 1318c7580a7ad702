using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.@internal.core.plugin.audit;
using com.ms.vjsharp;

namespace com.elrevia.velbero.audit.plugin
{
	public class OSNBU:com.elrevia.velbero.audit.plugin.AuditRule
	{
		public OSNBU():base(2)
		{
		}
		
		/// <summary> Visits a conditional expression ?:.
		/// Overrides visitConditionalExpression  in class AuditRule
		/// </summary>
		/// <param name="expr">The expression to visit.</param>
		public override void  visitConditionalExpression(AptConditionalExpression expr)
		{
			// Every conditional expression is reported, with no conditions.
			message(expr, "AuditOSNBU.1", null);
		} //visitConditionalExpression
	} //class OSNBU
	
} //namespace
