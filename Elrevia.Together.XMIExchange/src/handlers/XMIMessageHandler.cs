/*
 * Creates a fresh XMIMessage on construction in every pass and keeps the parent entity as
 * myRwiElement when one is given; the mode field starts at 0, and parsing is inherited from
 * XMIHandler.
 */
using System.Windows.Forms;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.XMIExchange.handlers{	
	public class XMIMessageHandler : XMIHandler {
		private int m_xmiMode;

		/// <exception cref="XMIException" / >
		public XMIMessageHandler():base() {
			myXMIElement = new XMIMessage();
			m_xmiMode = 0;	
		}
		
		/// <exception cref="XMIException" / >
		public XMIMessageHandler(Entity parent):base(parent) {
			myXMIElement = new XMIMessage();
			m_xmiMode = 0;
		}
	}
}
