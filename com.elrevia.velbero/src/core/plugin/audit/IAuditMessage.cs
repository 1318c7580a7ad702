using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.core.plugin.audit
{
	using AptPosition = com.elrevia.velbero.apt.AptPosition;
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	/**
	* An audit message is used to report audit violations to clients
	*
	* @see com.elrevia.velbero.core.IMessage
	*/
	[JavaInterfaces("1;com/elrevia/velbero/core/IMessage;")]
	public interface IAuditMessage:IMessage
	{
		/// <summary>
		/// Severity codes 0 to 2 differ from the IMessage status codes, where INFO is 1, so keep
		/// getSeverity and getStatus apart.
		/// </summary>
		public const int SEVERITY_INFO = 0;
	
		public const int SEVERITY_WARNING = 1;
	
		public const int SEVERITY_ERROR = 2;
	
		/// Property name to set if audit violation is suppressed.
		public const System.String PROP_SUPPRESSED = "SUPPRESSED";
	
		IAnalyzerDescriptor getAnalyzer();
		AptPosition getPosition();
		System.String getExplainMessage();
		int getSeverity();
		void  addAutoFix(AutoFix fix);
		AutoFix[] getAutoFixes();
		/// <summary>
		/// The suppression fix is returned on its own, apart from the array from getAutoFixes.
		/// </summary>
		AutoFix getSuppressionFix();
	
		/// Add a secondary message. For example, when the type name is a part
		/// of the message that was reported to the log, this type name message
		/// might be added as a sub message.
		bool addSubMessage(IAuditMessage msg);
		// Return a copy of the sub-messages of this object.
		IAuditMessage[] getSubMessages();
	}

}
