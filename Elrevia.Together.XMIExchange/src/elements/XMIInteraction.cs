using System;
using com.ms.vjsharp.cor;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;


namespace Elrevia.Together.XMIExchange.elements
{
    /// <summary>
    /// Title:        Interaction<p>
    /// Description:  XMI Interaction element<p>
    /// </summary>
    public class XMIInteraction : XMIAbstractElement
    {
        /// <summary>
        ///  The element name.
        /// </summary>
        public const System.String INTERACTION = "Interaction";
        
        /// <summary>
        ///  The element name.
        /// </summary>
        public const System.String INTERACTION_MESSAGE = "Interaction.message";
        
        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="parent">the parent element</param>
        public XMIInteraction(Entity parent)
        {
            // Only the parent is set here; the writer, name and ID are left unset.
            myParent = parent;
        }
        
        /// <summary>
        /// Constructs a XMI tree using the element as a root node for a given depth by using
        /// writeXMIElement() method for all the members belonging to the node.
        /// </summary>
        /// <param name="writer">writer to use</param>
        /// <param name="diagram">the diagram</param>
        public XMIInteraction(
            XMLWriter writer, 
            XMIDiagram diagram)
            : base(writer, diagram)
        {
            myName = INTERACTION;
            myID = XMI11Export.getModelID(this);
        }
        
        
		/// <summary>
		/// Used outside a diagram; with no diagram, the messages come from the current
		/// collaboration.
		/// </summary>
		public XMIInteraction(
            XMLWriter writer) : base(writer, (XMIDiagram) null)
		{
            myName = INTERACTION;
            myID = XMI11Export.getModelID(this);
		}
		
        /// <summary>
        /// Writes the XMI 1.1 structure of the element in the <c>Writer</c>.
        /// </summary>
        [JavaThrownExceptions("1;java/lang/Exception;")]
        public override void  writeXMI11Element()
        {
            // The name always starts with "{Logical View}", and the diagram name is appended
            // directly, with no separator.
            String it_name = "{Logical View}";
            if (myDiagram != null)
            {
                it_name  += myDiagram.getDiagramName();
            }
            
            Diagnostic.print("Writing out " + myName + 
                ", name = " + it_name + ", id = " + myID);
            
            // Write start tag.
            myWriter.writeStartTag("UML", myName);
            
            // The identifier
            myWriter.writeAttribute("xmi.id", myID);
            
            // The name attribute
            myWriter.writeAttribute("name", it_name, true);
            
            // The visibility
            myWriter.writeAttribute("visibility", "public");
            
            // The isSpecification flag
            myWriter.writeAttribute("isSpecification", "false");
            
            // The tag is left open because the messages are written as its content.
            myWriter.writeCloseBrasket();
            
            // Write interaction content.
            writeXMI11Content();
            
            // Write depenndencies
            myWriter.write(new Entity2DOM(this).ToString());
            
            // write close tag.
            myWriter.writeEndTag("UML", myName);
        }
        
        /// <summary>
        /// Writes the messages of the interaction.
        /// </summary>
        [JavaThrownExceptions("1;java/lang/Exception;")]
        public virtual void  writeXMI11Content()
        {
            // Without a diagram, the message wrapper is written even when the collaboration has no
            // messages.
            if (myDiagram == null)
            {
                myWriter.writeStartTag("UML", INTERACTION_MESSAGE, true);
                XMI11Export.getCurrentCollaboration().getMessages().write(myWriter);
                myWriter.writeEndTag("UML", INTERACTION_MESSAGE);
            }
            else 
            {
                // With a diagram, the wrapper is skipped when the diagram has no messages, so no
                // empty wrapper is written.
                if (!myDiagram.getMessages().isEmpty())
                {
                    myWriter.writeStartTag("UML", INTERACTION_MESSAGE, true);
                    myDiagram.getMessages().write(myWriter);
                    myWriter.writeEndTag("UML", INTERACTION_MESSAGE);
                }
            }
        }
        
        /// <summary>
        /// Sets property by name with specified value.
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
                throw new XMIException(
                    (System.String)"xmi.import.error.cannot.set.property",
                    (System.String)name);
            }
            
            // Handle xmi.id.
            if (com.ms.vjsharp.lang.StringImpl.equals("xmi.id", (Object)name) && 
                com.ms.vjsharp.lang.StringImpl.length((String)value) != 0)
            {
                myID = value;
                // The interaction itself is registered, not a model entity, because it has none.
                XMI11Import.addXMIElement(value, this);
            }
            // This always returns null, so callers get no entity back from an interaction.
            return null;
        }
    }
}
