/*
 * Reports an assignment expression when the first ancestor above it that isn't an expression has
 * kind 10, 3, 24, 9 or 6; any other kind produces no report.
 */
using com.ms.vjsharp.cor;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
namespace com.elrevia.velbero.audit.plugin
{
	public class ACE:AuditRule
	{
		public ACE():base(2)
		{
			
		}
		
		public override void visitAssignmentExpression(AptAssignmentExpression expr)
		{
			AptObject obj = (AptObject) expr;
			for (; ; )
			{
				obj = obj.getParent();
				if (!(obj is AptExpression))
					break;
			}
			switch (obj.getKind())
			{
				
				case 10: 
				case 3: 
				case 24: 
				case 9: 
				case 6: 
					message(expr, "AuditACE.1", null);
					break;
				
			}
		}
	}
}
