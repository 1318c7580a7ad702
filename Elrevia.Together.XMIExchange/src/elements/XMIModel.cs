/*
 * Wraps the top-level UML Model for XMI exchange as a specialised package: one constructor serves
 * import with a parent entity and the other serves export with the model element, and setProperty
 * only records and registers the imported xmi.id.
 */
using System;

using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using com.ms.vjsharp;

namespace Elrevia.Together.XMIExchange.elements
{
	public class XMIModel : XMIPackage
	{
		public XMIModel(Entity parent)
		{
			myParent = parent;
		}

		/// <summary>
		/// Export constructor: the element name is "Model" and the id comes from
		/// XMI11Export.getElementID.
		/// </summary>
		public XMIModel(XMLWriter writer, Entity element) : base(writer, element)
		{
			this.myName = "Model";
			this.myID = XMI11Export.getElementID(myElement);
		}

		public override Entity setProperty(System.String name, System.String value)
		{
			// A null or empty property name or a null value throws XMIException, and properties
			// other than xmi.id are ignored.
			if (name == null || name.Length == 0 || value == null)
			{
				throw new XMIException("xmi.import.error.cannot.set.property", name);
			}
			// A non-empty xmi.id is stored and registered with XMI11Import so that references to
			// the model can be resolved.
			if (com.ms.vjsharp.lang.StringImpl.equals("xmi.id", name) && com.ms.vjsharp.lang.StringImpl.length(value) > 0)
			{
				myID = value;
				XMI11Import.addXMIElement(value, this);
			}
			return myElement;
		}
	}
}
