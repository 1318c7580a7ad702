/*
 * Creates a fresh XMIFlow on construction in every pass and keeps the parent entity as
 * myRwiElement; the mode starts at 0, and parsing is left to XMIHandler.
 */
using System.Windows.Forms;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.XMIExchange.handlers{	
	public class XMIFlowHandler : XMIHandler {
		private int m_xmiMode;

		/// <exception cref="XMIException" / >
		public XMIFlowHandler(Entity parent):base(parent) {
			m_xmiMode = 0;
			myXMIElement = new XMIFlow();
			m_xmiMode = 0;
		}
	}
}
