using System;
using com.ms.vjsharp.cor;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
    /// <summary>
    /// Title:        Flow<p>
    /// Description:  XMI Flow element<p>
    /// </summary>
    public class XMIFlow : XMIElementImpl
    {
        /// <summary>
        ///  The element name.
        /// </summary>
        public const System.String FLOW = "Flow";
        
        /// <summary>
        ///  The value of source end point defining flow direction.
        /// </summary>
        public const System.String FLOW_SOURCE = "Flow.source";
        
        /// <summary>
        ///  The value of target end point defining flow direction.
        /// </summary>
        public const System.String FLOW_TARGET = "Flow.target";
        
        /// <summary>
        /// facilitates reverse engineering of XMI file 
        /// </summary>
        public const int ROLE_SOURCE = 1;
        
        /// <summary>
        /// ROLE_TARGET and ROLE_SOURCE are the only roles setReference accepts; any other value
        /// throws.
        /// </summary>
        public const int ROLE_TARGET = 2;
        
        /// <summary>
        /// Source, target and name are only stored by the import methods; no method shown here
        /// builds a model element from them.
        /// </summary>
        private String sourceID;
        private String targetID;
        private String flowName;
        
        /// <summary>
        /// Common empty constructor. 
        /// </summary>
        public XMIFlow():base()
        {
            // Visibility starts as null on import and is set only when a "visibility" attribute is
            // read.
            myVisibility = null;
        }
        
        /// <summary>
        /// Constructs a XMI tree using the element as a root node for a given depth by using
        /// writeXMIElement() method for all the members belonging to the node.
        /// </summary>
        /// <param name="writer">writer to use</param>
        /// <param name="element">the element</param>
        /// <param name="diagram">the containing diagram</param>
        public XMIFlow(
            XMLWriter writer, 
            Entity element, 
            XMIDiagram diagram)
            : base(writer, element, diagram)
        {
            myName = FLOW;
            myID = XMI11Export.getModelID(myElement);
            writeTaggedValues();
        }
        
        /// <summary>
        /// Writes the XMI 1.1 structure of the element in the <c>Writer</c>.
        /// </summary>
        [JavaThrownExceptions("1;java/lang/Exception;")]
        public override void  writeXMI11Element()
        {
            // The flow is skipped if it was already written, and also skipped unless the export is
            // TCC-specific.
            if ((XMI11Export.isExported(myElement)) || 
                (!XMI11Export.isTCCSpecificExport())) 
            {
                return ;
            }
            
            // The flow is recorded as exported before anything is written, so any later call for
            // the same element returns at the check above.
            XMI11Export.addExportedElement(myElement, myID);
            
            Link iElement = (Link) myElement;
            // The flow's name comes from its "@label" property, not "$name".
            String it_name = myElement.getPropertyValue("@label");
            
            Diagnostic.print("Writing out " + myName + 
                ", name = " + it_name + ", id = " + myID);
            
            sourceID = XMI11Export.getModelID(iElement.Source);
            targetID = XMI11Export.getModelID(iElement.Destination);
            
            // Comments for the source and target ends are written before the Flow start tag, so
            // they appear ahead of it as siblings.
            writeElementComments((Entity) iElement.Source, (Entity) iElement.Destination);
            
            // Write start tag.
            myWriter.writeStartTag("UML", myName);
            
            // The identifier
            myWriter.writeAttribute("xmi.id", myID);
            
            // The name attribute
            myWriter.writeAttribute("name", it_name, true);
            
            // The visibility
            myWriter.writeAttribute("visibility", visibilityValue());
            
            // The isSpecification flag
            myWriter.writeAttribute("isSpecification", isSpecificationValue());
            
            // The source attribute
            myWriter.writeAttribute("source", sourceID);
            
            // The target attribute
            myWriter.writeAttribute("target", targetID);
            
            // The stereotype is an attribute of the Flow tag, so it is written before the tag is
            // closed.
            writeStereotype();
            
            // Passing true closes the tag here, so the Flow element has no nested body in the
            // output.
            myWriter.writeCloseBrasket(true);
        }
        
        /// <summary>
        /// Sets reference with specified value.
        /// </summary>
        /// <param name="role">the reference role</param>
        /// <param name="idref">the reference value</param>
        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
        public override void  setReference(int role, System.String idref)
        {
            // Print reference name and value
            Diagnostic.print("Setting reference " + idref + " role = " + role);
            // Check if parameters are valid 
            if (idref == null ||
                com.ms.vjsharp.lang.StringImpl.length((String)idref) == 0) 
            {
                // Both the empty-idref case and the unknown-role case use the same error key, with
                // "UML:Flow" as the location.
                throw new XMIException(
                    (System.String)"xmi.import.error.unknown.in",
                    new System.Text.StringBuilder("UML").Append((System.String)":").ToString() + FLOW);
            }

            if (role == ROLE_SOURCE)
            {
                sourceID = idref;
            }
            else if (role == ROLE_TARGET)
            {
                targetID = idref;
            }
            else
            {
                throw new XMIException(
                    (System.String)"xmi.import.error.unknown.in",
                    new System.Text.StringBuilder("UML").Append((System.String)":").ToString() + FLOW);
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
            if (com.ms.vjsharp.lang.StringImpl.equals("xmi.id", (Object)name))
            {
                // An empty xmi.id returns early, before the flow is registered and before any
                // other property is applied.
                if (com.ms.vjsharp.lang.StringImpl.length((String)value) == 0)
                {
                    return myElement;
                }

                myID = value;
                // The flow is registered under its ID; other elements may later resolve it through
                // that ID.
                XMI11Import.addFlow(myID, this);
            }
            
            // Handle name.
            if (com.ms.vjsharp.lang.StringImpl.equals("name", (Object)name))
            {
                // Attribute names not handled below are ignored without an error.
                flowName = value;
            }
            else if (com.ms.vjsharp.lang.StringImpl.equals("visibility", (Object)name))
            {
                myVisibility = value;
            }
            // Handle source.
            else if (com.ms.vjsharp.lang.StringImpl.equals("source", (Object)name)) 
            {
                sourceID = value;
            }
            // Handle target.
            else if (com.ms.vjsharp.lang.StringImpl.equals("target", (Object)name)) 
            {
                targetID = value;
            }

            return myElement;
        }
    
        /// <summary>
        /// Creates the object flow from the source to the target state.
        /// </summary>
        public override Entity createRwiElement()
        {
            Entity source = XMI11Import.getElement(sourceID);
            Entity target = XMI11Import.getElement(targetID);
            if (source == null || target == null)
            {
                throw new XMIException("xmi.import.error.cannot.create.null", FLOW + " " + myID);
            }
            myElement = createLink(source, target, "Object Flow");
            if (flowName != null && flowName.Length > 0 && myElement.canSetPropertyValue("@label", flowName))
            {
                myElement.setPropertyValue("@label", flowName);
            }
            return myElement;
        }
}
}
