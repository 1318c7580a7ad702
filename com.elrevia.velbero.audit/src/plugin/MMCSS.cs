/*
 * Reports reachable switch statements that have no default group and whose case values do not span
 * the selector's data-flow range. The smallest and largest case values are gathered and compared
 * with the selector's low and high bounds.
 */
using System;

using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.util;
using com.elrevia.velbero.util;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.core.misc.audit;
using com.ms.vjsharp;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin {
	/**
	 * AuditRuleImpl
	 * 
	 * @version	1.0
	 */
	public class MMCSS : AuditRuleImpl 
	{
		/**
* Constructor for the MMCSS object
*/
		public MMCSS() : base(4098) 
		{
		}
		
		/**
* @param stmt
*/
		public override void visitSwitchStatement(AptSwitchStatement stmt)
		{
			if (!((AptObject)stmt).isReachable()) 
				return ;
			if (stmt.getDefaultGroup() != null) 
				return ;
			MMCSS rule = this;
			AptExpression selector = stmt.getSelector();
			AptIntegralDomain domain = selector.getDomain().asIntegral();
			// Without a known, non-empty selector range there is nothing to compare.
			if (domain == null || domain.isEmpty()) 
				return ;
			long value = domain.getLowValue();
			long high = domain.getHighValue();
			// The bounds start at the opposite extremes so the first case replaces them. If no
			// case has a usable domain, they stay there, the comparison fails and the message
			// shows those extremes.
			long low = long.MaxValue;
			long high2 = long.MinValue;
			AptCaseLabel[] labels = stmt.getCaseLabels();
			for (int i = 0; i < labels.Length; i++)
			{
				AptIntegralDomain caseDomain = labels[i].getCondition().getDomain().asIntegral();
				if (caseDomain == null || caseDomain.isEmpty()) 
					continue;
				// Only the low value of each case's domain is taken.
				long value2 = caseDomain.getLowValue();
				if (value2 < low) 
					low = value2;
				if (value2 > high2) 
					high2 = value2;
			}
			// Only the outer bounds are compared: a selector range of 0 to 5 with cases 0 and 5
			// returns here.
			if (value >= low && high <= high2) 
				return ;
			rule.message(stmt, "AuditMMCSS.1", new Object[]{
				selector, 
				new java.lang.Long(low), 
				new java.lang.Long(high2)
			});
		}
	}
}
