using System;
using com.ms.vjsharp.cor;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
    /// <summary>
    /// Title:        Generalization<p>
    /// Description:  XMI Generalization element<p>
    /// </summary>
    public class XMIGeneralization : XMIElementImpl
    {
        /// <summary>
        ///  The element name.
        /// </summary>
        public const System.String GENERALIZATION = "Generalization";
        
        /// <summary>
        ///  The element names.
        /// </summary>
        public const System.String GENERALIZATION_PARENT = "Generalization.parent";
        /// <summary>
        /// These tag names wrap the idrefs of each end, so each end must be written inside its own
        /// wrapper.
        /// </summary>
        public const System.String GENERALIZATION_CHILD = "Generalization.child";
        public const System.String GENERALIZABLEELEMENT = "GeneralizableElement";
        
        /// <summary>
        /// Current role. 
        /// </summary>
        short currentRole = 0;
        
        /// <summary>
        /// "Discriminator" property
        /// </summary>
        private String discriminator;
        
        /// <summary>
        /// Role 0 means no role; setCurrentRole maps any other value to 0.
        /// </summary>
        public const short ROLE_PARENT = 1;
        public const short ROLE_CHILD = 2;

        private String parentId;
        private String childId;
        /// <summary>
        /// This stays false until setAllowRole is called while a role is already set, and until
        /// then every xmi.idref is rejected.
        /// </summary>
        private bool bAllowRole;
        
        /// <summary>
        /// Common empty constructor. 
        /// </summary>
        public XMIGeneralization()
        {
            // An instance built this way has no writer or element and is used only to collect
            // imported values.
            currentRole = 0;
            bAllowRole = false;
        }
        
        /// <summary>
        /// Constructs a XMI tree using the element as a root node for a given depth by using
        /// writeXMIElement() method for all the members belonging to the node.
        /// </summary>
        /// <param name="writer">writer to use</param>
        /// <param name="element">the element</param>
        public XMIGeneralization(
            XMLWriter writer, 
            Entity element)
            : base(writer, element)
        {
            myName = GENERALIZATION;
            myID = XMI11Export.getModelID(myElement);
            
            /* XMI Requires these always */
            discriminator = "";
            // Generalizations are always exported as public with an empty discriminator.
            myVisibility = "public";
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
            
            Link link = (Link) myElement;
            Entity e2 = null;
            Entity e1 = null;

            // The link's source is the child and its destination is the parent; swapping them
            // would reverse the inheritance.
            e2 = (Entity) link.Destination;
            e1 = (Entity) link.Source;

            
            // If either end is not Rose-compatible, nothing is written, not even the start tag.
            if (!isRoseCompatible(e2) || !isRoseCompatible(e1)) 
            {
                return ;
            }
            
            // Write start tag.
            myWriter.writeStartTag("UML", myName);
            
            // The identifier
            myWriter.writeAttribute("xmi.id", myID);
            
            // The name attribute
            myWriter.writeAttribute("name", "", true);
            
            // The visibility
            myWriter.writeAttribute("visibility", myVisibility);
            
            // The isSpecification flag
            myWriter.writeAttribute("isSpecification", "false");
            
            // The discriminator
            myWriter.writeAttribute("discriminator", discriminator, true);
            
            // Write stereotype
            writeStereotype();
            
            // The tag is left open because the child and parent references are nested inside it.
            myWriter.writeCloseBrasket();

            // Register ends outside the project
            if (!XMI11Export.isInProject(e2))
            {
                // An end outside the project is still referenced by idref below, so it is
                // registered for the exporter to handle as an out-of-scope element.
                XMI11Export.addOutOfScopeElement(e2, XMI11Export.getElementID(e2));
            }
            if (!XMI11Export.isInProject(e1))
            {
                XMI11Export.addOutOfScopeElement(e1, XMI11Export.getElementID(e1));
            }

            // The child element start tag
            myWriter.writeStartTag("UML", GENERALIZATION_CHILD, true);
            
            // For Unisys export, the reference uses the fully qualified Foundation.Core tag
            // instead of UML:GeneralizableElement; the idref is the same either way.
            if (XMI11Export.isUnisysExport())
            {
                myWriter.writeStartTag("Foundation.Core.GeneralizableElement");
                myWriter.writeAttribute("xmi.idref", XMI11Export.getElementID(e1));
                myWriter.writeCloseBrasket(true);
            }
            else 
            {
                // Write child element idref
                myWriter.writeStartTag("UML", GENERALIZABLEELEMENT);
                myWriter.writeAttribute("xmi.idref", XMI11Export.getElementID(e1));
                myWriter.writeCloseBrasket(true);
            }

            // The child is written before the parent; both appear inside the open Generalization
            // tag.
            myWriter.writeEndTag("UML", GENERALIZATION_CHILD);
            
            // The parent element start tag
            myWriter.writeStartTag("UML", GENERALIZATION_PARENT, true);
            
            if (XMI11Export.isUnisysExport())
            {
                myWriter.writeStartTag("Foundation.Core.GeneralizableElement");
                myWriter.writeAttribute("xmi.idref", XMI11Export.getElementID(e2));
                myWriter.writeCloseBrasket(true);
            }
            else
            {
                // Write parent element idref
                myWriter.writeStartTag("UML", GENERALIZABLEELEMENT);
                myWriter.writeAttribute("xmi.idref", XMI11Export.getElementID(e2));
                myWriter.writeCloseBrasket(true);
            }
            
            // The parent element end tag
            myWriter.writeEndTag("UML", GENERALIZATION_PARENT);
            
            // Write dependencies
            myWriter.write(new Entity2DOM(this).ToString());
            
            // Write end tag.
            myWriter.writeEndTag("UML", myName);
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
            // Handle xmi.id.
            if (com.ms.vjsharp.lang.StringImpl.equals("xmi.id", (Object)name))
            {
                // An xmi.id is stored and registered even when it is null or empty, because this
                // method does not check its inputs the way the other classes do.
                myID = value;
                XMI11Import.addGeneralization(myID, this);
            }
            
            // Handle xmi.idref.
            else if (com.ms.vjsharp.lang.StringImpl.equals("xmi.idref", (Object)name))
            {
                // An xmi.idref is applied only when setAllowRole enabled roles and a role is
                // currently set; any other case throws.
                if (bAllowRole && currentRole == ROLE_PARENT)
                {
                    setParent(value);
                }
                else if (bAllowRole && currentRole == ROLE_CHILD)
                {
                    setChild(value);
                }
                else
                {
                    throw new XMIException((System.String)"xmi.import.error.cannot.set.generalization");
                }
            }
            // Handle parent.
            else if (com.ms.vjsharp.lang.StringImpl.equals("parent", (Object)name))
            {
                // The "parent" and "child" attributes set the ends directly and ignore the current
                // role.
                setParent(value);
            }
            // Handle child.
            else if (com.ms.vjsharp.lang.StringImpl.equals("child", (Object)name))
            {
                setChild(value);
            }
            
            return myElement;
        }
        
        /// <summary>
        /// Sets current role (ROLE_PARENT or ROLE_CHILD) the next 'xmi.idref' value indicates.
        /// </summary>
        /// <param name="role">new role.</param>
        public virtual void setCurrentRole(short role)
        {
            // An unknown role clears the current role instead of keeping the previous one.
            if ((ROLE_PARENT == role) || (ROLE_CHILD == role))
            {
                this.currentRole = role;
            }
            else {
                this.currentRole = 0;
            }
        }
        
        /// <summary>
        /// Removes current role. 
        /// </summary>
        public virtual  void removeRole()
        {
            this.currentRole = 0;
        }
        
        /// <summary>
        /// Sets allow role 'xmi.idref' value. When set to false ignores 'xmi.idref' role stored and 
        /// does not make any changes. This is necessary, because of the specifics of OldXMIImport 
        /// parser tag sequences. 
        /// </summary>
        /// <param name="allow">allow</param>
        public virtual  void setAllowRole(bool allow)
        {
            // Enabling fails without a current role, so setCurrentRole must be called before
            // setAllowRole(true).
            if (this.currentRole != 0)
            {
                this.bAllowRole = allow;
            }
            else {
                this.bAllowRole = false;
            }
        }
        
        /// <summary>
        /// Stores the idref of the parent element.
        /// </summary>
        /// <param name="idref">parent idref</param>
        public override void  setParent(System.String idref)
        {
            Diagnostic.print("XMIGeneralization.setParent, id = " + myID + " parent = " + idref);
            // The idref is stored as given and is not checked or resolved here.
            this.parentId = idref;
        }
        
        /// <summary>
        /// Stores the idref of the child element.
        /// </summary>
        /// <param name="idref">child idref</param>
        public virtual  void setChild(System.String idref)
        {
            Diagnostic.print("XMIGeneralization.setChild, id = " + myID + " child = " + idref);
            this.childId = idref;
        }
        
        /// <summary>
        /// Returns the stored parent idref
        /// </summary>
        public virtual  System.String getParentID()
        {
            // Null is returned until a parent idref has been set.
            System.String tempString = this.parentId;
            return tempString;
        }
        
        /// <summary>
        /// Returns the stored child idref
        /// </summary>
        public virtual  System.String getChildID()
        {
            System.String tempString = this.childId;
            return tempString;
        }
    
        /// <summary>
        /// Creates the inheritance link from child to parent; a class below an interface gets an
        /// implementation link.
        /// </summary>
        public override Entity createRwiElement()
        {
            Entity child = XMI11Import.getElement(childId);
            Entity parent = XMI11Import.getElement(parentId);
            if (child == null || parent == null)
            {
                throw new XMIException("xmi.import.error.cannot.create.null", GENERALIZATION + " " + myID);
            }
            String kind = "Interface".Equals(parent.getUniqueName().getMetaclass())
                && !"Interface".Equals(child.getUniqueName().getMetaclass())
                ? "Implementation Link" : "Generalization Link";
            myElement = createLink(child, parent, kind);
            XMI11Import.addElement(myID, myElement);
            return myElement;
        }
}
}
