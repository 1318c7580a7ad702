using System.Windows.Forms;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.XMIExchange.handlers{	
	/// <summary>
	/// A fresh XMIDataType is made in every pass and is not added to the ordered list, so nothing
	/// carries over from pass 1 to pass 2.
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
	}
}
