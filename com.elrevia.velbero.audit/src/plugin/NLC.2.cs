/*
 * Reports numeric literals other than 0, 1 and -1 unless their parent is a variable or an array
 * initializer. visitLiteralExpression tests the parent first, then isMagicNumber judges the value.
 * A literal of any other kind, such as a string, is never reported.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.fsa;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin
{
	public class NLC : AuditRule
	{
		public NLC() : base(2)
		{
		}

		public override void visitLiteralExpression(AptLiteralExpression s)
		{
			AptObject parent = s.getParent();
			// The parent test comes first, so a literal directly under a variable or array
			// initializer is exempt whatever its value.
			if (!(parent is AptVariable) && !(parent is AptArrayInitializerExpression) && this.isMagicNumber(s
				))
				this.message(s, "AuditNLC.1", null);
		}

        private bool isMagicNumber(AptLiteralExpression literalExpression)
        {
			
            switch (literalExpression.getKind())
            {
                case AptObject.INT_VAL:
                case AptObject.LONG_VAL:
                    long lValue = literalExpression.getLongValue();
                    return (lValue != 0L && lValue != 1L && lValue != -1L);

                case AptObject.FLOAT_VAL:
                case AptObject.DOUBLE_VAL:
                    double value = literalExpression.getDoubleValue();
                    // Values compare exactly: 1.0 and -1.0 pass, while 0.5 or 2.0 is reported.
                    return value != 0.0
                            && value != 1.0
                            && value != -1.0;
            }
            return false;
        }
    }
}
