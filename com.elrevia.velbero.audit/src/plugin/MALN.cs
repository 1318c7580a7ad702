/*
 * Reports array creation sizes whose integral domain may be negative, one message per offending
 * dimension, with the domain passed as the message argument.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.dataflow.values;

namespace com.elrevia.velbero.audit.plugin
{
    public class MALN : AuditRuleImpl
    {
        
        public MALN()
            : base(4098)
        {
        }
        public override void visitArrayCreationExpression(AptArrayCreationExpression expr)
        {
            // Unreachable creations are skipped.
            if (!expr.isReachable())
                return;
            AptExpression[] dimensions = expr.getDimensions();
            for (int p2 = 0; p2 < dimensions.Length; p2++)
            {
                AptIntegralDomain idomain = dimensions[p2].getDomain().asIntegral();
                if ((idomain != null) && !idomain.isEmpty())
                {
                    long low = idomain.getLowValue();
                    long high = idomain.getHighValue();
                    // Three ranges qualify: one straddling zero with low above -128, such as [-5,
                    // 3]; one ending exactly at 0 with any negative low, such as [-200, 0]; and
                    // one wholly negative with high above -128, such as [-10, -1].
                    if (((high >= 0) && (low < 0) && (low > -128))
                        || ((high == 0) && (low < 0))
                        || ((high < 0) && (high > -128)))
                    {
                        MALN parent = this;
                        AptExpression o1 = dimensions[p2];
                        string s1 = "AuditMALN.1";
                        {
                            int size = 1;
                            object[] t = new object [size];
                            t[0] = idomain;
                            parent.message(o1, s1, t);
                        }
                    }
                }
            }
        }
    }
}
