/*
 * Represents one audit finding: a rule, a source position and a message key with format values,
 * passed to the Message base with 0 as its first argument. The analyzer, severity, suppression fix
 * and explanation text all come from the owning rule, so the rule must be non-null for those
 * calls. Auto-fixes and sub-messages are held in lists created on first add, and readers get
 * shared empty arrays until then. getMessage(bool) renders either a plain "path:line: text" line
 * or an XML testresult element, and appends each sub-message's rendering in turn. Equality uses
 * the key, position and values, so a HashSet keeps one copy of a repeated finding.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.util;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.@internal.core.plugin.audit;
using com.elrevia.velbero.util;
namespace com.elrevia.velbero.audit.impl
{
	
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/core/plugin/audit/IAuditMessage;")]
	public class AuditMessage:Message, IAuditMessage
	{
		/// <summary>
		/// These shared empty arrays are returned when nothing was ever added, so callers never
		/// receive null from the getters.
		/// </summary>
		private static readonly AutoFix[] NO_AUTOFIXES = new AutoFix[0];
		private static readonly IAuditMessage[] NO_SUBMESSAGES = new IAuditMessage[0];
		private AptPosition m_position;
		/// <summary>
		/// Both lists stay null until the first add, so every reader checks for null first.
		/// </summary>
		private SafeArrayList m_subMessages;
		private SafeArrayList m_autoFixes;
		private AuditRule m_rule;
		
		public AuditMessage(AuditRule audit, AptPosition position, String text, System.Object[] values):base(0, text, values)
		{
			m_position = position;
			m_rule = audit;
		}
		public override AptPosition getPosition()
		{
			return m_position;
		}
		public override IAnalyzerDescriptor getAnalyzer()
		{
			return m_rule.getAnalyzer();
		}
		public override int getSeverity()
		{
			return m_rule.getSeverity();
		}
		public override AutoFix[] getAutoFixes()
		{
			int size = 0;
			if (m_autoFixes != null)
				size = m_autoFixes.size();
			if (size == 0)
				return NO_AUTOFIXES;
			// A new array is built on each call, so changing the returned array doesn't change the
			// stored list.
			AutoFix[] fixes = new AutoFix[size];
			for (int i = 0, n = m_autoFixes.size(); i < n; i++)
				fixes[i] = (AutoFix) m_autoFixes.get(i);
			return fixes;
		}
		public override AutoFix getSuppressionFix()
		{
			return m_rule.getSuppressionFix(this);
		}
		public override void  addAutoFix(AutoFix fix)
		{
			// A fix that isn't an ESAutoFix is dropped without notice, so getAutoFixes only ever
			// returns that kind.
			if (!(fix is ESAutoFix))
				return ;
			if (m_autoFixes == null)
				m_autoFixes = new SafeArrayList();
			m_autoFixes.add(fix);
		}
		public override bool addSubMessage(IAuditMessage msg)
		{
			if (m_subMessages == null)
				m_subMessages = new SafeArrayList();
			return m_subMessages.add(msg);
		}
		public override IAuditMessage[] getSubMessages()
		{
			if (m_subMessages != null)
				return (IAuditMessage[]) m_subMessages.toArray(new IAuditMessage[m_subMessages.size()]);
			return NO_SUBMESSAGES;
		}
		public override String getMessage()
		{
			// The stored text is a key: it is looked up in the plugin's message bundle, and the
			// result is formatted with the values through the shared template manager.
			return TemplateManager.getTemplateManager().format(Messages.getString(message), values);
		}
		public override String getMessage(bool isXML)
		{
			String msg = getMessage();
			java.lang.StringBuffer result = new java.lang.StringBuffer();
			if (isXML)
			{
				// These defaults stay in place when there is no position: an empty path, line and
				// offsets of zero, and a null package.
				String packageName = null;
				String filePath = "";
				int line = 0, startOffset = 0, endOffset = 0;
				if (m_position != null)
				{
					filePath = m_position.getFilePath();
					startOffset = m_position.getStartOffset();
					endOffset = m_position.getEndOffset();
					line = m_position.getStartLine();
					
					AptDeclaration declaration = m_position.getScope();
					// Walks up from the scope to the enclosing package declaration; its name
					// becomes the package attribute, or null if none
					// remains.
					while (declaration != null && !(declaration is AptPackage))
						declaration = (AptDeclaration) declaration.getParent();
					if (declaration != null)
						packageName = declaration.getName();
				}
				
				// escape < and >
				java.lang.StringBuffer buf = new java.lang.StringBuffer();
				// Angle brackets, ampersands and double quotes in the message are escaped.
				for (int i = 0, len = msg.Length; i < len; i++)
				{
					char a = msg[i];
					switch (a)
					{
						
						case '<': 
							buf.append("&lt;");
							break;
						
						case '>': 
							buf.append("&gt;");
							break;
						
						case '&': 
							buf.append("&amp;");
							break;
						
						case '"': 
							buf.append("&quot;");
							break;
						
						default: 
							buf.append(a);
							break;
						
					}
				}
				
				// Writes the opening element with its id, message, package and url properties; the
				// closing tag is added only after the sub-messages, so their XML nests inside this
				// element.
				result.append("<testresult>\n" + "\t<property name=\"id\" value=\"").append(getAnalyzer().getId()).append("\" />\n" + "\t<property name=\"message\" value=\"").append((System.Object) buf).append("\" />\n" + "\t<property name=\"package\" value=\"").append(packageName).append("\" />\n" + "\t<property name=\"url\" file=\"").append(System.Security.SecurityElement.Escape(filePath)).append("\" line=\"").append(line).append("\" />\n");
			}
			else
			{
				String str = (m_position != null) ? (m_position.getFilePath() + ":" + m_position.getStartLine()) : ("");
				result.append(str + ": " + msg);
			}

			// Each sub-message is rendered with the same isXML flag on a new line, and its own
			// sub-messages are appended inside its rendering.
			IAuditMessage [] subViols = getSubMessages();
			for (int i = 0; i < subViols.Length; i++)
			{
				result.append("\n" + subViols[i].getMessage(isXML));
			}

			if (isXML)
				result.append("</testresult>\n");
			
			return result.ToString();
		}
		public override String getExplainMessage()
		{
			return m_rule.getExplainMessage(message, values);
		}
		public override int GetHashCode()
		{
			// Values are left out of the hash, so messages that differ only in their values share
			// a hash but still compare unequal in Equals.
			int code = m_position != null ? m_position.GetHashCode():0;
			code ^= StringImpl.hashCode(message);
			return code;
		}
		public  override bool Equals(System.Object obj)
		{
			if (!(obj is AuditMessage))
				return false;
			AuditMessage other = (AuditMessage) obj;
			if (!message.Equals(other.message))
				// the message string
				return false;
            if (m_position == null)
            {
                if (other.m_position != null)
                    return false;
            }
            else if (!m_position.Equals(other.m_position))
                // the position
                return false;
            // Values are compared element by element; null elements match only null elements.
            if (values != null)
            {
                if (other.values == null)
                    return false;
                if (values.Length != other.values.Length)
                    return false;
                for (int i = 0; i < values.Length; i++)
                {
                    if (values[i] == null ? other.values[i] != null : !values[i].Equals(other.values[i]))
                        return false;
                }
            }
            else
            {
                // When this side has no values, the result depends only on whether the other side
                // also has none.
                return other.values == null;
            }
            return true;
		}
		[JavaFlags(0x408004)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public override System.Object MemberwiseClone()
		{
			ObjectImpl.clone((System.Object) this);
			return base.MemberwiseClone();
		}
	}
}
