/*
 * Handles the subvertex container of a composite state without keeping any data: myXMIElement
 * stays null, so the base setValue ignores text, and setAttribute drops every attribute.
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
	public class XMICompositeStateSubvertexHandler : XMIHandler {
		/// <exception cref="XMIException" / >
		public XMICompositeStateSubvertexHandler(Entity parent):base(parent) {
			myXMIElement = null;
		}

		#region setAttribute

		public override void setAttribute(System.String url,System.String localName,System.String value) {
		}

		#endregion
	}
}
