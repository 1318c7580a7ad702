namespace com.elrevia.velbero.audit.plugin
{
    using System;
    using com.elrevia.velbero.apt;
    using com.elrevia.velbero.core;

    /// <summary>
    /// AuditRIEWS: If-Else-If statements with many cases should be replaces with a switch.
    /// 
    /// Use a switch statement for complex comparisons of a common element rather than an
    /// if ... else if ... else if
    /// Just because it's the first way you think of to write something doesn't mean it's
    /// the best way.  Matching a common element against a list of choices isn't
    /// something you need to use if-then statements for.  The switch statement is designed
    /// exactly for this situation, in languages that support it (e.g., see JLS 2.0 14.10;
    /// VB's select Case).  When switch isn't available, another technique is to use a
    /// hashtable containing resolution delegates tied to the common element.
    /// 
    /// While a compiler or JIT may not be able to optimize complex if statements, it tends
    /// to be much easier to optimize a switch statement.  This rule stops before complex
    /// conditions.  Switch statements only work for discrete values, e.g., 1, 5, 23, etc.
    /// Primitive tests use switch statements while string tests are compiled into a
    /// if ... else if ... else statement, which is defined by the Java language semantics.
    /// Poor performance can be a result.
    /// </summary>
    public class RIEWS : AuditRule
    {
        /// <summary>
        /// m_mincases is the minimum number of constant comparisons needed for a report, 3 by
        /// default. m_cases counts them for the chain currently being visited.
        /// </summary>
        private int m_mincases;
        private int m_cases;

        /// <summary>
        /// Initializes an instance of this class.
        /// </summary>
        public RIEWS() : base(AuditRule.WORKSPACE_UNIT)
        {
        }
        
        /// <summary>
        /// @see com.elrevia.velbero.core.Registerable#setParameters
        /// </summary>
        public override void setParameters(IParameterRegistry registry)
        {
            m_mincases = (int) registry.getIntegerValue("mincases", 3);
        }

        /// <summary>
        /// Returns the comparision predicate of a binary expression:
        /// (a || b || c)
        /// 
        /// This method recursively matches "a", "b" and "c".
        /// </summary>
        private AptExpression check(AptExpression expr)
        {
            // Returns the common non-constant operand when every branch of the || is an equality
            // with a constant, and null otherwise. For example, "x == 1 || 2 == x" yields x and
            // adds 2 to m_cases.
            if (!(expr is AptBinaryExpression))
                return null;
            
            AptBinaryExpression bexp = (AptBinaryExpression) expr;
            int kind = bexp.getKind();

            if (kind == (int) AptKind.kCONDITIONAL_OR_OP)
            {
                AptExpression e1 = check(bexp.getLeftOperand());
                AptExpression e2 = check(bexp.getRightOperand());
                // Both sides must yield the same element. Cases counted on a failed side are not
                // rolled back.
                if (e1 != null && e1.Equals(e2))
                    return e1;
            }
            else if (kind == (int) AptKind.kEQUAL_OP)
            {
                // When both sides are constant, the right operand is returned.
                if (bexp.getLeftOperand().isConstant())
                {
                    ++m_cases;
                    return bexp.getRightOperand();
                }
                else if (bexp.getRightOperand().isConstant())
                {
                    ++m_cases;
                    return bexp.getLeftOperand();
                }
            }
            
            return null;
        }
        
        /// <summary>
        /// @see AptVisitor#visitIfStatement
        /// </summary>
        public override void visitIfStatement(AptIfStatement stmt)
        {
            // Only the head of an if chain is evaluated. Inner ifs of the chain are covered when
            // the head is visited.
            if (stmt.getParent() is AptIfStatement)
                return;

            // The counter is reset for each chain, because check() adds to it through every
            // condition in the chain.
            m_cases = 0;

            AptExpression cond = check(stmt.getCondition());
            if (cond == null)
                return;
            
            int condkind = cond.getType().getKind();

            // Switch statement cases must be of the following types:
            //		byte, short, int, char
            // Otherwise the statement will fail to cimpile.
            if (cond.getLanguage() != AptLanguage.kCSHARP &&
                condkind != (int) AptKind.kBYTE &&
                condkind != (int) AptKind.kSHORT && 
                condkind != (int) AptKind.kINT &&
                condkind != (int) AptKind.kCHAR)
                return;

            AptIfStatement am = stmt;
            // The chain is followed while each else-if tests the same element. It stops at the
            // last else-if in the chain or at the first condition that differs, and m_cases then
            // decides the report.
            do
            {
                AptStatement elseStmt = am.getElseStatement();
                if (elseStmt == null || !(elseStmt is AptIfStatement))
                {
                    if (m_cases >= m_mincases)
                        message(stmt, "AuditRIEWS.1", null);
                    break;
                }
                
                am = (AptIfStatement) elseStmt;

            } while (cond.Equals(check(am.getCondition())));
        }
    }
}
