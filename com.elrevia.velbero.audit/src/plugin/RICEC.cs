/*
 * Reports reachable binary expressions of certain kinds when the integral value ranges of their
 * two operands meet at one end. The ranges are taken from the data-flow domains attached to the
 * operands.
 */
using com.ms.vjsharp.lang;

using com.elrevia.velbero.core;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
    public class RICEC
    	: AuditRuleImpl
    {
    	public RICEC()
    		: base(4098)
    	{
    	}
    	
    	public override void visitBinaryExpression(AptBinaryExpression expr)
    	{
    		if (!expr.isReachable())
    			return;
    		int kind = expr.getKind();
    		switch (kind)
    		{
    		case AptObject.NE_EXPRESSION: 
    		case AptObject.EQ_EXPRESSION: 
    		case AptObject.LT_EXPRESSION: 
    		case AptObject.GT_EXPRESSION: 
    		case AptObject.LE_EXPRESSION: 
    		case AptObject.GE_EXPRESSION: 
    			AptIntegralDomain left = getIntegralDomain(expr.getLeftOperand().getDomain());
    			AptIntegralDomain right = getIntegralDomain(expr.getRightOperand().getDomain());
    			// For kinds 126 and 132, the left low bound must equal the right high bound; for
    			// kinds 125 and 133, the left high bound must equal the right low bound. For
    			// example, left 5..9 and right 0..5 under kind 126 report.
    			if (left != null && right != null)
    				if ((kind == AptObject.GT_EXPRESSION || kind == AptObject.LE_EXPRESSION) && left.getLowValue() == right.getHighValue()
    					|| (kind == AptObject.LT_EXPRESSION || kind == AptObject.GE_EXPRESSION) && left.getHighValue() == right.getLowValue())
    					message(expr, "AuditRICEC.1", null);
    			break;
    		}
    	}

    	private AptIntegralDomain getIntegralDomain(AptValueDomain val)
    	{
    		// Nullable domains are unwrapped to their value domain first; a null domain yields
    		// null, and no report follows.
    		if (val is AptNullableDomain)
    			val = ((AptNullableDomain) val).getValueDomain();
    		if (val != null)
    			return val.asIntegral();
    		else
    			return null;
    	}
	}

}
