/*
 * Handles an interaction inside a collaboration; setAttribute is empty, so its attributes are
 * ignored. Only the third constructor sets myXMIElement, and it reuses the given collaboration, so
 * text passed through the base setValue lands on that shared object.
 */
using System;
using System.Windows.Forms;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.XMIExchange.handlers{	
	public class XMICollaborationInteractionHandler : XMIHandler {
		/// <exception cref="XMIException" / >
		public XMICollaborationInteractionHandler():base() {
		}

		/// <exception cref="XMIException" / >
		public XMICollaborationInteractionHandler(Entity parent):base(parent) {
		}

		/// <exception cref="XMIException" / >
		public XMICollaborationInteractionHandler(XMICollaboration xmiCollaboration):base() {
			this.myXMIElement = xmiCollaboration;
		}

		#region setAttribute

		public override void setAttribute(System.String url,System.String localName,System.String value) {
		}

		#endregion
	}
}
