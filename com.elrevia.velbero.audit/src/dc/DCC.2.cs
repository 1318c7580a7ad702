using java.util;

using com.ms.vjsharp.cor;

using com.elrevia.velbero;

using com.elrevia.velbero.core;

using com.elrevia.velbero.apt;

using com.elrevia.velbero.core.plugin.audit;

namespace com.elrevia.velbero.audit.dc
{
		public class DCC : MatcherRule
		{
				public DCC() : base(4)
				{
				}

				/**
				 * Returns the name of the matcher rule.
				 */

				[JavaFlags(4)]

				public override string getMatcherName()
				{
						return "AuditDCC";
				}

				/**
				 * Set the parameters from the registry.
				 */

				public override void setParameters(IParameterRegistry registry)
				{
						base.setParameters(registry);

						// A matcher with zero thresholds accepts trees of any size; minDepth and
						// minWeight stay set from the registry.
						this.matcher = new AptMatcher(0, 0);
				}
		}
}
