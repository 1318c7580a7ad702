/*
 * Pairs a diagram with its owning package across the two passes: pass 1 creates an XMIDiagram and
 * stores package and diagram as one two-item array, and pass 2 reads that pair back.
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
	public class XMIDiagramHandler : XMIHandler {
		private Entity rwiPackage;

		/// <exception cref="XMIException" / >
		public XMIDiagramHandler(Entity rwiPackage):base() {
			System.Object[] ob;
			if (XMI11Import.getPass() == 1) {
				this.rwiPackage = rwiPackage;
				myXMIElement = new XMIDiagram();
				ob = new System.Object[] {null, null};
				ob[0] = this.rwiPackage;
				ob[1] = myXMIElement;
				XMI11Import.addDiagramInOrder(ob);
			} else {
				ob = (System.Object[]) (XMI11Import.getDiagramInOrder());
				this.rwiPackage = (Entity) (ob[0]);
				myXMIElement = (XMIElement) (ob[1]);
				// Runs once for each diagram handler built in pass 2, after the pair is restored.
				XMI11Import.processPartitions();
			}
		}

		#region storeElement

		/// <exception cref="XMIException" / >
		public /* protected internal */ override bool storeElement(System.String localName,System.String value) {
			// In pass 1 this reports false, so attributes the base would skip in pass 1 are not
			// skipped here; pass 2 returns the base result.
			bool storedSuccessfully = false;
			// store all element in pass 2
			if (XMI11Import.getPass() == 1) {
			} else {
				storedSuccessfully = base.storeElement(localName,value);
			}
			return storedSuccessfully;
		}

		#endregion
	}
}
