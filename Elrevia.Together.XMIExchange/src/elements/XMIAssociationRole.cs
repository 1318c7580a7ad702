using System;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3.Model.Elements;
namespace Elrevia.Together.XMIExchange.elements
{
	/// <summary>
	/// Exports a link in a collaboration as a UML AssociationRole holding two AssociationEndRoles,
	/// supplier first and then client.
	/// </summary>
	public class XMIAssociationRole:XMIElementImpl
	{
		public const System.String ASSOCIATIONROLE = "AssociationRole";
		public const System.String ASSOCIATIONENDROLE = "AssociationEndRole";
		public const System.String ASSOCIATIONROLE_MULTIPLICITY = "AssociationRole.multiplicity";
		public const System.String ASSOCIATIONENDROLE_COLLABORATIONMULTIPLICITY = "AssociationEndRole.collaborationMultiplicity";
		public const System.String ASSOCIATIONEND_TYPE = "AssociationEnd.type";
		/// <summary>
		/// is visible
		/// </summary>
		private bool visible;
		/// <summary> 
		/// need to create dynamic name
		/// </summary>
		private bool bNeedName = true;

		/// <summary> 
		/// Create class
		/// </summary>
		/// <param name="writer">
		/// @param writer XMLWriter
		/// </param>
		/// <param name="link">
		/// @param link
		/// </param>
		/// <param name="diagram">
		/// @param   diagram XMIDiagram 
		/// </param>
		public XMIAssociationRole(XMLWriter writer, Entity link, XMIDiagram diagram):base(writer, link, diagram)
		{
			bNeedName = true;
			// The id is fixed when the object is created, so it comes from the element as it
			// stands at that moment.
			myID = XMI11Export.getModelID(myElement);
			myName = XMIAssociationRole.ASSOCIATIONROLE;
			visible = true;
		}
		/// <summary> 
		/// Create class
		/// </summary>
		/// <param name="writer">
		/// @param writer XMLWriter
		/// </param>
		/// <param name="link">
		/// @param link
		/// </param>
		/// <param name="diagram">
		/// @param   diagram XMIDiagram 
		/// </param>
		/// <param name="visible">
		/// @param   visible
		/// </param>
		public XMIAssociationRole(XMLWriter writer, Entity link, XMIDiagram diagram, bool visible):base(writer, link, diagram)
		{
			bNeedName = true;
			myID = XMI11Export.getModelID(myElement);
			myName = XMIAssociationRole.ASSOCIATIONROLE;
			this.visible = visible;
		}
		/// <summary>
		/// Write association role in XMI 1.1 format.
		/// </summary>
		/// <exception cref="Exception">
		/// @throws Exception
		/// </exception>
		public override void  writeXMI11Element()
		{
			base.writeXMI11Element();
			Diagnostic.print("Writing out " + this.myName + ", visible " + (this.visible ? "true" : "false"));
			Link link = (Link)myElement;
			Entity classA = ((Entity) link.Source);
			Entity  classB = ((Entity) link.Destination);
			// A link missing either end is skipped completely, and no start tag is written.
			if (classA == null || classB == null)
				return ;
			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);
            String roleName = "";
            // The generated name puts the destination name first, for example "{Order-Customer}"
            // when the link goes from Customer to Order; otherwise the name is empty.
            if (bNeedName)
                roleName = "{" + ((PropertyMap)classB).getPropertyValue("$name")
                    + '-' + ((PropertyMap)classA).getPropertyValue("$name") + "}";
			myWriter.writeAttribute("name", roleName, true);
			myWriter.writeAttribute("visibility", visibilityValue());
			myWriter.writeAttribute("isSpecification", isSpecificationValue());
			myWriter.writeAttribute("isAbstract", isAbstractValue(), true);
            writeStereotype();
			myWriter.writeCloseBrasket();
			myWriter.writeStartTag("UML", XMIAssociationRole.ASSOCIATIONROLE_MULTIPLICITY, true);
			System.String cardinality = ((PropertyMap)myElement).getPropertyValue("cardinality");
			// A missing or empty cardinality is written as "1".
			if (cardinality == null || cardinality.Length == 0)
			{	
				cardinality = "1";
			}
			new XMIMultiplicity(myWriter, cardinality).writeXMI11Element();
			myWriter.writeEndTag("UML", XMIAssociationRole.ASSOCIATIONROLE_MULTIPLICITY);
			myWriter.writeStartTag("UML", "Association.connection", true);
			// The supplier end role is written before the client end role inside
			// Association.connection.
			this.writeAssociationEndRole("supplier");
			this.writeAssociationEndRole("client");
			myWriter.writeEndTag("UML", "Association.connection");
			// The serialized extra content is written after the connection and before the closing
			// tag.
			System.String buf = new Entity2DOM(this).ToString();
			myWriter.write(buf);
			myWriter.writeEndTag("UML", myName);
        }
		/// <summary>
        /// Write association end role for the given end of the link.
        /// </summary>
        /// <param name="end">supplier or client</param>
		/// <exception cref="Exception">
		/// @throws Exception
		/// </exception>
		private void  writeAssociationEndRole(System.String end)
		{
			Link link = (Link)myElement;
			Entity otherEnd = null;
			System.String cardinality;
			System.String role;
			System.String aggregation = "none";
			if ("supplier".Equals(end))
			{
				otherEnd = ((Entity) link.Destination);
				cardinality = ((PropertyMap)myElement).getPropertyValue("@supplierCardinality");
				role = ((PropertyMap)myElement).getPropertyValue("@supplierRole");
			}
			else if ("client".Equals(end))
			{
				otherEnd = ((Entity) link.Source);
				cardinality = ((PropertyMap)myElement).getPropertyValue("@clientCardinality");
				// Here aggregation depends only on whether the "aggregation" property exists,
				// never on its value, and it is never "composite".
				if (((PropertyMap)myElement).hasProperty("aggregation"))
				{
					aggregation = "aggregate";
				}
				role = ((PropertyMap)myElement).getPropertyValue("@clientRole");
			}
			else
			{
				return ;
			}
			// The xmi.id uses the other end's diagram element ID, unlike the model ID used as the
			// participant idref below.
			System.String idref = XMI11Export.getDiagramElementID(new XMIDiagramElement(myWriter, otherEnd, null, null));
			
			myWriter.writeStartTag("UML", XMIAssociationRole.ASSOCIATIONENDROLE);
			myWriter.writeAttribute("xmi.id", idref);
			// Navigability, ordering and name are fixed here; the role read above
			// is not written.
			myWriter.writeAttribute("name", "", true);
			myWriter.writeAttribute("visibility", "public");
			myWriter.writeAttribute("isSpecification", "false");
			myWriter.writeAttribute("isNavigable", "true", true);
			myWriter.writeAttribute("ordering", "unordered");
			myWriter.writeAttribute("aggregation", aggregation);
			myWriter.writeAttribute("targetScope", "instance", true);
			myWriter.writeAttribute("changeability", "changeable");
			myWriter.writeCloseBrasket();
			myWriter.writeStartTag("UML", "AssociationEnd.multiplicity", true);
			// The end multiplicity comes from the cardinality read above; the collaboration
			// multiplicity is built from a null cardinality.
			new XMIMultiplicity(myWriter, cardinality).writeXMI11Element();
			myWriter.writeEndTag("UML", "AssociationEnd.multiplicity");
			myWriter.writeStartTag("UML", XMIAssociationRole.ASSOCIATIONENDROLE_COLLABORATIONMULTIPLICITY, true);
			new XMIMultiplicity(myWriter, null).writeXMI11Element();
			myWriter.writeEndTag("UML", XMIAssociationRole.ASSOCIATIONENDROLE_COLLABORATIONMULTIPLICITY);
			if (XMI11Export.isUnisysExport())
			{
				myWriter.writeStartTag("UML", XMIAssociationRole.ASSOCIATIONEND_TYPE, true);
				myWriter.writeStartTag("Foundation.Core.Classifier");
				myWriter.writeAttribute("xmi.idref", XMI11Export.getModelID(otherEnd));
				myWriter.writeCloseBrasket(true);
				myWriter.writeEndTag("UML", XMIAssociationRole.ASSOCIATIONEND_TYPE);
			}
			else
			{

				myWriter.writeStartTag("UML", "AssociationEnd.participant", true);
				myWriter.writeStartTag("UML", "Classifier");
				myWriter.writeAttribute("xmi.idref", XMI11Export.getModelID(otherEnd));
				myWriter.writeCloseBrasket(true);
				myWriter.writeEndTag("UML", "AssociationEnd.participant");

			}
			myWriter.writeEndTag("UML", XMIAssociationRole.ASSOCIATIONENDROLE);
        }
		/// <summary>
		/// Set need dynamic name
		/// </summary>
		/// <param name="isNeed">
		/// if true will be created
		/// </param>
		public virtual void  setNeedName(bool isNeed)
		{
			// When false, the role is written with an empty name.
			bNeedName = isNeed;
		}
	}
}
