namespace Elrevia.Together.XMIExchange.elements
{
    using Elrevia.Together.OpenAPI3.Model.Elements;
    using Elrevia.Together.XMIExchange.util;
    
    
    /// <summary>
    /// Class XMIActionState:
    /// represents an ActionState element.
    /// </summary>
    public class XMIActionState : XMIState
    {
        
        /// <summary>
        /// Constant ACTIONSTATE is an element named ActionState.
        /// </summary>
        public const string ACTIONSTATE = "ActionState";
        
        /// <summary>
        /// Constant SIGNALSENDING is an element named SignalSending.
        /// </summary>
        public const string SIGNALSENDING = "SignalSending";
        
        /// <summary>
        /// Constant SIGNALRECEIPT is an element named SignalReceipt.
        /// </summary>
        public const string SIGNALRECEIPT = "SignalReceipt";
        
        /// <summary>
        /// Constant ACTIONSTATE_DYNAMICARGUMENTS is an element named ActionState.dynamicArguments.
        /// </summary>
        public const string ACTIONSTATE_DYNAMICARGUMENTS = "ActionState.dynamicArguments";
        
        /// <summary>
        /// Constant ACTIONSTATE_DYNAMICMULTIPLICITY is an element named ActionState.dynamicMultiplicity.
        /// </summary>
        public const string ACTIONSTATE_DYNAMICMULTIPLICITY = "ActionState.dynamicMultiplicity";
        
        /// <summary>
        /// Constant IS_DYNAMIC is attribute named isDynamic.
        /// </summary>
        public const string IS_DYNAMIC = "isDynamic";
        
        /// <summary>
        /// XMIActionState:
        /// creates an empty action state element.
        /// </summary>
        /// <param name="name">The element name.</param>
        public XMIActionState(string name) : 
                base(name)
        {
        }
        
        /// <summary>
        /// XMIActionState:
        /// creates an action state element.
        /// </summary>
        /// <param name="writer">The writer to produce XMI.</param>
        /// <param name="element">The action state element.</param>
        /// <param name="diagram">The xmi diagram.</param>
        public XMIActionState(XMLWriter writer, Entity element, XMIDiagram diagram) : 
                base(writer, element, diagram)
        {
            // Default name; metaclasses other than the three below stay ActionState.
            this.myName = ACTIONSTATE;
            // element must not be null here, unlike in XMIAction.
            string metaClass = element.getUniqueName().getMetaclass();
            if (("Activity".Equals(metaClass) == true))
            {
                this.myName = ACTIONSTATE;
            }
            else
            {
                if (("Signal Receipt".Equals(metaClass) == true))
                {
                    this.myName = SIGNALRECEIPT;
                }
                else
                {
                    if (("Signal Sending".Equals(metaClass) == true))
                    {
                        this.myName = SIGNALSENDING;
                    }
                }
            }
            // The model ID replaces any ID the base constructor assigned.
            this.myID = XMI11Export.getModelID(this.myElement);
        }
        
        /// <summary>
        /// Method writeXMI11Element():
        /// write XMI 1.1 element.
        /// </summary>
        public override void writeXMI11Element()
        {
            XMIActionState thisXMIActionState = this;
            // needWrite is cleared so the base class does its setup without writing its own
            // element; it is set back so later writes behave normally.
            this.needWrite = false;
            base.writeXMI11Element();
            this.needWrite = true;
            string name = this.myElement.getPropertyValue("$name");
            Diagnostic.print((((("Writing out " + this.myName) 
                            + (", name = " + name)) + (", id = " + this.myID)) + ""));
            this.myWriter.writeStartTag("UML", this.myName);
            this.myWriter.writeAttribute("xmi.id", this.myID);
            this.myWriter.writeAttribute("name", name, true);
            this.myWriter.writeAttribute("visibility", this.visibilityValue());
            this.myWriter.writeAttribute("isSpecification", this.isSpecificationValue());
            this.myWriter.writeAttribute(IS_DYNAMIC, thisXMIActionState.isDynamicValue());
            this.writeStereotype();
            this.myWriter.writeCloseBrasket();
            // The dynamic arguments are always written as an empty ArgListsExpression.
            this.myWriter.writeStartTag("UML", ACTIONSTATE_DYNAMICARGUMENTS);
            this.myWriter.writeCloseBrasket();
            XMIExpression expr = new XMIExpression(this.myWriter, "ArgListsExpression", null, null);
            expr.writeXMI11Element();
            this.myWriter.writeEndTag("UML", ACTIONSTATE_DYNAMICARGUMENTS);
            this.myWriter.writeStartTag("UML", ACTIONSTATE_DYNAMICMULTIPLICITY);
            this.myWriter.writeCloseBrasket();
            // The dynamic multiplicity is always written as "0".
            XMIMultiplicity mult = new XMIMultiplicity(this.myWriter, "0");
            mult.writeXMI11Element();
            this.myWriter.writeEndTag("UML", ACTIONSTATE_DYNAMICMULTIPLICITY);
            this.writeXMI11Content();
            this.myWriter.write(new Entity2DOM(this).ToString());
            this.myWriter.writeEndTag("UML", this.myName);
        }
        
        /// <summary>
        /// Returns the value for the element's isDynamic attribute.
        /// </summary>
        /// <returns>The attribute value.</returns>
        private string isDynamicValue()
        {
            // isDynamic is always written as "false".
            string valueIsDynamic = "false";
            return valueIsDynamic;
        }
    }
}
