/*
 * Collects audit messages from rules, drops duplicates and writes them to a log in sorted order.
 * message() builds an AuditMessage and attaches it to its parent if it is a sub-message, or adds
 * it to a set of top-level messages otherwise. It also marks the message suppressed when the
 * comment at its position contains the rule's suppression token. printMessages() sorts the set by
 * position and then by text, wraps the output in an audit element in XML mode, logs each message
 * and clears the set, so messages added afterwards go into the next report.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.util;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.util;
namespace com.elrevia.velbero.audit.impl
{
	
	public class ReportManager
	{
		private ILog m_log;
		private bool mbln_IsXML;
		/// <summary>
		/// Holds top-level messages only; because of AuditMessage equality, a repeated key,
		/// position and values pair is stored once.
		/// </summary>
		private java.util.HashSet msh_Messages;
		/// <summary>
		/// Caches one suppression token per analyzer id, so each token is built only once.
		/// </summary>
		private java.util.HashMap msh_Tokens;
		
		public ReportManager(ILog log)
		{
			msh_Messages = new java.util.HashSet();
			msh_Tokens = new java.util.HashMap();
			m_log = log;
			mbln_IsXML = log.isXML();
		}
		
		public virtual IAuditMessage message(AuditRule audit, IAuditMessage parentMsg, AptPosition pos, String msg, System.Object[] values, bool isSubMessage)
		{
			IAuditMessage newMsg = null;
			// A sub-message with no parent is refused with null before anything is built.
			if (isSubMessage && parentMsg == null)
				return null;
			// In XML mode, a missing position or scope logs a Message and returns null, so that
			// finding is never reported.
			if (mbln_IsXML)
				if (pos == null || pos.getScope() == null)
				{
					m_log.log(new Message(2, Messages.getString("ReportManager.2")));
					return null;
				}
			newMsg = new AuditMessage(audit, pos, msg, values);
			// Sub-messages skip the duplicate check and go straight to their parent; a top-level
			// duplicate returns null, so callers must handle null.
			if (isSubMessage)
				parentMsg.addSubMessage(newMsg);
			else
			{
				if (msh_Messages.contains(newMsg))
					return null;
				msh_Messages.add(newMsg);
			}
			if (pos != null)
			{
				String comment = pos.getComment();
				if (comment != null)
				{
					String id = audit.getAnalyzer().getId();
					String token = (String) msh_Tokens.get(id);
					if (token == null)
					{
						// An id of abc gives the token "$SUP-abc$"; any comment at the position
						// that contains it sets the SUPPRESSED property.
						token = "$SUP-" + id + '$';
						msh_Tokens.put(id, token);
					}
					if (StringImpl.indexOf(comment, token) >= 0)
						newMsg.setProperty("SUPPRESSED", "");
				}
			}
			return newMsg;
		}
		
		public virtual void  printMessages(IProject project)
		{
			// The set is copied into an array because a HashSet keeps no order that could be
			// sorted.
			IAuditMessage[] messages = new IAuditMessage[msh_Messages.size()];
			msh_Messages.toArray(messages);
			ArraySorter.sort(messages, new WComparator(this));
			if (mbln_IsXML)
			{
				String date = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT).format(new java.util.Date());
				m_log.log("<audit date=\"" + date + "\" " + "projectname=\"" + project.getProjectName() + "\">\n");
			}
			for (int i = 0; i < messages.Length; i++)
			{
				if (m_log == null)
					System.Console.Out.WriteLine(messages[i].getMessage());
				else
					m_log.log(messages[i]);
			}
			if (mbln_IsXML)
				m_log.log("</audit>");
			// Clearing lets the same manager collect a fresh batch for the next report.
			msh_Messages.clear();
		}
		[JavaFlags(0x408004)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			ObjectImpl.clone((System.Object) this);
			return base.MemberwiseClone();
		}
		[JavaFlags(0x408001)]
		public override System.String ToString()
		{
			return ObjectImpl.jloToString((System.Object) this);
		}
		[JavaInterfaces("1;java/util/Comparator;")]
		[JavaFlags(0x20)]
		[com.ms.vjsharp.cor.InnerAttribute()]
		public class WComparator:java.util.Comparator
		{
			private ReportManager m_manager;
			/// <summary>
			/// Sorts by position first, with a missing position placed before any present one; when
			/// positions tie, it falls back to the rendered message text.
			/// </summary>
			public virtual int compare(System.Object o1, System.Object o2)
			{
				AptPosition p1 = ((IAuditMessage) o1).getPosition();
				AptPosition p2 = ((IAuditMessage) o2).getPosition();
				int x = 0;
				if (p1 != null)
					x = p2 == null?1:p1.compareTo(p2);
				else if (p2 != null)
					x = - 1;
                if (x == 0)
                    x = StringImpl.compareTo(((IAuditMessage)o1).getMessage(), ((IAuditMessage)o2).getMessage());
				return x;
			}
			public WComparator(ReportManager manager)
			{
				m_manager = manager;
				ObjectImpl.getClass((System.Object) manager);
			}
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			[JavaFlags(0x408004)]
			public virtual System.Object MemberwiseClone()
			{
				ObjectImpl.clone((System.Object) this);
				return base.MemberwiseClone();
			}
			[JavaFlags(0x408001)]
			public override System.String ToString()
			{
				return ObjectImpl.jloToString((System.Object) this);
			}
		}
	}
}
