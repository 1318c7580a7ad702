namespace com.elrevia.velbero.audit.plugin
{
    using com.elrevia.velbero.apt;

    /// <summary>
    /// AuditPIFS:
    /// The for loops are only used to iterate through sequential
    /// objects/arrays and activities like doing some initialization
    /// externally do not exist.
    /// </summary>
    public class PIFS : AuditRule
    {
        /// <summary>
        /// Initializes an instance of this class.
        /// </summary>
        public PIFS() : base(AuditRule.WORKSPACE_UNIT)
        {
        }
        
        /// <summary>
        /// @see AptVisitor#visitLoopStatement
        /// </summary>
        public override void visitLoopStatement(AptLoopStatement stmt)
        {
            // Flags a for loop that has initializers but no update part, e.g. "for (int i = 0; i <
            // n;)". A loop with neither, or with only updates, is not reported.
            if (stmt.getUpdateStatements().Length == 0 && stmt.getInitializers().Length > 0)
                message(stmt, "AuditPIFS.1", null);
        }
    }
}
