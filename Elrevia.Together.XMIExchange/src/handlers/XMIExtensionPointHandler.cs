/*
 * Handles an extension point in two passes: pass 1 creates an XMIExtensionPoint and queues it with
 * addXMIElementInOrder, and pass 2 takes that element back and creates its entity under the parent
 * that findParent picks.
 */
using System.Windows.Forms;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.XMIExchange.handlers{	
	public class XMIExtensionPointHandler : XMIHandler {
		/// <exception cref="XMIException" / >
		public XMIExtensionPointHandler(Entity parent):base() {
			if (XMI11Import.getPass() == 1) {
				myXMIElement = new XMIExtensionPoint();
				XMI11Import.addXMIElementInOrder(myXMIElement);
			}
			else {
				myXMIElement = (XMIElement) (XMI11Import.getXMIElementInOrder());
				myRwiElement = myXMIElement.createRwiElement(findParent(parent));
			}
		}
	}
}
