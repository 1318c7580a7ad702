/*
 * Base for audit rules that takes message texts from the shared Messages bundle and carries a
 * LockAnalyzer set from outside. RESOURCE_LOCK_REQ is one group bit.
 */
using com.elrevia.velbero.audit.sync;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;

namespace com.elrevia.velbero.audit.impl
{
	public class AuditRuleImpl:AuditRule
	{
		
		/// <summary># means that the analyzer needs 
        /// to check for resource lock requirements
		/// </summary>
		public const int RESOURCE_LOCK_REQ = 0x00002000;
		/// <summary>
		/// This is null until setLockAnalyzer is called.
		/// </summary>
		private LockAnalyzer lockAnalyzer;
		
		public AuditRuleImpl(int group):base(group)
		{
		}
		
		public override IMessagesBundle getMessagesBundle()
		{
			return Messages.getMessages();
		}
		
		public virtual LockAnalyzer getLockAnalyzer()
		{
			return lockAnalyzer;
		}
		public virtual void  setLockAnalyzer(LockAnalyzer lockAnalyzer)
		{
			this.lockAnalyzer = lockAnalyzer;
		}
	}
}
