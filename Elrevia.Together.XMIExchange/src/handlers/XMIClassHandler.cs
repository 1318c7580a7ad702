/*
 * Builds a class or interface element in two passes: pass 1 creates an XMIClass for the tag name
 * and queues it, and pass 2 takes it back and creates the model entity under a parent. Attributes
 * go to the base handler, and myRwiElement is read back from the element once an id or stereotype
 * has been applied.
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
	public class XMIClassHandler : XMIHandler {
		private bool myIsActive;

		/// <exception cref="XMIException" / >
		public XMIClassHandler(Entity parent,System.String name):base() {
			if (XMI11Import.getPass() == 1) {
				myXMIElement = new XMIClass(name);
				XMI11Import.addXMIElementInOrder(myXMIElement);
			} else {
				// No key is passed, so matching this with pass 1 rests on handlers being built in
				// the same order in both passes.
				myXMIElement = (XMIElement) (XMI11Import.getXMIElementInOrder());
				if ("Class".Equals(name) || "Interface".Equals(name)) {
					myRwiElement = myXMIElement.createRwiElement(parent);
				} else {
					Entity _parent = findParent(parent);

					// Ends on the first successful create or when no parent is left; a failed
					// create is printed and the next candidate is tried.
					while (_parent != null && myRwiElement == null) {
						try {
							myRwiElement = myXMIElement.createRwiElement(_parent);
						}
						catch (XMIException _ex) {
							Diagnostic.print(_ex.getMessage());
						}
						Entity prevparent = _parent;
						_parent = findParent(parent);
						// findParent is given the same original parent each round, so a repeat of
						// the unique name just tried ends the loop instead of retrying one parent
						// forever.
						if (_parent != null && prevparent.getUniqueName().Equals(_parent.getUniqueName())) {
							_parent = null;
						}
					}

				}
				myIsActive = false;
			}
		}

		#region setAttribute

		public override void setAttribute(System.String url,System.String localName,System.String value) {
			try {
				if (storeElement(localName,value))
					return;
				if ("xmi.value".Equals(localName) && myIsActive) {
					myXMIElement.setProperty("isActive",value);
				}
				base.setAttribute(url,localName,value);
				if ("xmi.id".Equals(localName) || "stereotype".Equals(localName)) {
					myRwiElement = ((XMIAbstractElement) ((XMIElementImpl) myXMIElement)).getRwiElement();
				}
			}
			catch (XMIException ex) {
				Diagnostic.printError(ex);
				error(ex);
			}
		}

		#endregion

		/// <exception cref="XMIException" / >
		public /* protected internal */ override bool storeElement(System.String localName,System.String value) {
			// Always false, so unlike the base no attribute is skipped in pass 1.
			bool storedSuccessfully = false;
			return storedSuccessfully;
		}
	}
}
