using System;
using System.Windows.Forms;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Utility;
using Elrevia.Together.OpenAPI3.PI;
using Elrevia.Together.OpenAPI3.PI.Utility;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Model.Metrics;
using Elrevia.Together.OpenAPI3.Model.Diagrams;
using Elrevia.Together.InternalAPI.Core;
using Elrevia.Together.InternalAPI.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Search;

namespace Elrevia.Together.XMIExchange.handlers{	
	/// <summary>
	/// Mode 1 treats a name attribute as an event argument. Mode 0 passes attributes to the base
	/// and takes xmi.idref as the event's reference.
	/// </summary>
	public class XMIEventHandler : XMIHandler {
		private int m_xmiMode;
		private XMIParameter currentParameter;

		/// <exception cref="XMIException" />
		public XMIEventHandler(System.String name):base() {
			myXMIElement = new XMIEvent(name);
			m_xmiMode = 0;
		}

		/// <exception cref="XMIException" />
		public XMIEventHandler(Entity parent,System.String name):base(parent) {
			myXMIElement = new XMIEvent(name);
			m_xmiMode = 0;
		}

		#region setAttribute

		public override void setAttribute(System.String url,System.String localName,System.String value) {
			try {
				// m_xmiMode and currentParameter are never changed in this class, so the argument
				// branch only runs if a subclass sets them.
				if (m_xmiMode == 1) {
					if ("name".Equals(localName) && currentParameter != null) {
						((XMIEvent) myXMIElement).setArgument(value);
					}
				} else {
					base.setAttribute(url,localName,value);
					// The reference is set after the base has stored the attribute.
					if ("xmi.idref".Equals(localName)) {
						((XMIEvent) myXMIElement).setReference(value);
					}
				}
			}
			catch (XMIException ex) {
				Diagnostic.printError(ex);
				error(ex);
			}
		}

		#endregion
	}
}
