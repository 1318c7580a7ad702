using System;
using com.ms.vjsharp.cor;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.XMIExchange.elements
{
    /// <summary>
    /// Title:        Extension Point<p>
    /// Description:  XMI Extension Point element<p>
    /// </summary>
    public class XMIExtensionPoint : XMIElementImpl
    {
        /// <summary>
        ///  The element name.
        /// </summary>
        public const System.String EXT_POINT = "ExtensionPoint";
        /// <summary>
        /// Common empty constructor. 
        /// </summary>
        public XMIExtensionPoint()
        {
            // Only the tag name is set here; the writer, element and ID stay unset until an import
            // call supplies them, so writeXMI11Element must not run on an instance built this way.
            myName = EXT_POINT;
        }
		
        /// <summary>
        /// Constructs a XMI tree using the element as a root node  for a given depth by using
        /// writeXMIElement() method for all the members belonging to the node.
        /// </summary>
        /// <param name="writer">writer to use</param>
        /// <param name="element">the element</param>
        public XMIExtensionPoint(
            XMLWriter writer, 
            Entity element)
            : base(writer, element)
        {
            myName = EXT_POINT;
            // Extension points use getElementID, while Flow, Generalization and Interaction take
            // their ID from getModelID.
            myID = XMI11Export.getElementID(myElement);
            // Tagged values are written when the object is constructed, so they precede the
            // element's own start tag in the output.
            writeTaggedValues();
        }
        
        /// <summary>
        /// Writes the XMI 1.1 structure of the element in the <c>Writer</c>.
        /// </summary>
        [JavaThrownExceptions("1;java/lang/Exception;")]
        public override void  writeXMI11Element()
        {
            
            // Write the scope stack.
            base.writeXMI11Element();
            
            // Write start tag.
            myWriter.writeStartTag("UML", myName);
            
            // The identifier
            myWriter.writeAttribute("xmi.id", myID);
            
            // The name attribute
            String name = myElement.getPropertyValue(
				"$name");
            myWriter.writeAttribute("name", name, true);
            
            // The visibility
            myWriter.writeAttribute("visibility", visibilityValue());
            
            // The isSpecification flag
            myWriter.writeAttribute("isSpecification", isSpecificationValue(), true);
            
            // Abstract element
            myWriter.writeAttribute("isAbstract", isAbstractValue(), true);
            
            // Write stereotype
            writeStereotype();
            
            // writeCloseBrasket is called with no argument, which leaves the element open for the
            // dependency content and the end tag that follow.
            myWriter.writeCloseBrasket();
            
            // Write dependencies
            myWriter.write(new Entity2DOM(this).ToString());
            
            // Write end tag.
            myWriter.writeEndTag("UML", myName);
        }
        
        /// <summary>
        /// Creates an RWI element and returns it. 
        /// </summary>
        /// <param name="parent">the parent element</param>
        /// <returns>the created element</returns>
        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
        public override Entity createRwiElement(Entity parent)
        {
            // A parent that cannot take an "Extension Point" child stops the import with an
            // XMIException and never yields a null element.
            Entity iParent = (Entity) parent;
           
            // If can create a child
            if (iParent.canCreateChildEntity((System.String) "Extension Point", 
                                                   (Entity) null))
            {
                // creates a child
                myElement = iParent.createChildEntity((System.String)"Extension Point", 
                                                            (Entity)null);
            }
            else
            {
                // The same error key is reused below, so both failure paths reach the caller as
                // one error.
                throw new XMIException(
                    (System.String)"xmi.import.error.cannot.create",
                    (System.String)EXT_POINT);
            }

            // print message
            if (myElement != null)
            {
                // The success message reads the element's "$name" property, which may still be
                // empty before the "name" attribute is set.
                Diagnostic.print(myElement.getUniqueName().getMetaclass() + " '" + myElement.getPropertyValue("$name") + "' created successfully");
            }
            else 
            {
                Diagnostic.print("Failed to create RwiElement");
                
                // createChildEntity returning null is treated the same as a refused child, and the
                // failure is also logged.
                throw new XMIException(
                    (System.String)"xmi.import.error.cannot.create",
                    (System.String)EXT_POINT);
            }
            
            return myElement;
        }
        
        /// <summary>
        /// Sets propery by name with specified value.
        /// </summary>
        /// <param name="name">the property name</param>
        /// <param name="value">the property value</param>
        /// <returns>the created element</returns>
        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
        public override Entity setProperty(
            System.String name, 
            System.String value)
        {
            // Check if parameters are valid 
            if (name == null ||
                com.ms.vjsharp.lang.StringImpl.length((String)name) == 0 || 
                value == null) 
            {
                // A null value is rejected here, but an empty value passes, so an empty
                // "visibility" or "name" is forwarded unchanged.
                throw new XMIException(
                    (System.String)"xmi.import.error.cannot.set.property",
                    (System.String)name);
            }
            
            // Handle xmi.id.
            if (com.ms.vjsharp.lang.StringImpl.equals("xmi.id", (Object)name) && 
                com.ms.vjsharp.lang.StringImpl.length((String)value) != 0)
            {
                // An empty xmi.id is skipped, so no element is registered under an empty key.
                myID = value;
                XMI11Import.addElement(value, myElement);
            }
            else if (com.ms.vjsharp.lang.StringImpl.equals("visibility", (Object)name))
            {
                setVisibility(myElement, value);
            }
            else if (com.ms.vjsharp.lang.StringImpl.equals("isAbstract", (Object)name))
            {
                setAbstract(myElement, value);
            }
            
            
            // This is a separate if rather than part of the else chain above, but "name" never
            // equals the keys tested there, so at most one branch runs.
            if (com.ms.vjsharp.lang.StringImpl.equals("name", (Object)name))
            {
                // setRwiName may return a different entity, so the old one is kept and the import
                // registry is updated to point at the new one.
                Entity iOldElement = myElement;
                myElement = setRwiName(myElement, value);
                XMI11Import.replaceElement(iOldElement, myElement);
            }
            
            return myElement;
        }
    }
}
