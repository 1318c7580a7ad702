/*
 * Handles a document tag under an owner entity, kept both as myRwiElement and as rwiOwner.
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
	public class XMIDocumentHandler : XMIHandler {
		private Entity rwiOwner;
		public XMIDocumentHandler(Entity rwiOwner):base(rwiOwner) {
			this.rwiOwner = rwiOwner;
		}

		#region endElement

		/// <summary>
		/// Empty, so the base reset of the reference role on dotted tag names does not happen here.
		/// </summary>
		public override void endElement(System.String uri,System.String localName,System.String qName) {
		}

		#endregion
	}
}
