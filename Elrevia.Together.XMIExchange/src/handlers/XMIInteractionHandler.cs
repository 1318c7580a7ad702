/*
 * Creates a fresh XMIInteraction from the parent entity on construction and also keeps that parent
 * as myRwiElement; all parsing is inherited from XMIHandler.
 */
using System.Windows.Forms;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.XMIExchange.handlers{	
	public class XMIInteractionHandler : XMIHandler {
		/// <exception cref="XMIException" / >
		public XMIInteractionHandler(Entity parent):base(parent) {
			myXMIElement = new XMIInteraction(parent);
		}
	}
}
