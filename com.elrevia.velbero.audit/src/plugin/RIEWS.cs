/*
 * Reports if/else-if chains that test one selector against constants often enough to be written as
 * a switch. visitIfStatement starts only at the head of a chain and resets the case counter.
 * getSelector derives the selector from each condition and counts constant comparisons in nCases.
 * The chain is followed through its else branches for as long as every condition yields an equal
 * selector.
 */
using System;

using com.ms.vjsharp.lang;

using com.elrevia.velbero.core;
using com.elrevia.velbero.core.misc.audit;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
    public class RIEWS
    	: AuditRuleImpl
    {
    	/// <summary>
    	/// Threshold read from the mincases parameter, 3 by default.
    	/// </summary>
    	private int minCases;

    	/// <summary>
    	/// Shared between visitIfStatement and getSelector; it is meaningful only during the scan
    	/// of one chain.
    	/// </summary>
    	private int nCases;

    	public RIEWS()
    		: base(1)
    	{
    	}
    	
    	public override void setParameters(IParameterRegistry registry)
    	{
    		minCases = (int)registry.getIntegerValue("mincases", 3L);
    	}
    
    	private AptExpression getSelector(AptExpression expr)
    	{
    		if (!(expr is AptBinaryExpression))
			{
				return null;
			}
    		AptBinaryExpression bexpr = (AptBinaryExpression) expr;
    		int kind = bexpr.getKind();
    		// Kind 131 needs both sub-expressions to reduce to the same selector. Kind 134 with a
    		// constant operand counts one case and yields the other operand.
    		if (kind == AptObject.LOR_EXPRESSION)
    		{
    			AptExpression left = getSelector(bexpr.getLeftOperand());
    			AptExpression right = getSelector(bexpr.getRightOperand());
    			if (left != null && left.Equals(right))
					return left;
    		}
    		else if (kind == AptObject.EQ_EXPRESSION)
    		{
    			if (bexpr.getLeftOperand().isConstant())
    			{
    				nCases++;
    				return bexpr.getRightOperand();
    			}
    			else if (bexpr.getRightOperand().isConstant())
    			{
    				nCases++;
    				return bexpr.getLeftOperand();
    			}
    		}
    		return null;
    	}
    	
    	public override void visitIfStatement(AptIfStatement stmt)
    	{
    		// An if whose parent is an if is skipped here, because it is handled from the head of
    		// its chain.
    		if (stmt.getParent() is AptIfStatement)
    			return;

    		nCases = 0;
    		AptExpression selector = getSelector(stmt.getCondition());
    		if (selector == null)
    			return;
    		
    		int kind = selector.getType().getKind();
    		// For language 1, only selectors whose type kind is one of the five listed pass;
    		// selectors in other languages pass with any type.
    		if (selector.getLanguage() == 1 && kind != AptObject.BYTE_TYPE
    		        && kind != AptObject.CHAR_TYPE && kind != AptObject.SHORT_TYPE 
    		        && kind != AptObject.INT_TYPE && kind != AptObject.LONG_TYPE)
    			return;
    		
    		AptIfStatement s = stmt;
    		while (true)
    		{
    			AptStatement alt = s.getElseStatement();
    			// The chain ends at a plain else or at no else, and only then is the count
    			// compared; for example, three constant tests with the default threshold of 3
    			// report. A condition with a different selector stops the scan without reporting.
    			if (alt == null || !(alt is AptIfStatement))
    			{
    				if (nCases >= minCases)
    					message(stmt, "AuditRIEWS.1", null);
    				break;
    			}
    			s = (AptIfStatement) alt;
    			if (!selector.Equals(getSelector(s.getCondition())))
					break;
    		}
    	}
	}

}
