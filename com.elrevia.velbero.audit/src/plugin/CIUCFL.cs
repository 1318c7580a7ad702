/*
 * Reports a loop of one statement kind when its initializer list or its update list is longer than
 * the "Maximum" setting read by setParameters.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;
namespace com.elrevia.velbero.audit.plugin
{
/// <summary> This rule detects whether too many loop control variables are initialized/updated in a single for-loop.
/// </summary>
/// <seealso cref="AuditRule">
/// </seealso>
	public class CIUCFL : AuditRuleImpl
	{
        /// <summary> Maximum number of loop control variables ranging from 1 to max.</summary>
        private long max;

		/// <summary> Default constructor.</summary>
		public CIUCFL() : base(1)
		{
		}
		
		public override void  setParameters(IParameterRegistry registry)
		{
			// The default of -1 turns the rule off, because visitLoopStatement returns while max
			// is negative.
			max = registry.getIntegerValue("Maximum", - 1);
		}
		
        public override void visitLoopStatement(AptLoopStatement stmt)
        {
            if (stmt.getKind() != AptObject.FOR_STATEMENT || max < 0L)
                return;
            // With max 2, three initializers are reported. The else branch makes a loop with both
            // lists too long report only once.
            if (stmt.getInitializers().Length > max)
                message(stmt, "AuditCIUCFL.1", null);
            else
                if (stmt.getUpdateStatements().Length > max)
                    message(stmt, "AuditCIUCFL.1", null);
        }
	}
}
