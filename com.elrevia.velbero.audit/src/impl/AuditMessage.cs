/*
 * Holds one audit finding: a message key with values, its position, the raising rule, optional
 * autofixes and nested submessages. The key is looked up in the rule's messages bundle and
 * formatted. The result is rendered either as a plain path-and-line line or as an XML testresult
 * element, with submessages appended after it recursively. Severity and analyzer come from the
 * rule.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.core.misc;
using com.elrevia.velbero.core.misc.audit;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.audit.impl
{
	public class AuditMessage:com.elrevia.velbero.core.misc.Message, IAuditMessage
	{
		
		/// <summary>
		/// These shared empty arrays are returned when nothing was added, so getAutoFixes and
		/// getSubMessages never return null.
		/// </summary>
		private static readonly AutoFix[] NO_FIXES = new AutoFix[]{};
		private static readonly IAuditMessage[] NO_MESSAGES = new IAuditMessage[]{};
		//
		private AptPosition position;
		/// <summary>
		/// Both lists are created on their first add.
		/// </summary>
		private SafeArrayList subMessages;
		private SafeArrayList fixes;
		private AuditRule audit;
		private readonly ITemplateFormatter templateFormatter;
		private System.String myMessage;

		public AuditMessage(ITemplateFormatter templateFormatter, AuditRule audit, AptPosition position, 
            System.String text, System.Object[] values)
            : base(IAuditMessage_Fields.SEVERITY_WARNING, text, values)
		{
			this.templateFormatter = templateFormatter;
			this.position = position;
			this.audit = audit;
			int lsl = position == null ? 0 : position.getStartLine();
		}
		
		public virtual AptPosition getPosition()
		{
			return position;
		}
		
		public virtual IAnalyzerDescriptor getAnalyzer()
		{
			return this.audit.getAnalyzer();
		}
		
		public virtual int getSeverity()
		{
			return this.audit.getSeverity();
		}
		
		public virtual AutoFix[] getAutoFixes()
        {
			int size = 0;
			if (fixes != null)
				size = fixes.size();
			if (size == 0)
				return NO_FIXES;
			AutoFix[] toret;
			toret = new AutoFix[size];
			for (int i = 0; i < size; i++)
                toret[i] = (AutoFix)fixes.get(i);
			return toret;
		}
		
		public virtual AutoFix getSuppressionFix()
        {
			AptPosition pos = getPosition();
			// No fix is offered without a position or at start offset 0. For an analyzer with id
			// ABC, the added comment text is $SUP-ABC$.
			if (pos == null || pos.getStartOffset() == 0)
                return null;
			System.String str = "$SUP-" + getAnalyzer().getId() + "$";
            return RefactoringAutofixFactory.createAddCommentAutofix(audit.getMessageString("SuppressionAutofix"), pos, str);
		}
		
		public virtual void  addAutoFix(AutoFix fix)
		{
			if (fixes == null)
				fixes = new SafeArrayList();
			fixes.add(fix);
		}
		
		public virtual bool addSubMessage(IAuditMessage msg)
        {
			if (subMessages == null)
				subMessages = new SafeArrayList();
			return subMessages.add(msg);
		}
		
		public virtual IAuditMessage[] getSubMessages()
        {
			IAuditMessage[] msgs;
			if (subMessages != null)
                msgs = (IAuditMessage[]) (Object[]) subMessages.toArray(new IAuditMessage[subMessages.size()]);
			else
				msgs = NO_MESSAGES;
			return msgs;
		}
		public override System.String getMessage(ITemplateFormatter m)
		{
			// Formatted once with the audit formatter given at construction, which knows the
			// audit keys; the text is cached whatever formatter the caller passes.
			if (this.myMessage == null)
				this.myMessage = templateFormatter.format(audit.getMessagesBundle().getString(this.message), values);
            return myMessage;
		}
		
		public override System.String getMessage(ITemplateFormatter m, bool isXML)
		{
			System.String msg = getMessage(m);
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.String path = position == null ? null : position.getFilePath();
			if (isXML)
			{
				System.String pkg = null;
				System.String fn = "";
				int ln = 0;
				if (position != null)
				{
					fn = path;
					ln = position.getStartLine();
					AptDeclaration dec = position.getScope();
					// Walks up from the scope to the enclosing package. If none is found, pkg
					// stays null and the package value is written empty.
					while (dec != null && dec.getKind() != AptObject.PACKAGE_DECLARATION)
						dec = (AptDeclaration) dec.getParent();
					if (dec != null)
						pkg = dec.getQualifiedName();
				}
				System.Text.StringBuilder nmsg = new System.Text.StringBuilder();
				// Replaces <, >, & and " with entities before the text goes into the message attribute.
				for (int i = 0, len = msg.Length; i < len; i++)
				{
					char c = msg[i];
					switch (c)
					{
						
						case '<': 
							nmsg.Append("&lt;");
							break;
						
						case '>': 
							nmsg.Append("&gt;");
							break;
						
						case '&': 
							nmsg.Append("&amp;");
							break;
						
						case '"': 
							nmsg.Append("&quot;");
							break;
						
						default: 
							nmsg.Append(c);
							break;
						
					}
				}
				sb.Append("<testresult>\n\t<property name=\"id\" value=\"").Append(getAnalyzer().getId()).Append("\" />\n\t<property name=\"message\" value=\"")
                    .Append(nmsg).Append("\" />\n\t<property name=\"package\" value=\"")
					.Append(pkg).Append("\" />\n\t<property name=\"url\" file=\"")
                    .Append(System.Security.SecurityElement.Escape(fn)).Append("\" line=\"").Append(ln).Append("\" />\n");
			}
			else
			{
                // The plain form is path:line: text, e.g. Foo.cs:12: text. Without a file path,
                // the scope's package name or unknown scope is used; without a position, the path
                // is empty.
                if (position != null)
                    if (path == null)
                    {
                        AptDeclaration dec = position.getScope();
                        if (dec is AptPackage)
                        {
                            AptPackage apkg = (AptPackage)dec;
                            path = apkg.getName();
                        }
                        else
                            path = "unknown scope";
                    }
                    else
                        path = path + ":" + position.getStartLine();
                else
                    path = "";
				sb.Append(path).Append(": ").Append(msg);
			}
			IAuditMessage[] submsgs = getSubMessages();
			// Each submessage is rendered in the same mode on its own line. In XML its testresult
			// element lands inside this one, before the closing tag.
			for (int i = 0; i < submsgs.Length; i++)
				sb.Append('\n').Append(((IMessage) submsgs[i]).getMessage(m, isXML));
			if (isXML)
				sb.Append("</testresult>\n");
			return sb.ToString();
		}
		
		//-------------------------------------
		public override int GetHashCode()
		{
			// Combines the position's hash with the message key's hash; Equals also compares key
			// and position.
			int pos = (position == null)?0:((Object) position) is String?((String)(Object) position).GetHashCode():position.GetHashCode();
			return pos ^ message.GetHashCode();
		}
		public override bool Equals(System.Object obj)
		{
			if (!(obj is AuditMessage))
				return false;
			AuditMessage other = (AuditMessage) obj;
			if (!System.String.Equals(message, other.message))
				return false;
			if (position == null)
			{
				if (other.position != null)
					return false;
			}
			else if (!position.Equals(other.position))
				return false;
			// Values are compared element by element, and a null element matches only a null.
			if (values != null)
			{
				if (other.values == null)
					return false;
				if (values.Length != other.values.Length)
					return false;
				for (int i = 0; i < values.Length; i++)
					if (values[i] != null)
					{
						if (!values[i].Equals(other.values[i]))
							return false;
					}
					else if (other.values[i] != null)
						return false;
			}
			else if (other.values != null)
                return false;
			return true;
		}

		/// <summary>
		/// Overloads without a formatter use the one given at construction.
		/// </summary>
		public virtual String getMessage()
		{
			return getMessage(this.templateFormatter);
		}

		public virtual String getMessage(bool isXml)
		{
			return getMessage(this.templateFormatter, isXml);
		}
	}
}
