/*
 * Adds nothing to XMIHandler: the constructor keeps the parent entity as myRwiElement and leaves
 * myXMIElement unset, so tag text is ignored.
 */
using System.Windows.Forms;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.XMIExchange.handlers{	
	public class XMIClassifierFeatureHandler : XMIHandler {
		/// <exception cref="XMIException" / >
		public XMIClassifierFeatureHandler(Entity parent):base(parent) {
		}
	}
}
