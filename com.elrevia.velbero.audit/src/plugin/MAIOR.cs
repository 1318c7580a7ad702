/*
 * Reports reachable index expressions whose possible values may fall outside an array. Pointer
 * indirection with a shift and ordinary array access both go through processArrayAccess. It
 * compares the index's integral domain with the array's length domain or, when there is none, with
 * the bound of the base's compile-time array type.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.dataflow.values;


namespace com.elrevia.velbero.audit.plugin
{
    public class MAIOR : AuditRuleImpl
    {
        
        public MAIOR()
            : base(4098)
        {
        }
        
        public override void visitIndirectExpression(AptIndirectExpression expr)
        {
            MAIOR parent = this;
            if (!expr.isReachable())
                return;
            AptExpression shift = expr.getShift();
            if (shift != null)
            {
                AptIntegralDomain idomain = shift.getDomain().asIntegral();
                parent.processArrayAccess(expr, idomain, expr.getPointer(), 0);
            }
        }
        
        public override void visitArrayAccessExpression(AptArrayAccessExpression expr)
        {
            MAIOR parent = this;
            if (!expr.isReachable())
                return;
            AptExpression[] index = expr.getIndex();
            int p2 = 0;
            // Every index of a multi-index access is checked against the same base expression's
            // domain, each against the length of its own dimension.
            while (p2 < index.Length)
            {
                AptIntegralDomain idomain = index[p2].getDomain().asIntegral();
                parent.processArrayAccess(expr, idomain, expr.getBase(), p2);
                p2++;
            }
        }
        
        private void processArrayAccess(AptExpression expr, AptIntegralDomain indexDomain, AptExpression @base, int dimension)
        {
            // A null or empty domain gives no message.
            if ((indexDomain != null) && !indexDomain.isEmpty())
            {
                long low = indexDomain.getLowValue();
                long high = indexDomain.getHighValue();
                // A range that straddles zero, such as [-3, 5], is reported at once and the length
                // tests are skipped, so each index gives at most one message.
                if ((high >= 0) && (low < 0) && (low > -128))
                {
                    this.message(expr, "AuditMAIOR.1", null);
                    return;
                }
                AptObjectDomain objectDomain = @base.getDomain().asObject();
                if (objectDomain != null)
                {
                    AptIntegralDomain length = objectDomain.arrayLengthDomain(dimension);
                    if (length != null)
                    {
                        long lengthMax = length.getHighValue();
                        // Index [0, 10] against a length high value of 5: 0 < 5, 10 >= 5 and 10 <
                        // 127, so a message is issued.
                        if (((low < lengthMax) && (high >= lengthMax) && (high < 127)))
                            this.message(expr, "AuditMAIOR.1", null);
                    }
                    else
                    {
                        AptType type = objectDomain.getCompileTimeType();
                        if ((type != null) && type.getNumberOfArrayDimensions() > 0)
                        {
                            // Without a length domain, the type's first-dimension bound is the
                            // limit, and the high value must strictly exceed it.
                            long lengthMax = type.getHighArrayBound(0);
                            if ((low < lengthMax) && (high > lengthMax) && (high < 127))
                                this.message(expr, "AuditMAIOR.1", null);
                        }
                    }
                }
            }
        }
    }
}
