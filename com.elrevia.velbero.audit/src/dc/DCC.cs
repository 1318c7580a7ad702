/*
 * Sets up a matcher rule reported as AuditDCC, whose matcher has zero depth and weight limits; all
 * visiting and reporting comes from MatcherRule.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.audit.dc
{
	/// <summary>
	/// DCC - Duplicate code clone - this isn't really a rule that flags dups but simply a rule that
	/// helps to implement the DC rule (which is in the function clone detector group)
	/// </summary>
	public class DCC : MatcherRule
	{
		
		public DCC():base(4)
		{
		}
		
		public override string getMatcherName()
		{
			return "AuditDCC";
		}
		
		public override void  setParameters(IParameterRegistry registry)
		{
			base.setParameters(registry);
			matcher = new AptMatcher(0, 0);
		}
		
	}
}
