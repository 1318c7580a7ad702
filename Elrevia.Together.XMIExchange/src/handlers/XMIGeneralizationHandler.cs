/*
 * Creates a fresh XMIGeneralization on construction in every pass, without queueing it; the
 * parent-taking constructor also keeps that parent as myRwiElement, while the other leaves it
 * null.
 */
using System.Windows.Forms;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.XMIExchange.handlers{	
	public class XMIGeneralizationHandler : XMIHandler {
		/// <exception cref="XMIException" / >
		public XMIGeneralizationHandler():base() {
			myXMIElement = new XMIGeneralization();
		}

		/// <exception cref="XMIException" / >
		public XMIGeneralizationHandler(Entity parent):base(parent) {
			myXMIElement = new XMIGeneralization();
		}
	}
}
