/*
 * Reports if-branches and loop bodies whose statement kind is neither 17 nor 18, and attaches an
 * add-braces autofix to each such message.
 */
using com.ms.vjsharp.lang;

using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.core.misc.audit;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
    public class PSIB
    	: AuditRuleImpl
    {

    	public PSIB()
    		: base(1)
    	{
    	}
    	
    	public override void visitIfStatement(AptIfStatement stmt)
    	{
    		checkBody(stmt.getThenStatement());
    		
    		AptStatement alt = stmt.getElseStatement();
    		// An else branch whose statement kind is 9 is not checked at all.
    		if (alt != null && alt.getKind() != AptObject.IF_STATEMENT)
    			checkBody(alt);
    	}
    	
    	public override void visitLoopStatement(AptLoopStatement stmt)
    	{
    		checkBody(stmt.getBody());
    	}
    		
    	private void checkBody(AptStatement stmt)
    	{
    		if (stmt == null)
    			return;
    		
    		int kind = stmt.getKind();
    		if (kind != AptObject.COMPOUND_STATEMENT && kind != AptObject.EMPTY_STATEMENT)
    		{
    			// message can return null, so the autofix is attached only when a message was
    			// actually created.
    			IAuditMessage msg = message(stmt, "AuditPSIB.1", null);
    			if (msg != null)
    				RefactoringAutofixFactory.addBraces(msg, getAutoFixName(msg), stmt);
    		}
    	}
	}

}
