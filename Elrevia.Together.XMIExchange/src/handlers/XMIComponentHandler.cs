using System;
using System.Windows.Forms;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.XMIExchange.handlers{	
	/// <summary>
	/// Handles components. The two-argument form can also mark the created element with the
	/// interface stereotype.
	/// </summary>
	public class XMIComponentHandler : XMIHandler 
	{
		/// <exception cref="XMIException" / >
		public XMIComponentHandler(Entity parent,bool isInterface):this(parent) 
		{
			// interface
			if (isInterface && XMI11Import.getPass() != 1 && myRwiElement.canSetPropertyValue("@stereotype","interface"))
			{
				// Runs only when the property may be set. In pass 1 nothing has been created yet,
				// so myRwiElement is still the parent there and is left untouched.
				myRwiElement.setPropertyValue("@stereotype","interface");
			}
		}

		/// <exception cref="XMIException" / >
		public XMIComponentHandler(Entity parent):base(parent) 
		{
			// The base constructor has already set myRwiElement to the parent. In pass 1 it keeps
			// that value, and pass 2 replaces it with the created element.
			if (XMI11Import.getPass() == 1) 
			{
				myXMIElement = new XMIComponent();
				XMI11Import.addXMIElementInOrder(myXMIElement);
			} 
			else 
			{
				myXMIElement = (XMIElement) (XMI11Import.getXMIElementInOrder());
				myRwiElement = myXMIElement.createRwiElement(findParent(parent));
			}
		}

		/// <exception cref="XMIException" / >
		public /* protected internal */ override bool storeElement(System.String localName,System.String value) 
		{
			// Always false, so no attribute is stored or skipped at this point, in either pass.
			bool storedSuccessfully = false;
			return storedSuccessfully;
		}

	}
}
