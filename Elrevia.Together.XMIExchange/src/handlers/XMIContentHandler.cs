/*
 * Adds nothing to XMIHandler: both constructors pass straight to the base, one with no parent and
 * one keeping the given entity as myRwiElement.
 */
using System.Windows.Forms;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.XMIExchange.handlers{	
	public class XMIContentHandler : XMIHandler {
		/// <exception cref="XMIException" / >
		public XMIContentHandler():base() {
		}

		/// <exception cref="XMIException" / >
		public XMIContentHandler(Entity rwiElement):base(rwiElement) {
		}
	}
}
