/*
 * Handles a composite state or, when subMachine is set, a submachine reference. A composite state
 * follows the two-pass pattern with an XMIState tagged "CompositeState"; a submachine gets no
 * element and drops its attributes.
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
	public class XMICompositeStateHandler : XMIHandler {
		/// <summary>
		/// Chosen at construction; decides whether setAttribute forwards anything.
		/// </summary>
		private bool mySubMachine;

		/// <exception cref="XMIException" / >
		public XMICompositeStateHandler(Entity parent,bool subMachine):base(parent) {
			mySubMachine = subMachine;
			if (subMachine) {
				// With no element, the base setValue ignores text for this tag.
				myXMIElement = null;
			} else {
				if (XMI11Import.getPass() == 1) {
					myXMIElement = new XMIState("CompositeState");
					XMI11Import.addXMIElementInOrder(myXMIElement);
				} else {
					myXMIElement = (XMIElement) (XMI11Import.getXMIElementInOrder());
					myRwiElement = myXMIElement.createRwiElement(findParent(parent));
				}
			}
		}

		#region setAttribute

		public override void setAttribute(System.String url,System.String localName,System.String value) {
			if (mySubMachine) {
				return ;
			}
			base.setAttribute(url,localName,value);
		}

		#endregion
	}
}
