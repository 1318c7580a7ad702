using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
	/// <summary>
	/// A wrapper class for creating and writing out XMI subsys objects.
	/// </summary>
	public class XMISubsystem : XMIElementImpl
	{
		public const String SUBSYSTEM =  "Subsystem";
		public const String COMPONENT_VIEW       = "Component View";

		private java.util.Vector _dependencies=null;


		/// <summary>
		/// The default constructor of this class.
		/// </summary>
		public XMISubsystem()
		{
			this.myName = XMISubsystem.SUBSYSTEM;
		}//end XMISubsystem

		/// <summary>
		/// The constructor of this class.
		/// </summary>
		/// <param name="writer">The parameter is the XMLWriter used to write XMI.</param>
		/// <param name="element">The Entity element to be parsed to XMI.</param>
		/// <param name="diagram">The parent diagram.</param>
		public XMISubsystem(XMLWriter writer, Entity element, XMIDiagram diagram) : 
							base(writer, element, diagram)
		{
			this.myName = XMISubsystem.SUBSYSTEM;
			this.myID = XMI11Export.getElementID(this.myElement);
			// Tagged values are written while constructing, before the element itself is written.
			this.writeTaggedValues();

			_dependencies = new java.util.Vector();
		}//end XMISubsystem()

		/// <summary>
		/// Writes out an 'UML' tagged element to the output file.
		/// </summary>
		public override void writeXMI11Element()
		{
			// The base writer runs before the exported check, so it runs even for an element
			// already written.
			base.writeXMI11Element();

			// An element reached more than once, such as a nested subsystem, is written only once;
			// its id is recorded before the content so recursion sees it as exported.
			if(XMI11Export.isExported(myElement)) return;
			else XMI11Export.addExportedElement(myElement, myID);


			String name = (String) myElement.getPropertyValue("$name");
            
			Diagnostic.print("Writing out " + myName + ", name = " + name + ", id = " + this.myID);
			   
			this.myWriter.writeStartTag("UML", this.myName);

			this.myWriter.writeAttribute("xmi.id", this.myID);
			this.myWriter.writeAttribute("name", name, true);
			this.myWriter.writeAttribute("visibility", visibilityValue());
			this.myWriter.writeAttribute("isSpecification", isSpecificationValue());
			//add stereotype
			this.writeStereotype();

			this.myWriter.writeCloseBrasket();

			this.writeXMI11Content();
			this.myWriter.write(new Entity2DOM(this).ToString());

			this.myWriter.writeEndTag("UML", this.myName);

			// Dependencies collected while writing the content are written after the subsystem
			// closes, outside its ownedElement block.
			for(int i = 0; i<_dependencies.size(); i++)
			{
				ElementWriter.writeElement(myWriter, (Entity)_dependencies.elementAt(i), myDiagram);
			}
		}//end writeXMI11Element

		/// <summary>
		/// Creates an RwiElement.
		/// </summary>
		/// <param name="parent">The RWI Entity that is the parent of the RWI Entity this method
		///                      is to create.</param>
		/// <returns>The created RWI element</returns>
		/// <exception cref="Elrevia.Together.XMIExchange.util.XMIException">This exception is thrown if
		///          an RWI element cannot be created.</exception>
		public override Entity createRwiElement(Entity parent) 
		{
			if (parent == null)
				throw new XMIException("xmi.import.error.cannot.create", XMISubsystem.SUBSYSTEM);

			// The parent must be a Container; any other entity type fails the cast.
			if (((Container)parent).canCreateChildEntity(XMISubsystem.SUBSYSTEM, null)) {
				this.myElement = ((Container)parent).createChildEntity(XMISubsystem.SUBSYSTEM, null);
			} else {
				throw new XMIException("xmi.import.error.cannot.create", this.myName);
			}

			if (this.myElement != null) {
				Diagnostic.print(myElement.getUniqueName().getMetaclass() + 
					" '" + myElement.getPropertyValue("$name") +
					"' created successfully");
			} else {
				Diagnostic.print("Failed to create RwiElement");
			}
			return this.myElement;
		}//end createRwiElement

		/// <summary>
		/// Returns the metaclass of this XMI element.
		/// </summary>
		/// <returns>The metaclass that this XMI element represents.</returns>
		public override String getMetaclass()
		{
			return XMISubsystem.SUBSYSTEM;
		}//end getMetaclass


		/// <summary>
		/// Sets the value to the property with the name specified.
		/// </summary>
		/// <param name="name">The name of the property to set.</param>
		/// <param name="value">The value of the property to be set.</param>
		/// <returns>the Entity the property is set for</returns>
		public override Entity setProperty(String name, String value) 
		{

		 	if(name == null || name.Length == 0 || value == null) 
			{
				throw new XMIException("xmi.import.error.cannot.set.property", name);
			}

			// Registration uses the current model element, which is null before createRwiElement
			// has run.
			if("xmi.id".Equals(name) && value.Length != 0 )
			{
				this.myID = value;
				XMI11Import.addElement(value, myElement);
			}

			if("name".Equals(name))
			{
				// Renaming can return a different entity, so the importer's mapping is updated
				// from the old entity to the new one.
				Entity tempElement = this.myElement;
				this.myElement = setRwiName(this.myElement, value);
				XMI11Import.replaceElement(tempElement, this.myElement);
			}

			return this.myElement;
		}//end setProperty

		/// <summary>
		/// Writes out the nested XMI elements to the output file.
		/// </summary>
		public virtual void writeXMI11Content()
		{
			myWriter.writeStartTag("UML", "Namespace.ownedElement", true);

			// Children are listed only when the model element really is a subsystem; otherwise an
			// empty ownedElement block is written.
			if(String.Equals(XMISubsystem.SUBSYSTEM, myElement.getUniqueName().getMetaclass()))
			{
				// add all children elements
				Entity child;
				EntityEnumeration en =  ((Container)myElement).childEntities();
				while(en.hasMoreElements())
				{
					child = (Entity)en.next();
					this.writeChild(child);
				}

			}

			myWriter.writeEndTag("UML", "Namespace.ownedElement");

		}//end writeXMI11Content

		/// <summary>
		/// Calls the writeXMI method on appropriate child elements.
		/// </summary>
		/// <param name="child">The child to make the call to. This child is the nested RWI element.</param>
		public virtual void writeChild(Entity child)
		{
			if(child == null) 
				return;
			if(child.isDeleted())
				return;
			
			String internalName = child.getUniqueName().getMetaclass();
			// Classes are written as components only when they have the $interface property; other
			// classes and unknown kinds are skipped.
			if(String.Equals("Component", internalName) 
				|| (String.Equals("Class", internalName) && 
				child.hasProperty("$interface")))
			{
				//package the Components to an XMIComponent object and output to a file
				XMIComponent component = new XMIComponent(myWriter, child, myDiagram);
				component.writeXMI11Element();
			}
			else if(String.Equals(XMISubsystem.SUBSYSTEM, internalName))
			{
				XMISubsystem subsys = new XMISubsystem(myWriter, child, myDiagram);
				subsys.writeXMI11Element();
			}
			else if (String.Equals(internalName, "Dependency Link"))
			{
				  // Dependency links are deferred because they must follow the subsystem element
				  // rather than sit inside it.
				  _dependencies.addElement(child);
			}

		}//end writeChild

	}
}
