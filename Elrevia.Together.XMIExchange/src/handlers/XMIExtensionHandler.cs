/*
 * Absorbs an extension tag and everything inside it: startElement hands back this handler for each
 * child, endElement and setAttribute do nothing, and since no element is set the inherited
 * setValue ignores text too.
 */
using System;
using System.Windows.Forms;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.XMIExchange.handlers{	
	public class XMIExtensionHandler : XMIHandler {
		/// <exception cref="XMIException" / >
		public XMIExtensionHandler():base() {
		}

		#region startElement

		public override XMLParserHandler startElement(System.String uri,System.String localName,System.String qName) {
			XMLParserHandler obj = null;
			obj = this;
			return obj;
		}

		#endregion

		#region endElement

		public override void endElement(System.String uri,System.String localName,System.String qName) {
		}

		#endregion

		#region setAttribute

		public override void setAttribute(System.String url,System.String localName,System.String value) {
		}

		#endregion
	}
}
