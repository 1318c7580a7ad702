/*
 * Exports an object as a UML ClassifierRole whose base attribute gives the id of its class, and
 * imports one back as an "Object" child. On import, setProperty only records a base idref with
 * XMI11Import. setBase later turns that idref into the element found by XMI11Import.getElement and
 * sets it as the object's type.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
	/// <summary>
	/// UML ClassifierRole: an object of an interaction or activity diagram; its base is the class
	/// it instantiates.
	/// </summary>
	public class XMIClassifierRole : XMIElementImpl
	{
		public const string CLASSIFIERROLE = "ClassifierRole";
		public const string OBJECT = "Object";

		private java.util.Vector myMessages = new java.util.Vector();

		public XMIClassifierRole() : base(CLASSIFIERROLE)
		{
		}

		public XMIClassifierRole(XMLWriter writer, Entity element, XMIDiagram diagram) : base(writer, element, diagram)
		{
			myName = CLASSIFIERROLE;
			myID = XMI11Export.getElementID(myElement);
			writeTaggedValues();
		}

		public override void writeXMI11Element()
		{
			// An object already written, for example one reached from several diagrams, is
			// skipped.
			if (myElement == null || XMI11Export.isExported(myElement))
			{
				return;
			}
			// The element is marked as exported before its tag is written, so any later request
			// for it is skipped.
			XMI11Export.addExportedElement(myElement, myID);
			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);
			myWriter.writeAttribute("name", myElement.getPropertyValue("$name"), true);
			myWriter.writeAttribute("visibility", visibilityValue());
			myWriter.writeAttribute("isSpecification", isSpecificationValue());
			writeStereotype();
			string type = myElement.getPropertyValue("$typeReferencedElement");
			// The base attribute is left out when the object has no type reference. Otherwise the
			// referenced element is looked up in the model and its id written.
			if (type != null && type.Length > 0)
			{
				myWriter.writeAttribute("base", XMI11Export.getElementID(myElement.getModel().findReferencedElement(type)));
			}
			myWriter.writeCloseBrasket(true);
		}

		public override Entity createRwiElement(Entity parent)
		{
			if (parent == null || !((Container)parent).canCreateChildEntity(OBJECT, null))
			{
				throw new XMIException("xmi.import.error.cannot.create", OBJECT);
			}
			myElement = ((Container)parent).createChildEntity(OBJECT, null);
			return myElement;
		}

		public override Entity setProperty(string name, string value)
		{
			base.setProperty(name, value);
			if ("base".Equals(name) && value != null && value.Length > 0)
			{
				// The base is not applied here; it is handed to XMI11Import so that setBase can
				// resolve the idref through getElement.
				XMI11Import.addBase(this, value);
			}
			return myElement;
		}

		public virtual void addMessage(string idref)
		{
			myMessages.addElement(idref);
		}

		/// <summary>
		/// Points the object at the class its base idref names.
		/// </summary>
		public virtual void setBase(string idref)
		{
			Entity classifier = XMI11Import.getElement(idref);
			// Nothing changes when the object was not created or the idref names no imported
			// element.
			if (myElement == null || classifier == null)
			{
				return;
			}
			string uin = classifier.getUniqueName().ToString();
			// The type is only set when the model accepts the class's unique name.
			if (myElement.canSetPropertyValue("$typeReferencedElement", uin))
			{
				myElement.setPropertyValue("$typeReferencedElement", uin);
			}
		}
	}
}
