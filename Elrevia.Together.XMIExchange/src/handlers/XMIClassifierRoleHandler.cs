/*
 * Handles a classifier role in two passes, creating and queueing an XMIClassifierRole in pass 1
 * and building its entity in pass 2. It registers the role's id against that entity and collects
 * the message references read inside nested Message tags.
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
	public class XMIClassifierRoleHandler : XMIHandler {
		/// <exception cref="XMIException" / >
		public XMIClassifierRoleHandler(Entity parent):base() {
			if (XMI11Import.getPass() == 1) {
				myXMIElement = new XMIClassifierRole();
				XMI11Import.addXMIElementInOrder(myXMIElement);
			}
			else {
				myXMIElement = (XMIElement) (XMI11Import.getXMIElementInOrder());
				myRwiElement = myXMIElement.createRwiElement(findParent(parent));
			}
			// The xmi.id test in setAttribute needs this value, and base startElement overwrites
			// it with each child tag name.
			myCurrentElement = "ClassifierRole";
		}

		public override void setAttribute(System.String url,System.String localName,System.String value) {
			base.setAttribute(url,localName,value);
			try {
				// Registration is skipped when no entity was created or the id is empty.
				if ("xmi.id".Equals(localName) && "ClassifierRole".Equals(myCurrentElement) && myRwiElement != null && value != null && value.Length != 0)
					XMI11Import.addElement(value,myRwiElement);
				if ("xmi.idref".Equals(localName) && "Behavioral_Elements.Collaborations.Message".Equals(myCurrentElement) && myXMIElement != null) {
					((XMIClassifierRole) myXMIElement).addMessage(value);
				}
			}
			catch (XMIException ex) {
				Diagnostic.printError(ex);
				error(ex);
			}
		}
	}
}
