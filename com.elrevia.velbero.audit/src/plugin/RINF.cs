/*
 * Reports non-static, non-virtual methods that hide a non-virtual method with the same signature
 * in an ancestor. On the first hit, a message is raised on the hiding method, and each hidden
 * ancestor method is then added to it as a secondary location.
 */
using com.ms.vjsharp.lang;

using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.core.misc.audit;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
    public class RINF
    	: AuditRuleImpl
    {
    	/// <summary>
    	/// When false, private hiding methods are skipped and private ancestor methods are not
    	/// reported.
    	/// </summary>
    	private bool checkPrivate;

    	public RINF()
    		: base(4)
    	{
    	}

    	public override void setParameters(IParameterRegistry registry)
    	{
    		checkPrivate = registry.getBooleanValue("check-private", true);
    	}

    	public override void visitMethod(AptMethod method)
    	{
    		if (!checkPrivate && method.isPrivate())
    			return;
    		        
    		if (!method.isStatic() && !method.isVirtual())
    			checkParent(method, method.getDeclaringClass(), null, new java.util.HashSet());
    	}
    	
    	/// <summary>
    	/// Depth-first walk over getSuperClass. The set records visited classes so that bases
    	/// reached along several paths are skipped. The message parameter carries the primary
    	/// message down the recursion.
    	/// </summary>
    	private void checkParent(AptMethod method, AptClass parent, IAuditMessage message, java.util.HashSet set)
    	{
    		if (parent == null)
    			return;
    		
    		AptClass[] parents = parent.getSuperClass();
    		set.add(parent);
        		    		
    		for (int i = 0; i < parents.Length; i++)
    		{
    			if (set.contains(parents[i]))
					continue;
				set.add(parent);
				
    			// findMethod is called with false on each direct parent; the recursive call below
    			// covers the more distant ancestors.
    			AptMethod target = parents[i].findMethod(method.getSignature(), false);
    			if (target != null && !target.isVirtual())
    			{
    			    if (checkPrivate || !target.isPrivate())
    			    {
    				    if (message == null)
    					    message = this.message(method, "AuditRINF.1", null);
    				    if (message != null)
    					    this.message(message, target, "AuditRINF.2", null);
                    }
    			}
    			checkParent(method, parents[i], message, set);
    		}
    	}
	}

}
