/*
 * Reports AuditIL.1 on each loop statement whose isForeverLoop check returns true, and stays
 * silent for every other loop.
 */
namespace com.elrevia.velbero.audit.plugin
{
    using AptLoopStatement = com.elrevia.velbero.apt.AptLoopStatement;
    using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;
    public class IL : AuditRuleImpl
    {
        public IL() : base(4097)
        {
        }
        public override void  visitLoopStatement(AptLoopStatement loop)
        {
            if (loop.isForeverLoop())
                message(loop, "AuditIL.1", null);
        }
    }
}
