/*
 * Reports array accesses whose index is bounded by an enclosing loop condition in a way that may
 * not keep it inside the array. For each index of an access, visitArrayAccessExpression walks up
 * the ancestors. It passes the condition of every loop whose body contains the access to
 * checkArrayAccess, which classifies the condition with one of four constants. lengthOfArray
 * extracts the array that a condition operand refers to. The level parameter decides which
 * findings are reported.
 */
using System;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;
namespace com.elrevia.velbero.audit.plugin
{
    
    public class IOB : com.elrevia.velbero.audit.impl.AuditRuleImpl
    {
        /// <summary>
        /// Comes from the level parameter, default 1. Level 1 or above enables the report made
        /// after the ancestor walk; level 2 or above also enables the report for a bound taken from
        /// another array. AuditIOB.3 reports do not depend on it.
        /// </summary>
        private int level;

        /// <summary>
        /// Results of checkArrayAccess. CONTINUE keeps walking and STOP ends processing of the
        /// whole access. ARRAY_LENGTH_CHECKED and INDEX_CHECKED record that a condition involves
        /// this array or this index.
        /// </summary>
        public const int CONTINUE = 0;
        public const int STOP = 1;
        public const int ARRAY_LENGTH_CHECKED = 2;
        public const int INDEX_CHECKED = 3;

        /// <summary> Registers and sets up level to run with.
        /// 
        /// </summary>
        public IOB()
            : base(2)
        {
        }

        public override void  setParameters(IParameterRegistry registry)
        {
            level = (int)registry.getIntegerValue("level", 1);
        }

        public override void  visitArrayAccessExpression(AptArrayAccessExpression aref)
        {
            // Each index of a multi-index access is checked on its own, with i as its position.
            for (int i = 0; i < aref.getIndex().Length; i++)
            {
                AptExpression arrayBase = aref.getBase();
                AptExpression index = aref.getIndex()[i];
                AptObject t = aref;
                AptObject previous = null;
                AptExpression conditionChecked = null;
                bool indexChecked = false;

                // Walks from the access up to the root, with previous as the child on the path. A
                // loop counts only when the path reaches it through its body, not through its
                // condition or other parts.
                while ((t = t.getParent()) != null)
                {
                    if (t is AptLoopStatement)
                    {
                        if (((AptLoopStatement)t).getBody() == previous)
                        {
                            AptExpression condition = ((AptLoopStatement)t).getCondition();

                            if (condition != null)
                            {
                                switch (checkArrayAccess(arrayBase, index, condition, i))
                                {
                                    case CONTINUE:
                                        break;

                                    // STOP returns from the whole method, so the later indexes of
                                    // this access are not checked either.
                                    case STOP:
                                        return ;

                                    case ARRAY_LENGTH_CHECKED:
                                        // Overwritten on every match while walking up, so the
                                        // condition of the outermost such loop is the one kept.
                                        conditionChecked = condition;
                                        break;

                                    case INDEX_CHECKED:
                                        indexChecked = true;
                                        break;
                                }
                            }
                        }
                    }
                    previous = t;
                }

                // A report needs both a loop condition on this index and a loop condition that
                // involves this array, and level must be at least 1. The array condition is
                // attached as AuditIOB.4.
                if (conditionChecked != null)
                {
                    if (indexChecked && level >= 1)
                    {
                        IAuditMessage msg =
                            message(index, "AuditIOB.1", null);

                        // When message returns null, no AuditIOB.4 location is attached.
                        if (msg != null)
                        {
                            message(msg, conditionChecked, "AuditIOB.4", null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the reference of a kind-155 access expression, or null. An
        /// AptArrayAccessExpression must have exactly i indexes, and any other kind-155 expression
        /// is accepted only when i is 0; for index 1, for example, it must be an array access with
        /// one index. In a binary operand exactly one side must be kind 155, and its reference is
        /// returned without the i check; both or neither gives null.
        /// </summary>
        private AptExpression lengthOfArray(AptExpression expr, int i)
        {
            if (expr.getKind() == AptObject.SIZEOF_EXPRESSION)
            {
                if (expr is AptArrayAccessExpression)
                {
                    if (((AptArrayAccessExpression)expr).getIndex().Length != i)
                    {
                        return null;
                    }
                }
                else if (i != 0)
                {
                    return null;
                }
                return ((AptAccessExpression)expr).getReference();
            }
            else if (expr is AptBinaryExpression)
            {
                AptBinaryExpression binary = (AptBinaryExpression)expr;
                AptExpression left = binary.getLeftOperand();
                AptExpression right = binary.getRightOperand();

                if (left.getKind() == AptObject.SIZEOF_EXPRESSION && right.getKind() != AptObject.SIZEOF_EXPRESSION)
                {
                    return ((AptAccessExpression)left).getReference();
                }
                else if (right.getKind() == AptObject.SIZEOF_EXPRESSION && left.getKind() != AptObject.SIZEOF_EXPRESSION)
                {
                    return ((AptAccessExpression)right).getReference();
                }
            }
            return null;
        }

        /// <summary>
        /// Only binary conditions are examined; anything else gives CONTINUE. The left operand
        /// picks the case: the index itself, a unary applied to the index, or anything else. The
        /// last case can only give ARRAY_LENGTH_CHECKED, and only when the right side refers to
        /// this array.
        /// </summary>
        private int checkArrayAccess(AptExpression arrayBase, AptExpression index, AptExpression cond, int i)
        {
            if (cond is AptBinaryExpression)
            {
                AptBinaryExpression condition =
                    (AptBinaryExpression)cond;
                AptExpression left = condition.getLeftOperand();
                AptExpression right = condition.getRightOperand();

                // Compared with Equals, so the left side must compare equal to the index
                // expression.
                if (left.Equals(index))
                {
                    AptExpression array = lengthOfArray(right, i);

                    if (array != null)
                    {
                        switch (condition.getKind())
                        {
                            // For kinds 125 and 135 against a bound from this same array, the
                            // access counts as guarded and processing stops without a report.
                            // Against another array it is reported with AuditIOB.2 and stopped
                            // only at level 2 or above; at lower levels it falls through to
                            // INDEX_CHECKED.
                            case AptObject.LT_EXPRESSION :
                            case AptObject.NE_EXPRESSION :
                                if (!array.Equals(arrayBase))
                                {
                                    if (level >= 2)
                                    {
                                        IAuditMessage msg =
                                            message(index, "AuditIOB.1", null);

                                        if (msg != null)
                                        {
                                            message(msg, cond, "AuditIOB.2", null);
                                        }
                                        return STOP;
                                    }
                                }
                                else
                                {
                                    return STOP;
                                }
                                break;

                            case AptObject.LE_EXPRESSION :
                                // Kind 132 passes without a report only for languages 4 and 16.
                                // For any other language it is handled like 134.
                                if (cond.getLanguage() != 4 && cond.getLanguage() != 16)
                                {
                                    goto case 134;
                                }
                                break;

                            case AptObject.EQ_EXPRESSION :
                            case AptObject.GT_EXPRESSION :
                            case AptObject.GE_EXPRESSION :
                                // These kinds are reported with AuditIOB.3 at any level and stop
                                // processing.
                                message(cond, "AuditIOB.3", null);
                                return STOP;
                        }
                    }
                    // Also reached when the right side yields no array, so any binary condition
                    // whose left side is the index marks the index checked.
                    return INDEX_CHECKED;
                }
                else if (left is AptUnaryExpression)
                {
                    AptUnaryExpression decrOrIncr =
                        (AptUnaryExpression)left;

                    // Only a unary applied to exactly the index qualifies. A unary on another
                    // operand gives CONTINUE and skips the array test below.
                    if (decrOrIncr.getOperand().Equals(index))
                    {
                        int kind = decrOrIncr.getKind();

                        // Kinds 152 and 150 are compared with a bound from lengthOfArray. For 125
                        // and 135, only kind 150 gets the same-array or other-array handling of
                        // the plain index case; kind 152 is reported like 134.
                        if (kind == AptObject.POST_INC_EXPRESSION || kind == AptObject.PRE_INC_EXPRESSION)
                        {
                            AptExpression array = lengthOfArray(right, i);

                            if (array != null)
                            {
                                switch (condition.getKind())
                                {
                                    case AptObject.LT_EXPRESSION :
                                    case AptObject.NE_EXPRESSION :
                                        if (kind != AptObject.PRE_INC_EXPRESSION)
                                        {
                                            goto case 134;
                                        }
                                        if (!array.Equals(arrayBase))
                                        {
                                            if (level >= 2)
                                            {
                                                IAuditMessage msg =
                                                    message(index, "AuditIOB.1", null);

                                                if (msg != null)
                                                {
                                                    message(msg, cond, "AuditIOB.2", null);
                                                }
                                                return STOP;
                                            }
                                        }
                                        else
                                        {
                                            return STOP;
                                        }
                                        break;

                                    case AptObject.EQ_EXPRESSION :
                                    case AptObject.LE_EXPRESSION :
                                    case AptObject.GT_EXPRESSION :
                                    case AptObject.GE_EXPRESSION :
                                        message(cond, "AuditIOB.3", null);
                                        return STOP;
                                }
                            }
                        }
                        else if (kind == AptObject.POST_DEC_EXPRESSION || kind == AptObject.PRE_DEC_EXPRESSION)
                        {
                            // Kinds 153 and 151 are examined only against the literal 0 (kind
                            // 203). With kind 151, for example, 133 is allowed, 135 and 126 are
                            // reported, and 134, 132 and 125 are always reported; kind 153
                            // reverses the first two.
                            if (right.getKind() == AptObject.INT_LITERAL_EXPRESSION && ((AptLiteralExpression)right).getIntValue() == 0)
                            {
                                switch (condition.getKind())
                                {
                                    case AptObject.GE_EXPRESSION :
                                        if (kind != AptObject.PRE_DEC_EXPRESSION)
                                        {
                                            message(cond, "AuditIOB.3", null);
                                            return STOP;
                                        }
                                        break;

                                    case AptObject.NE_EXPRESSION :
                                    case AptObject.GT_EXPRESSION :
                                        if (kind != AptObject.POST_DEC_EXPRESSION)
                                        {
                                            goto case 134;
                                        }
                                        break;

                                    case AptObject.EQ_EXPRESSION :
                                    case AptObject.LE_EXPRESSION :
                                    case AptObject.LT_EXPRESSION :
                                        message(cond, "AuditIOB.3", null);
                                        return STOP;
                                }
                            }
                        }
                        // Any comparison not stopped above, including one against a non-zero
                        // literal, still marks the index checked.
                        return INDEX_CHECKED;
                    }
                }
                else
                {
                    // A condition whose left side is not the index can still bound this array, and
                    // that is recorded as ARRAY_LENGTH_CHECKED.
                    AptExpression array = lengthOfArray(right, i);

                    if (array != null && array.Equals(arrayBase))
                    {
                        return ARRAY_LENGTH_CHECKED;
                    }
                }
            }
            return CONTINUE;
        }
    }
}
