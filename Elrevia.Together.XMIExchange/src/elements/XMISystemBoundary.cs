/*
 * Converts a system boundary entity to and from an XMI 1.1 UML Boundary element. On export, the
 * constructor sets the active flag only for TCC-specific exports that are not Rose-specific. Any
 * other export format reports the element as incompatible, and writeXMI11Element then writes only
 * the boundary's child entities, with no wrapper element around them. On import, createRwiElement
 * creates the entity under its parent first, and setProperty then registers its xmi.id and applies
 * its name to that entity.
 */
using System;
using java.io;
using java.util;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
namespace Elrevia.Together.XMIExchange.elements
{
	public class XMISystemBoundary : XMIElementImpl
	{

		public const string BOUNDARY = "Boundary";

		/// <summary>
		/// Guards every boundary-specific tag in writeXMI11Element, so a format that cannot hold
		/// boundaries still gets the children in the enclosing output.
		/// </summary>
		private bool active;

		public XMISystemBoundary() : base()
		{

		}

		public XMISystemBoundary(XMLWriter writer, Entity element, XMIDiagram diagram) : base(writer, element, diagram)
		{
			myName = BOUNDARY;
			active = false;

			// Non-TCC exports and Rose-flavoured TCC exports both report the element as
			// incompatible; only the remaining case enables output.
			if (!XMI11Export.isTCCSpecificExport()) {
				XMI11Export.addIncompatibleElement(element, null);
			} else {
				if (XMI11Export.isRoseSpecificExport()) {
					XMI11Export.addIncompatibleElement(element, null);
				} else {
					active = true;
				}
			}

			if (active) {
				// The ID and tagged values are set up only for a boundary that will actually be
				// written.
				myID = XMI11Export.getElementID(myElement);

				writeTaggedValues();
			}
		}


		public override void writeXMI11Element()
		{
			base.writeXMI11Element();

			if (active)
			{
				Diagnostic.print("Writing boundary " + ((PropertyMap)myElement).getPropertyValue("$name"));

				// A repeat call for an already exported entity returns here, which also skips
				// writing its children a second time.
				if (XMI11Export.isExported(myElement))
				{
					return;
				}

				// Registering the entity before anything is written makes any later call for the
				// same entity stop at the check above.
				XMI11Export.addExportedElement(myElement, myID);
				String name = ((PropertyMap)myElement).getPropertyValue("$name");

				myWriter.writeStartTag("UML", myName);
				myWriter.writeAttribute("xmi.id", myID);
				myWriter.writeAttribute("name", name, true);
				myWriter.writeAttribute("visibility", visibilityValue());
				myWriter.writeAttribute("isSpecification", isSpecificationValue());
				myWriter.writeAttribute("isAbstract", isAbstractValue(), true);

				writeStereotype();

				myWriter.writeCloseBrasket();

				// Unisys exports also carry a namespace back-reference, which uses the model ID
				// when one exists and the element ID otherwise.
				if (XMI11Export.isUnisysExport())
				{
					myWriter.writeStartTag("UML", "ModelElement.namespace", true);
					myWriter.writeStartTag("Foundation.Core.Namespace");
					String ref_ = "";
					if (XMI11Export.hasModelID(myElement))
					{
						ref_ = XMI11Export.getModelID(myElement);
					}
					else
					{
						ref_ = XMI11Export.getElementID(myElement);
					}
					myWriter.writeAttribute("xmi.idref", ref_);
					myWriter.writeCloseBrasket(true);
					myWriter.writeEndTag("UML", "ModelElement.namespace");
				}

				myWriter.writeStartTag("UML", "Namespace.ownedElement", true);
			}

			// Children go inside Namespace.ownedElement when active, or straight into the current
			// output otherwise.
			Entity element = myElement;
			if (element != null)
			{
				EntityEnumeration childEntities = element.childEntities();
				while (childEntities.hasMoreElements())
				{
					Entity child = childEntities.next();

					ElementWriter.writeElement(myWriter, child, myDiagram);
				}
			}

			if (active)
			{
				myWriter.writeEndTag("UML", "Namespace.ownedElement");

				// The text of an Entity2DOM built from this element is written after ownedElement
				// closes and before the Boundary end tag.
				Entity2DOM dom = new Entity2DOM(this);
				myWriter.write(dom.ToString());

				myWriter.writeEndTag("UML", myName);
			}
		}

		public override String getMetaclass()
		{
			return "System Boundary";
		}

		public override Entity createRwiElement(Entity parent) //throws XMIException
		{
			// Throws when the parent cannot hold a boundary, so a null myElement is not returned
			// from that case.
			if (parent.canCreateChildEntity("System Boundary", null))
			{
				myElement = parent.createChildEntity("System Boundary", null);
			}
			else
			{
				throw new XMIException("xmi.import.error.cannot.create", BOUNDARY);
			}

			if (myElement != null)
			{
				Diagnostic.print(myElement.getUniqueName().getMetaclass() + " '" + ((PropertyMap)myElement).getPropertyValue("$name") + "' created successfully");
			}
			else
			{
				Diagnostic.print("Failed to create Boundary");
			}

			Entity return_ = myElement;
			return return_;
		}

		public override Entity setProperty(String name, String value) //throws XMIException
		{
			// A missing name, an empty name or a null value is rejected; an empty value is allowed
			// through.
			if (name == null || name.Length == 0 || value == null)
			{
				throw new XMIException("xmi.import.error.cannot.set.property", name);
			}

			if (name.Equals("xmi.id") && value.Length != 0)
			{
				this.myID = value;
				XMI11Import.addElement(value, myElement);
			}

			if (name.Equals("name"))
			{
				Entity oldEntity = this.myElement;
				// Renaming can yield a different entity, so replaceElement keeps the import
				// registry pointing at the current one.
				this.myElement = setRwiName(myElement, value);
				XMI11Import.replaceElement(oldEntity, myElement);
			}
			Entity return_ = myElement;
			return return_;
		}

	}
}
