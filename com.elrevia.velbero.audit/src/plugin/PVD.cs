/*
 * Reports classes or structs that declare a virtual method but lack a virtual destructor. Only the
 * topmost type in a hierarchy that has such a method is reported, because types with a virtual
 * ancestor are skipped.
 */
using System;

using com.ms.vjsharp.lang;

using com.elrevia.velbero.core;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
    public class PVD
    	: AuditRuleImpl
    {
    
    	public PVD()
    		: base(4)
    	{
    	}
    	
    	private bool isClassVirtual(AptClass type)
    	{
    		if (!type.isClass() && !type.isStruct())
    			return false;

    		AptMethod[] methods = type.getMethods();
    		int i, max = methods.Length;
    		for (i = 0; i < max; i++)
    		    if (methods[i].isVirtual())
    				return true;
    		return false;
    	}
    
    	private bool isSuperClassVirtual(AptClass type)
    	{
    		// Recurses through every base, so a virtual method anywhere above makes the type's
    		// ancestry count as virtual.
    		AptClass[] supers = type.getSuperClass();
    		int i, count = supers.Length;
    		for (i = 0; i < count; i++)
    			if (isClassVirtual(supers[i]) || isSuperClassVirtual(supers[i]))
    				return true;
    		return false;
    	}
    	
    	public override void visitClass(AptClass type)
    	{
    		// A type with no virtual method of its own is skipped. A type that inherits from a
    		// virtual ancestor is also skipped, leaving only the first virtual type in a chain.
    		if (!isClassVirtual(type) || isSuperClassVirtual(type))
    			return;

    		// A missing destructor is reported on the class with the first key; an existing
    		// non-virtual destructor is reported on the method itself with the second key.
    		AptMethod method = type.getDestructor();
    		if (method == null)
    		{
    			message(type, "AuditPVD.1", new Object[]{type});
    		}
    		else if (!method.isVirtual())
    		{
    			message(method, "AuditPVD.2", new Object[]{method});
    		}
    	}
	}

}
