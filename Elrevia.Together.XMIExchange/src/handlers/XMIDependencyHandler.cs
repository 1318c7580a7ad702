/*
 * Creates a fresh XMIDependency on construction in every pass, without queueing it, and keeps the
 * parent entity as myRwiElement; all parsing comes from XMIHandler.
 */
using System.Windows.Forms;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.XMIExchange.handlers{	
	public class XMIDependencyHandler : XMIHandler {
		private int mode;

		/// <exception cref="XMIException" / >
		public XMIDependencyHandler(Entity parent):base(parent) {
			myXMIElement = new XMIDependency();
		}
	}
}
