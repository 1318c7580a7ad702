/*
 * Holds the matcher and the depth and weight thresholds used by the matcher rules, and turns
 * groups of matched statements into one nested audit message.
 */
using System;
using System.Resources;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.core.misc.template;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.audit.dc
{
	/// <summary>
	/// Abstract base for rules that use the Matcher class.
	/// </summary>
	public abstract class MatcherRule:com.elrevia.velbero.audit.impl.AuditRuleImpl
	{
		
		public AptMatcher matcher;
		public int minDepth;
		public int minWeight;
		
		public MatcherRule(int group):base(group)
		{
		}
		
		public abstract string getMatcherName();
		
		public override void  setParameters(IParameterRegistry registry)
		{
			// The defaults are depth 6 and weight 10.
			minDepth = (int) registry.getIntegerValue("depth", 6);
			minWeight = (int) registry.getIntegerValue("weight", 10);
		}
		
		/// <summary>
		/// Produce an Audit message 
		/// </summary>
		/// <param name="trees">the trees that are committed and contain the common matches).
		/// </param>
		/// <returns> an audit message
		/// </returns>
		public virtual IAuditMessage message(int depth, int weight, java.util.LinkedList trees)
		{
			// The top message is at the first statement. Each array gets a submessage numbered by
			// its place, and arrays of two or more statements add one child per statement,
			// numbered from 1. Two arrays of three statements give 1 top message, 2 submessages
			// and 6 children.
			IAuditMessage msg = null;
			int count = 0;
			java.util.Iterator it = trees.iterator();
			while (it.hasNext())
			{
				IAuditMessage submsg = null;
				count++;
				AptStatement[] stmts = (AptStatement[]) it.next();
				for (int i = 0; i < stmts.Length; i++)
				{
					AptStatement stmt = stmts[i];
					if (msg == null)
						msg = message(stmt, (String) getMatcherName(), null);
					if (submsg == null)
						submsg = message(msg, stmt, "AuditDC.1", new Object[]{new java.lang.Integer(count)});
					if (stmts.Length == 1)
						break;
					message(submsg, stmt, "AuditDC.2", new Object[]{new java.lang.Integer(i + 1)});
				}
			}
			return msg;
		}
	}
}
