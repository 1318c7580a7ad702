using System;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.XMIExchange.elements
{
	/// <summary>
	/// XMI element for UML dependency links
	/// </summary>
	public class XMIDependency : XMIElementImpl
	{
		public XMIDependency() : base()
		{
			myName = DEPENDENCY;
		}

		public XMIDependency(XMLWriter writer, Entity element, XMIDiagram diagram) : base(writer, element, diagram)
		{
			myID = XMI11Export.getModelID(myElement);
			myName = DEPENDENCY;
			writeTaggedValues();
		}

		/// <summary>
		/// Only xmi.id, name, supplier and client are kept; other attributes are ignored. A null
		/// value is dropped without changing any field.
		/// </summary>
		public override Entity setProperty(String name, String value)
		{
			if (value == null) return myElement;

			// An empty xmi.id is not registered, so such a dependency cannot be found later by ID.
			if (name.Equals("xmi.id") && value.Length > 0)
			{
				myID = value;
				XMI11Import.addDependency(myID, this);
			}
			else if (name.Equals("name"))
			{
				myDependencyName = value;
			}
			else if (name.Equals("supplier"))
			{
				mySupplier = value;
			}
			else if (name.Equals("client"))
			{
				myClient = value;
			}
			return myElement;
		}

		public override void setReference(int role, String idref)
		{
			if (role == ROLE_SUPPLIER)
			{
				setSupplier(idref);
			}
			else if (role == ROLE_CLIENT)
			{
				setClient(idref);
			}
		}

		/// <summary>
		/// Creates an expected element based on all the parameters that were passed to this element
		/// by XMI Parser. Must be overriden by subclasses
		/// </summary>
		/// <returns>RWI entity for this element if success, null otherwise</returns>
		public override Entity createRwiElement()
		{
			// sanity check
			if (myID == null)
				myID = "";

			Diagnostic.print("Creating dependency link " + myID);

			/* dependent is the supplier and independent is the consumer in a together dependency link */
			Entity independent = XMI11Import.getElement(myClient);
			// The supplier becomes the link Destination and the client the link Source, which
			// matches how writeXMI11Element reads them back.
			Entity dependent = XMI11Import.getElement(mySupplier);
			
			// sanity check
			if (dependent == null)
				throw new XMIException("xmi.import.error.cannot.find.dependency.supplier",
					mySupplier,
					myID                    
					);
			if (independent == null)
				throw new XMIException("xmi.import.error.cannot.find.dependency.client",
					myClient,
					myID                    
					);
			
			
			// get the names of the supplier and client
			String clientType = independent.getUniqueName().getMetaclass();
			String clientName = independent.getPropertyValue("$name");

			String supplierType = dependent.getUniqueName().getMetaclass();
			String supplierName = dependent.getPropertyValue("$name");
	
			
			// get the IDs of the supplier and the client 
			Entity newLink = independent.getModel().createEntityTemplate();
			String src = independent.getUniqueName().getID().ToString();
			String dest = dependent.getUniqueName().getID().ToString();
            newLink.setPropertyValue("Source", src);
            newLink.setPropertyValue("Destination", dest);
			
			// get the stereotype for this link
			XMIStereotype stereotype = XMI11Import.getStereotype(myID);		

			// create the actual link between supplier and client
			const String relationKind = "Dependency Link";
			if (independent.canCreateChildEntity(relationKind, newLink))
			{
				myElement = independent.createChildEntity(relationKind, newLink);
			}
			else
			{// check if link exists				
				// Creation was refused, so an existing Dependency Link from this client to the
				// same supplier is reused. If none matches, myElement keeps its previous value,
				// which is normally null and leads to the exception below.
				EntityEnumeration e = independent.children();
				while (e.hasMoreElements())
				{
					Entity lnk1 = e.next();
					String linkKind = lnk1.getUniqueName().getMetaclass();
					if (relationKind.Equals(linkKind))
					{
						// The cast assumes every child with the Dependency Link metaclass is a
						// Link.
						Element dest2 = ((Link)lnk1).Destination;
						if (dependent.getUniqueName().Equals(dest2.getUniqueName()))
						{
							myElement = lnk1;
							break;
						}
					}
				}				
			}

			// check for the result of creation
			if (myElement == null)
			{
				throw new XMIException("xmi.import.error.cannot.create.link2",
					new String[] {
					relationKind,
					myID,
					clientType,
					clientName,
					supplierType,
					supplierName
					});				
			}
			
			// set the name of the link
			if (myDependencyName != null && myDependencyName.Length != 0)
			{
				// The label is applied only when the tool accepts it; a refused name is skipped
				// silently rather than failing the import.
				if (myElement.canSetPropertyValue("@label", myDependencyName))
				{
					myElement.setPropertyValue("@label", myDependencyName);
				}
			}
									
			// myElement is never null here because the null case threw above, so the failure
			// message is not reached.
			if (myElement != null)
			{
				Diagnostic.print(myElement.getUniqueName().getMetaclass()
					+ " '" + myElement.getPropertyValue("$name") + "' created successfully");
			}
			else
			{
				Diagnostic.print("Failed to create Dependency link");
			}
			return myElement;
		}


		public virtual void setSupplier(String supplierID)
		{
			mySupplier = supplierID;
		}	
		
		public virtual void setClient(String clientID)
		{
			myClient = clientID;
		}
		
		public override void writeXMI11Element()
		{		
			base.writeXMI11Element();
			
			Link link = (Link)myElement;
			Entity supplier = (Entity)link.Destination;
			// Nothing is written for links whose supplier lies outside the project or whose ends
			// fail the Rose compatibility check. The base element output above is still emitted.
			if (!XMI11Export.isInProject(supplier)) return;
			Entity client = (Entity)link.Source;
			if (!isRoseCompatible(supplier) || !isRoseCompatible(client))
				return;

			writeElementComments(client, supplier);

			// determine = Set ID depending on Node or Class
			String clientType = client.getUniqueName().getMetaclass();
			// Node and Object ends are referenced by model ID and all other types by element ID,
			// so the idrefs match the IDs those elements were exported with.
			if (clientType.Equals("Node") || clientType.Equals("Object"))
				myClient = XMI11Export.getModelID(client);
			else
				myClient = XMI11Export.getElementID(client);

			// determine = Set ID depending on Node or Class
			String supplierType = supplier.getUniqueName().getMetaclass();
			if (supplierType.Equals("Node") || supplierType.Equals("Object"))
				mySupplier = XMI11Export.getModelID(supplier);
			else
				mySupplier = XMI11Export.getElementID(supplier);
		 		
			myWriter.writeStartTag("UML",myName);
			myWriter.writeAttribute("xmi.id", myID);
			// The name is re-read from the link label so an export reflects the current model, not
			// a value left from import.
			myDependencyName = ((PropertyMap)myElement).getPropertyValue("@label");
			myWriter.writeAttribute("name", myDependencyName, true);
			myWriter.writeAttribute("visibility", "public");
			myWriter.writeAttribute("isSpecification", "false");

			// this is for posa, as it blows on supplier and client attribute
			if (!XMI11Export.isUnisysExport())
			{
				myWriter.writeAttribute("supplier", mySupplier);
				myWriter.writeAttribute("client", myClient);
			}

			writeStereotype();
		
			// The start tag must be closed before any child content is written.
			myWriter.writeCloseBrasket();
			String elementType = myElement.getUniqueName().getMetaclass();
		
		
			// write contents = child elements
			// this is for unisys rational rose 98
			if (XMI11Export.isUnisysExport())
			{			
				// Client is written before supplier, each as an xmi.idref to a
				// Foundation.Core.ModelElement.
				myWriter.writeStartTag("UML", DEPENDENCY_CLIENT, true);
				myWriter.writeStartTag("Foundation.Core.ModelElement");
				myWriter.writeAttribute("xmi.idref", myClient);
				myWriter.writeCloseBrasket(true);
				myWriter.writeEndTag("UML", DEPENDENCY_CLIENT);		
				
				myWriter.writeStartTag("UML", DEPENDENCY_SUPPLIER, true);
				myWriter.writeStartTag("Foundation.Core.ModelElement");
				myWriter.writeAttribute("xmi.idref", mySupplier);
				myWriter.writeCloseBrasket(true);			
				myWriter.writeEndTag("UML", DEPENDENCY_SUPPLIER);				
			}		

			// write comments, tagged values, etc
			myWriter.write((new Entity2DOM(this)).ToString());
		
			// The end tag pairs with the start tag written under the same name.
			myWriter.writeEndTag("UML",myName);			
		}	
		
		public const String DEPENDENCY = "Dependency";
		public const String DEPENDENCY_CLIENT = "Dependency.client";
		public const String DEPENDENCY_SUPPLIER = "Dependency.supplier";

		public const String SUPPORTS_LINK_TYPE = "supports";

		/// <summary>
		/// Role codes passed to setReference; any other role is ignored.
		/// </summary>
		public const int ROLE_SUPPLIER = 1;
		public const int ROLE_CLIENT = 2;

		private String mySupplier;
		private String myClient;
		private String myDependencyName;
	}
}
