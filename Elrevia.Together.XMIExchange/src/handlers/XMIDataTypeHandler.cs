using System.Windows.Forms;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.XMIExchange.handlers{	
	/// <summary>
	/// A fresh XMIDataType is made in every pass and is not added to the ordered list; its name is
	/// read in pass 1 too, so a parameter read in pass 2 finds a type declared after it.
	/// </summary>
	public class XMIDataTypeHandler : XMIHandler {
		/// <exception cref="XMIException" / >
		public XMIDataTypeHandler():base() {
			myXMIElement = new XMIDataType();
		}

		/// <exception cref="XMIException" / >
		public XMIDataTypeHandler(Entity parent):base(parent) {
			myXMIElement = new XMIDataType();
		}

		public override bool storeElement(System.String localName, System.String value) {
			return !"name".Equals(localName) && base.storeElement(localName, value);
		}
	}
}
