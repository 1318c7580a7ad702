/*
 * Flags public declarations that appear after a non-public sibling in source order. Namespace
 * members are checked from each compilation unit down through nested packages. Inner classes are
 * checked once per visited class. Both paths use the same message key, with the offending
 * declaration as the argument.
 */
using System;

using com.ms.vjsharp.lang;

using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
    public class PPCF
    	: AuditRuleImpl
    {
    	public PPCF()
    		: base(4)
    	{
    	}
    	
    	public override void visitCompilationUnit(AptCompilationUnit file)
    	{
    	    checkNamespace(file);
    	}

    	public virtual void checkNamespace(AptPackage file)
    	{
    		AptDeclaration[] members = file.getMembers();
    		// Pairwise scan in which each public member is compared with every non-public,
    		// non-package sibling; nested packages are recursed into instead of being compared.
    		for (int i = 0; i < members.Length; i++)
    		{
    		    if (members[i] is AptPackage)
    		    {
    		        checkNamespace((AptPackage) members[i]);
    		        continue;
    		    }
    			
    			if (!members[i].isPublic())
    				continue;
    			
    			for (int j = 0; j < members.Length; j++)
    			{
    				if (members[j] is AptPackage || members[j].isPublic())
    					continue;
    				
    				// Only a sibling in the same package counts as a preceding declaration.
    				if (members[i].getPackage() != members[j].getPackage())
    					continue;
    				
    				// An earlier start offset means the non-public one comes first. For example, a
    				// private class at offset 40 before a public class at offset 300 reports the
    				// public class. The break keeps it to one message per public member.
    				if (members[j].getPosition().getStartOffset() < members[i].getPosition().getStartOffset())
    				{
    					message(members[i], "AuditPPCF.1", new Object[]{members[i]});
    					break;
    				}
    			}
    		}
    	}

     	public override void visitClass(AptClass x)
    	{
    		AptClass[] classes = x.getInnerClasses();
    		for (int i = 0; i < classes.Length; i++)
    		{
    			if (!classes[i].isPublic())
    				continue;
    			
    			for (int j = 0; j < classes.Length; j++)
    			{
    				if (classes[j].isPublic())
    					continue;
    				
    				if (classes[j].getPosition().getStartOffset() < classes[i].getPosition().getStartOffset())
    				{
    					message(classes[i], "AuditPPCF.1", new Object[]{classes[i]});
    					break;
    				}
    			}
    		}
    	}
	}

}
