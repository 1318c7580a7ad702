/*
 * Compares the then and else blocks of each if statement with a zero-limit matcher and reports the
 * statements the two blocks share after factoring. Depth is the largest and weight the sum over
 * those statements' trees.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.audit.dc
{
	/// <summary>
	/// DCCB - Duplicate code clone block 
	/// </summary>
	public class DCCB : MatcherRule
	{
		
		/// <summary>Construct an instance 
		/// </summary>
		public DCCB():base(1)
		{
		}
		
		public override string getMatcherName()
		{
			return "AuditDCCB";
		}
		
		public override void  setParameters(IParameterRegistry registry)
		{
			base.setParameters(registry);
			matcher = new AptMatcher(0, 0);
		}
		
		/// <summary>
		/// visit an if statement and see if it's There's a common preamble to it's blocks 
		/// </summary>
		/// <param name="stmt">the if statement to analyze
		/// </param>
		public override void  visitIfStatement(AptIfStatement stmt)
		{
			AptStatement thn = stmt.getThenStatement();
			AptStatement els = stmt.getElseStatement();
			// Only an if with an else, where both branches are compound blocks, is compared.
			if (els == null)
				return ;
			if (thn.getKind() != AptObject.COMPOUND_STATEMENT || els.getKind() != AptObject.COMPOUND_STATEMENT)
				return ;
			AptMatcher.LinkInfo difference = matcher.factorBlock((AptCompoundStatement) thn, (AptCompoundStatement) els);
			if (difference.s1.Length > 0)
			{
				java.util.LinkedList c = new java.util.LinkedList();
				c.add(difference.s1);
				c.add(difference.s2);
				int depth = 0, weight = 0;
				for (int i = 0; i < difference.s1.Length; i++)
				{
					AptTree newt = matcher.processTree(difference.s1[i], false);
					if (newt.depth > depth)
						depth = newt.depth;
					weight += newt.weight;
				}
				// A report is made when either threshold is reached, e.g. depth 6 with weight 4
				// under the defaults.
				if (depth >= minDepth || weight >= minWeight)
					message(depth, weight, c);
			}
		}
    }
}
