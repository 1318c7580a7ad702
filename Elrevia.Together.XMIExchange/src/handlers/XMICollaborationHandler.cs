/*
 * Creates a fresh XMICollaboration on construction in every pass and keeps the parent as
 * myRwiElement; setAttribute is empty, so attribute values are neither stored nor passed to the
 * base handler.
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
	public class XMICollaborationHandler : XMIHandler {
		/// <exception cref="XMIException" / >
		public XMICollaborationHandler(Entity parent):base(parent) {
			myXMIElement = new XMICollaboration();
		}

		#region setAttribute

		public override void setAttribute(System.String url,System.String localName,System.String value) {
		}

		#endregion
	}
}
