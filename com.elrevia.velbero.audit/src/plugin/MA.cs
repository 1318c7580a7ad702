/*
 * Flags calls whose resolved callee is named exactly calloc, free, realloc or malloc, compared
 * case-sensitively.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.ms.vjsharp.lang;


namespace com.elrevia.velbero.audit.plugin
{
    public class MA : AuditRuleImpl
    {
        private string[] oldStyle;
        
        public MA()
            : base(2)
        {
            MA parent = this;
            {
                int size = 4;
                string[] t = new string [size];
                t[0] = "calloc";
                t[1] = "free";
                t[2] = "realloc";
                t[3] = "malloc";
                parent.oldStyle = t;
            }
        }
        
        public override void visitMethodCallExpression(AptMethodCallExpression expr)
        {
            AptMethod callee = expr.getMethod();
            // Unresolved calls have no callee and are skipped.
            if (callee != null)
            {
                string name = ((AptDeclaration)callee).getName();
                int i = 0;
                while (i < this.oldStyle.Length)
                {
                    if (StringImpl.equals(this.oldStyle[i], name))
                    {
                        this.message(expr, "AuditMA.1", null);
                        // Ends the scan at the first match, so each call yields at most one
                        // message.
                        break;
                    }
                    else
                        i++;
                }
            }
        }
    }
}
