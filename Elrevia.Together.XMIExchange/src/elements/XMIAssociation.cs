namespace Elrevia.Together.XMIExchange.elements
{
    
    using Elrevia.Together.OpenAPI3.Model.Elements;
    using Elrevia.Together.XMIExchange.util;
    
    
    /// <summary>
    /// Class XMIAssociation:
    /// represents an association element.
    /// </summary>
    public class XMIAssociation : XMIElementImpl
    {
        
        /// <summary>
        /// Constant ASSOCIATION is an element name for Association.
        /// </summary>
        public const string ASSOCIATION = "Association";
        
        /// <summary>
        /// Constant ASSOCIATION_CONNECTION is an element name for Association.connection.
        /// </summary>
        public const string ASSOCIATION_CONNECTION = "Association.connection";
        
        /// <summary>
        /// Constant SUPPLIER is an element name for supplier.
        /// </summary>
        public const string SUPPLIER = "supplier";
        
        /// <summary>
        /// Constant CLIENT is an element name for client.
        /// </summary>
        public const string CLIENT = "client";
        
        /// <summary>
        /// Constant ASSOCIATION_ATTRIBUTE is an element name for associationAttribute.
        /// </summary>
        public const string ASSOCIATION_ATTRIBUTE = "associationAttribute";
        
        /// <summary>
        /// myAssociationEnd1 contains the first XMIAssociationEnd element.
        /// </summary>
        private XMIAssociationEnd myAssociationEnd1;
        
        /// <summary>
        /// myAssociationEnd2 contains the second XMIAssociationEnd element.
        /// </summary>
        private XMIAssociationEnd myAssociationEnd2;
        
        /// <summary>
        /// myName1 contains the name of the XMIAssociation element.
        /// </summary>
        private string myName1;
        
        /// <summary>
        /// myStereotypeName contains the stereotype name.
        /// </summary>
        private string myStereotypeName;
        
        /// <summary>
        /// attributeID
        /// </summary>
        private string attributeID;
        
        /// <summary>
        /// XMIAssociation:
        /// creates an empty XMIAssociation element.
        /// </summary>
        public XMIAssociation() : 
                base()
        {
            // A null ID marks an imported association that has not been registered yet; add()
            // relies on this.
            this.myID = null;
            this.myAssociationEnd1 = null;
            this.myAssociationEnd2 = null;
            this.attributeID = null;
        }
        
        /// <summary>
        /// XMIAssociation:
        /// creates an XMIAssociation element from an OpenAPI Link element.
        /// </summary>
        /// <param name="writer">The writer to produce XMI.</param>
        /// <param name="link">The OpenAPI Link element.</param>
        /// <param name="diagram">The XMI diagram element.</param>
        public XMIAssociation(XMLWriter writer, Entity link, XMIDiagram diagram) : 
                base(writer, link, diagram)
        {
            // The association uses the model ID of its link, so the XMI ID stays the same across
            // exports of that link.
            this.myID = XMI11Export.getModelID(this.myElement);
            this.myName = ASSOCIATION;
            this.writeTaggedValues();
        }
        
        /// <summary>
        /// Method writeXMI11Element():
        /// write XMI 1.1 element.
        /// </summary>
        public override void writeXMI11Element()
        {
            base.writeXMI11Element();
            // myElement must be a Link; any other element makes this cast throw.
            Link myLink = (Link)this.myElement;
            Entity node1 = (Entity)myLink.Source;
            Entity node2 = (Entity)myLink.Destination;
            if ((node1 != null))
            {
                string metaClass1 = node1.getUniqueName().getMetaclass();
                if (("Attribute".Equals(metaClass1) == true))
                {
                    // An association to an attribute is drawn at the class that owns the
                    // attribute.
                    node1 = node1.getParent();
                }
            }
            if ((node2 != null))
            {
                string metaClass2 = node2.getUniqueName().getMetaclass();
                if (("Attribute".Equals(metaClass2) == true))
                {
                    node2 = node2.getParent();
                }
            }
            // If either end is outside the project, or cannot be handled by isRoseCompatible,
            // nothing is written at all.
            if (((XMI11Export.isInProject(node1) == false) 
                        || (XMI11Export.isInProject(node2) == false)))
            {
                return ;
            }
            if (((this.isRoseCompatible(node1) == false) 
                        || (this.isRoseCompatible(node2) == false)))
            {
                return ;
            }
            this.writeElementComments(node1, node2);
            this.myWriter.writeStartTag("UML", this.myName);
            this.myWriter.writeAttribute("xmi.id", this.myID);
            string labelName = this.myElement.getPropertyValue("@label");
            if (((labelName != null) 
                        && (labelName.Length > 0)))
            {
                this.myWriter.writeAttribute("name", labelName, true);
            }
            else
            {
                // Without a label the name is built from the two ends, e.g. "Order" and "Item"
                // give "{Order-Item}"; import strips the braced part.
                this.myWriter.writeAttribute("name", (("{" + node1.getPropertyValue("$name")) 
                                + ('-' 
                                + (node2.getPropertyValue("$name") + "}"))), true);
            }
            this.myWriter.writeAttribute("visibility", this.visibilityValue());
            this.myWriter.writeAttribute("isSpecification", this.isSpecificationValue());
            this.myWriter.writeAttribute("isAbstract", this.isAbstractValue(), true);
            this.writeStereotype();
            string roleName = null;
            this.myWriter.writeCloseBrasket();
            this.myWriter.writeStartTag("UML", ASSOCIATION_CONNECTION, true);
            // The client end is written first and the supplier end second; both are built from the
            // same link and carry the association ID.
            XMIAssociationEnd firstEnd = new XMIAssociationEnd(
                        this.myWriter, this.myElement, this.myDiagram, CLIENT, this.myID, roleName);
            firstEnd.writeXMI11Element();
            XMIAssociationEnd secondEnd = new XMIAssociationEnd(
                        this.myWriter, this.myElement, this.myDiagram, SUPPLIER, this.myID, null);
            secondEnd.writeXMI11Element();
            this.myWriter.writeEndTag("UML", ASSOCIATION_CONNECTION);
            this.myWriter.write(new Entity2DOM(this).ToString());
            this.myWriter.writeEndTag("UML", this.myName);
        }
        
        /// <summary>
        /// Method set a property value for the element.
        /// Properties are element attributes.
        /// </summary>
        /// <param name="name">An attribute name.</param>
        /// <param name="value">An attribute value.</param>
        /// <returns>The element.</returns>
        public override Entity setProperty(string name, string value)
        {
            if ((("xmi.id".Equals(name) == true) 
                        && (value != null)))
            {
                this.myID = value;
                XMI11Import.addAssociation(this.myID, this);
            }
            else
            {
                if ((("name".Equals(name) == true) 
                            && (value != null)))
                {
                    // A name with a brace pair keeps only the text before "{", so "{Order-Item}"
                    // imports as "" and "Assoc{x}" as "Assoc".
                    if (((value.IndexOf('{') > -1) 
                                && (value.IndexOf('{') 
                                < value.IndexOf('}'))))
                    {
                        this.myName1 = value.Substring(0, value.IndexOf('{'));
                    }
                    else
                    {
                        this.myName1 = value;
                    }
                }
                else
                {
                    if (("stereotype".Equals(name) == true))
                    {
                        this.myStereotypeName = value;
                    }
                    else
                    {
                        // The attribute name is matched in lower case, unlike the
                        // ASSOCIATION_ATTRIBUTE constant.
                        if (("associationattribute".Equals(name) == true))
                        {
                            this.attributeID = value;
                        }
                    }
                }
            }
            Entity tmpTernaryResult;
            tmpTernaryResult = this.myElement;
            return tmpTernaryResult;
        }
        
        /// <summary>
        /// Method setAssociationEnd():
        /// sets an association end for the XMIAssociation element.
        /// </summary>
        /// <param name="associationEnd">An association end.</param>
        public virtual void setAssociationEnd(XMIAssociationEnd associationEnd)
        {
            // The first two ends are kept in arrival order; a third and any later end are ignored.
            if ((this.myAssociationEnd1 == null))
            {
                this.myAssociationEnd1 = associationEnd;
            }
            else
            {
                if ((this.myAssociationEnd2 == null))
                {
                    this.myAssociationEnd2 = associationEnd;
                }
            }
        }
        
        /// <summary>
        /// Method add():
        /// adds a current association according to its ID to imported model.
        /// </summary>
        public virtual void add()
        {
            // An association that already has an ID, from xmi.id or an earlier call, is not
            // registered again.
            if ((this.myID != null))
            {
                return ;
            }
            // Associations without an xmi.id get a temporary ID so they can still be registered.
            this.myID = XMI11Import.getTemporaryID();
            XMI11Import.addAssociation(this.myID, this);
        }
        
        /// <summary>
        /// Method setAttributeID():
        /// sets the association attribute ID.
        /// </summary>
        /// <param name="value">The ID value.</param>
        public virtual void setAttributeID(string value)
        {
            Diagnostic.print("setAttributeID " + value);
            this.attributeID = value;
        }
        
        /// <summary>
        /// Adds a 'stereotype' tagged value to XMI.
        /// </summary>
        /// <exception cref="Exception">
        /// Operation may throw an Exception.
        /// </exception>
        public override void addStereotype()
        {
            if (this.myElement == null)
            {
                return ;
            }
            string meta = this.myElement.getUniqueName().getMetaclass();
            string stereoName = null;
            // Extends and Includes links get the standard extend and include stereotypes; all
            // other links use the base stereotype handling.
            if (("Extends Link".Equals(meta) == true))
            {
                stereoName = "extend";
            }
            else
            {
                if (("Includes Link".Equals(meta) == true))
                {
                    stereoName = "include";
                }
            }
            if (stereoName != null)
            {
                this.myStereotype = new XMIStereotype(
                            this.myWriter, stereoName, this.myName, this.myID);
                XMI11Export.addStereotype(this.myStereotype);
            }
            else
            {
                base.addStereotype();
            }
        }
    
        /// <summary>
        /// Creates the link between the participants of the two ends, the first end being the
        /// client (source); an aggregate or composite end makes it an aggregation or composition,
        /// and the include or extend stereotype addStereotype writes an includes or extends link.
        /// </summary>
        public override Entity createRwiElement()
        {
            if (myAssociationEnd1 == null || myAssociationEnd2 == null)
            {
                throw new XMIException("xmi.import.error.cannot.create.null", ASSOCIATION + " " + myID);
            }
            Entity client = XMI11Import.getElement(myAssociationEnd1.getReference());
            Entity supplier = XMI11Import.getElement(myAssociationEnd2.getReference());
            if (client == null || supplier == null)
            {
                throw new XMIException("xmi.import.error.cannot.create.null", ASSOCIATION + " " + myID);
            }
            string link = myAssociationEnd1.isComposite() || myAssociationEnd2.isComposite() ? XMIPropertySet.LINK_TYPE_COMPOSITION
                : myAssociationEnd1.isAggregate() || myAssociationEnd2.isAggregate() ? XMIPropertySet.LINK_TYPE_AGGREGATION : null;
            XMIStereotype stereotype = myStereotypeName != null ? XMI11Import.getStereotypeById(myStereotypeName) : XMI11Import.getStereotype(myID);
            string metaclass = stereotype == null ? null
                : XMIStereotype.STEREOTYPE_INCLUDE.Equals(stereotype.getName()) ? "Includes Link"
                : XMIStereotype.STEREOTYPE_EXTEND.Equals(stereotype.getName()) ? "Extends Link" : null;
            myElement = createLink(client, supplier, metaclass ?? "Association Link", metaclass != null ? null : link);
            if (myName1 != null && myName1.Length > 0 && myElement.canSetPropertyValue("@label", myName1))
            {
                myElement.setPropertyValue("@label", myName1);
            }
            XMIMultiplicity.setClientCardinality(myElement, myAssociationEnd1.getMultiplicity());
            XMIMultiplicity.setSupplierCardinality(myElement, myAssociationEnd2.getMultiplicity());
            XMI11Import.addElement(myID, myElement);
            return myElement;
        }
}
}
