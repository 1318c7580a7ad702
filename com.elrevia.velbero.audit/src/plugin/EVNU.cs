/*
 * Reports reachable expressions whose value is never used and that have no side effect, skipping
 * any whose type has kind 400 or 401.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.util;
using com.ms.vjsharp.cor;
using java.lang;

namespace com.elrevia.velbero.audit.plugin
{
    using IParameterRegistry = com.elrevia.velbero.core.IParameterRegistry;
    using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;

    [JavaFlags(32)]
    public class EVNU : AuditRuleImpl
    {
        /// <summary>
        /// Set by setParameters from the ignoreNull parameter, which defaults to true when absent;
        /// until that call the field is false.
        /// </summary>
        private bool ignoreNull;

        public EVNU() : base(4098)
        {
        }
        public override void setParameters(IParameterRegistry registry)
        {
            ignoreNull = registry.getBooleanValue("ignoreNull", true);
        }

        public override void visitExpression(AptExpression expr)
        {
            int kind = expr.getType().getKind();

            if (expr.isReachable() && !expr.isUsed() && !expr.hasSideEffect() && kind != AptObject.VOID_TYPE && kind != AptObject.BAD_TYPE)
            {
                AptValueDomain domain = expr.getDomain();
                // With the checks above passed, a value that is neither null nor zero is always
                // reported. A null or zero value is reported only when ignoreNull is false and the
                // expression isn't the direct child of a variable. Example: with the default
                // setting, an unused expression whose domain is zero gives no message.
                if (!Util.isNull(domain) && !Util.isZero(domain) || !ignoreNull && !(expr.getParent() is AptVariable) 
                        && (Util.isNull(domain) || Util.isZero(domain)))
                    message(expr, "AuditEVNU.1", null);
            }
        }
    }
}
