/*
 * Reports calls to java.lang.Object.wait or System.Threading.Monitor.Wait that have no enclosing
 * loop but sit inside at least one if statement. The walk climbs parents up to the root, and any
 * loop ancestor ends the check silently. A wait with neither a loop nor an if around it is not
 * reported either.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.sync
{
public class CWCL : AuditRuleImpl
{
	public CWCL()
		: base(EXPRESSION_GRP)
	{
	}
	
	public override void visitMethodCallExpression(AptMethodCallExpression call)
	{
		AptMethod m = call.getMethod();
		if (m != null) 
		{
			string cname = m.getQualifiedName();
        	if ("java.lang.Object.wait".Equals(cname) 
					|| "System.Threading.Monitor.Wait".Equals(cname))	
			{
				AptObject parent = call;
				bool isInsideIf = false;		
				while((parent = parent.getParent()) != null) {
					if (parent is AptLoopStatement) 
						return;
					if (parent is AptIfStatement)
						isInsideIf = true;
				}
				if (isInsideIf)
					message(call, "AuditCWCL.1", null);
			}
		}
	}
}
}
