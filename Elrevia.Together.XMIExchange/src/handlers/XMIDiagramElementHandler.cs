/*
 * Pairs a diagram element with its diagram across the two passes. Pass 1 creates an
 * XMIDiagramElement and stores the diagram and element together as one two-item array; pass 2
 * reads that pair back and restores both fields.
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
	public class XMIDiagramElementHandler : XMIHandler {
		private Entity rwiDiagram;

		/// <exception cref="XMIException" / >
		public XMIDiagramElementHandler(Entity rwiDiagram):base(null) {
			if (XMI11Import.getPass() == 1) {
				System.Object[] ob;
				this.rwiDiagram = rwiDiagram;
				myXMIElement = new XMIDiagramElement(rwiDiagram);
				ob = new System.Object[] {null, null};
				ob[0] = this.rwiDiagram;
				ob[1] = myXMIElement;
				XMI11Import.addDiagramElementInOrder(ob);
			} else {
				System.Object[] ob = (System.Object[]) (XMI11Import.getDiagramElementInOrder());
				this.rwiDiagram = (Entity) (ob[0]);
				// Slot 0 holds the diagram entity and slot 1 the element, matching the order
				// written in pass 1.
				myXMIElement = (XMIElement) (ob[1]);
			}
		}
	}
}
