/*
 * Reports if branches and loop bodies that are single statements rather than blocks, attaching an
 * auto-fix that wraps each one in braces.
 */
namespace com.elrevia.velbero.audit.plugin
{
    using com.elrevia.velbero.core.plugin.audit;
    using com.elrevia.velbero.apt;
    using com.elrevia.velbero.@internal.core.plugin.audit;

    /// <summary>
    /// AuditPSIB: If loops do not have braces, then they can get cloudy.
    /// </summary>
    public class PSIB : AuditRule
    {
        /// <summary>
        /// Initializes an instance of this class.
        /// </summary>
        public PSIB() : base(AuditRule.WORKSPACE_UNIT)
        {
        }
        
        /// <summary>
        /// @see AptVisitor#visitIfStatement
        /// </summary>
        public override void visitIfStatement(AptIfStatement stmt)
        {
            this.attachBraces(stmt.getThenStatement());

            AptStatement elseStmt = stmt.getElseStatement();

            // An else holding another if is not flagged, so else-if chains need no braces around
            // the inner if.
            if (elseStmt != null && elseStmt.getKind() != (int) AptKind.kIF)
                this.attachBraces(elseStmt);
        }

        /// <summary>
        /// @see AptVisitor#visitLoopStatement
        /// </summary>
        public override void visitLoopStatement(AptLoopStatement stmt)
        {
            this.attachBraces(stmt.getBody());
        }
        
        private void attachBraces(AptStatement stmt)
        {
            if (stmt == null)
                return;

			// Blocks and empty statements pass; any other statement, such as a lone expression
			// statement, is reported.
			if (stmt.getKind() != (int) AptKind.kBLOCK &&
			    stmt.getKind() != (int) AptKind.kEMPTY)
			{
                IAuditMessage msg = message(stmt, "AuditPSIB.1", null);
			
                if (msg != null)
                {
                    ESAutoFix fix = new ESAutoFix(msg, getAutoFixName(msg));
                    // The opening brace goes before the statement and the closing brace after it,
                    // so the statement becomes a block.
                    fix.insert(stmt.getPosition(), "{");
                    fix.insertAfter(stmt.getPosition(), "}");
                }
			}
        }
    }
}
