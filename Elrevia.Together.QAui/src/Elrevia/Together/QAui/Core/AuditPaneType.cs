/*
 * Identifies the audit results message pane by a name set at construction and a fixed Guid.
 */
using System;
using Elrevia.Together.OpenAPI3.IDECore.MessagePane;
using Elrevia.Together.OpenAPI3.InternalAPI;

namespace Elrevia.Together.QAui.Core
{
	/// <summary>
	/// Message pane type for the audit results.
	/// </summary>
	internal class AuditPaneType :IMessagePaneType
	{
		private string m_sName;

		internal AuditPaneType(string name) {
			m_sName = name;
		}

		public string Name {
			get { return m_sName; }
		}

		public Guid Guid {
			// Builds a new Guid on each call from the same constant parts, so every instance
			// reports the same identifier.
			get { return new Guid(0x0f59a805u, (ushort)0x9bfe, (ushort)0x4875, 0x9e, 0x95, 0x94, 0xb4, 0xb5, 0x88, 0xb4, 0x27); }
		}
	}
}
