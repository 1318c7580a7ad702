namespace Elrevia.Together.XMIExchange.elements
{
    
    using Elrevia.Together.OpenAPI3.Model.Elements;
    using Elrevia.Together.XMIExchange.util;
    
    
    /// <summary>
    /// Class XMIAction:
    /// represents an action element.
    /// </summary>
    public class XMIAction : XMIElementImpl
    {
        
        /// <summary>
        /// Constant ACTION is an element name for Action.
        /// </summary>
        public const string ACTION = "Action";
        
        /// <summary>
        /// Constant UNINTERPRETEDACTION is an element name for UninterpretedAction.
        /// </summary>
        public const string UNINTERPRETEDACTION = "UninterpretedAction";
        
        /// <summary>
        /// Constant CALLACTION is an element name for CallAction.
        /// </summary>
        public const string CALLACTION = "CallAction";
        
        /// <summary>
        /// Constant ACTION_RECURRENCE is an element name for Action.recurrence.
        /// </summary>
        public const string ACTION_RECURRENCE = "Action.recurrence";
        
        /// <summary>
        /// Constant ACTION_TARGET is an element name for Action.target.
        /// </summary>
        public const string ACTION_TARGET = "Action.target";
        
        /// <summary>
        /// Constant ACTION_SCRIPT is an element name for Action.script.
        /// </summary>
        public const string ACTION_SCRIPT = "Action.script";
        
        /// <summary>
        /// Constant IS_ASYNCHRONOUS is an attribute name for isAsynchronous.
        /// </summary>
        public const string IS_ASYNCHRONOUS = "isAsynchronous";
        
        /// <summary>
        /// Constant NAME_SIGNATURE_DELIMITER is a delimiter between the name and signature.
        /// </summary>
        public const System.Char NAME_SIGNATURE_DELIMITER = '#';
        
        /// <summary>
        /// MyAllowReference
        /// </summary>
        private bool MyAllowReference;
        
        /// <summary>
        /// myRecurrenceExpression is an attribute representing the action recurrence.
        /// </summary>
        public XMIExpression myRecurrenceExpression;
        
        /// <summary>
        /// myTargetExpression is an attribute representing the target of the action.
        /// </summary>
        public XMIExpression myTargetExpression;
        
        /// <summary>
        /// myScriptExpression is an attribute representing the script of the action.
        /// </summary>
        public XMIExpression myScriptExpression;
        
        /// <summary>
        /// The value of the asynchronous field.
        /// </summary>
        private bool MyIsAsynchronous;
        
        /// <summary>
        /// reference to a operation ID.
        /// </summary>
        private string MyActionId;
        
        /// <summary>
        /// The name of the action.
        /// </summary>
        private string MyName;
        
        /// <summary>
        /// XMIAction:
        /// creates an empty method.
        /// </summary>
        public XMIAction() : 
                base()
        {
            // The parameterless constructor is the import path, so no writer or element exists yet
            // and init() is not called; the expressions stay null until the set*Expression methods
            // supply them.
            this.MyAllowReference = true;
            // The element name defaults to Action; writeXMI11Element uses it for both the start
            // and end tag.
            this.myName = ACTION;
            // An empty name stands in until setProperty receives a "name" attribute, so getName
            // never returns null on a fresh instance.
            this.MyName = "";
            this.MyAllowReference = true;
            this.MyIsAsynchronous = false;
        }
        
        /// <summary>
        /// XMIAction:
        /// creates a model element method.
        /// </summary>
        /// <param name="writer">The writer to produce XMI.</param>
        /// <param name="name">The element name.</param>
        public XMIAction(XMLWriter writer, string name) : 
                base(writer, null)
        {
            // References are allowed by default; allowReference can switch this off later.
            this.MyAllowReference = true;
            this.myName = name;
            // init() assigns the diagram element ID and the three default expressions, so
            // writeXMI11Content can call them without null checks.
            this.init();
        }
        
        /// <summary>
        /// XMIAction:
        /// creates a model element method.
        /// </summary>
        /// <param name="writer">The writer to produce XMI.</param>
        /// <param name="element">The method element.</param>
        public XMIAction(XMLWriter writer, Entity element) : 
                base(writer, element)
        {
            this.MyAllowReference = true;
            if ((this.myElement == null))
            {
                // With no model element the action is written as an UninterpretedAction.
                this.myName = UNINTERPRETEDACTION;
            }
            else
            {
                // An Operation element becomes a CallAction, and its ID is kept so
                // writeXMI11Content can emit the .operation reference.
                if (("Operation".Equals(this.myElement.getUniqueName().getMetaclass()) == true))
                {
                    this.myName = CALLACTION;
                    // Only this branch sets MyActionId on export, so only CallActions get the
                    // operation child element.
                    this.MyActionId = XMI11Export.getElementID(this.myElement);
                }
                else
                {
                    this.myName = ACTION;
                }
            }
            // init() runs after myName is chosen, since the tagged values it writes belong to that
            // element.
            this.init();
        }
        
        /// <summary>
        /// Method writeXMI11Element():
        /// write XMI 1.1 element.
        /// </summary>
        public override void writeXMI11Element()
        {
            base.writeXMI11Element();
            string MyActionName;
            if ((this.myElement != null))
            {
                // Elements inside the project are named by their plain name; others get a
                // qualified name, e.g. "pkg.Cls.op" + '#' + "(int)" gives "pkg.Cls.op#(int)", so
                // the operation can be identified outside the project.
                if ((XMI11Export.isInProject(this.myElement) == true))
                {
                    MyActionName = this.myElement.getPropertyValue("$name");
                }
                else
                {
                    MyActionName = (this.myElement.getPropertyValue("$fullName") + (NAME_SIGNATURE_DELIMITER + this.myElement.getPropertyValue("$memberSignature")));
                }
            }
            else
            {
                // Without a model element the name comes from setName or import, and is empty by
                // default.
                MyActionName = this.MyName;
            }
            Diagnostic.print((((("Writing out " + this.myName) 
                            + (", name = " + MyActionName)) + (", id = " + this.myID)) + ""));
            this.myWriter.writeStartTag("UML", this.myName);
            this.myWriter.writeAttribute("xmi.id", this.myID);
            this.myWriter.writeAttribute("name", MyActionName, true);
            this.myWriter.writeAttribute("visibility", "public");
            this.myWriter.writeAttribute("isSpecification", "false");
            // isAsynchronous is always written as "false" here; MyIsAsynchronous is only filled on
            // import.
            this.myWriter.writeAttribute(IS_ASYNCHRONOUS, "false", true);
            this.writeStereotype();
            // The start tag must be closed before child elements are written, so the stereotype
            // attribute has to come first.
            this.myWriter.writeCloseBrasket();
            this.writeXMI11Content();
            // Tagged values and other extension markup go inside the element, after the content
            // and before the end tag.
            this.myWriter.write(new Entity2DOM(this).ToString());
            this.myWriter.writeEndTag("UML", this.myName);
        }
        
        /// <summary>
        /// setName Sets the name associated with this element instance.
        /// </summary>
        /// <param name="name">The name.</param>
        public virtual void setName(string name)
        {
            this.MyName = name;
        }
        
        /// <summary>
        /// Method writeXMI11Content():
        /// write a XMI 1.1 content.
        /// </summary>
        public virtual void writeXMI11Content()
        {
            // Recurrence, target and script are written in this fixed order; a null expression, as
            // on an instance built without init(), throws here.
            this.myWriter.writeStartTag("UML", ACTION_RECURRENCE, true);
            this.myRecurrenceExpression.writeXMI11Element();
            this.myWriter.writeEndTag("UML", ACTION_RECURRENCE);
            this.myWriter.writeStartTag("UML", ACTION_TARGET, true);
            this.myTargetExpression.writeXMI11Element();
            this.myWriter.writeEndTag("UML", ACTION_TARGET);
            this.myWriter.writeStartTag("UML", ACTION_SCRIPT, true);
            this.myScriptExpression.writeXMI11Element();
            this.myWriter.writeEndTag("UML", ACTION_SCRIPT);
            // The operation reference is written only when an operation ID is known.
            if (((this.MyActionId != null) 
                        && (this.MyActionId.Length != 0)))
            {
                this.myWriter.writeStartTag("UML", (this.myName + ".operation"), true);
                // The two export flavours differ only in the tag name of the referenced operation.
                if ((XMI11Export.isUnisysExport() == true))
                {
                    this.myWriter.writeStartTag("Foundation.Core.Operation");
                    // The idref is written only for operations in the project; for others an empty
                    // Operation element is written.
                    if ((XMI11Export.isInProject(this.myElement) == true))
                    {
                        this.myWriter.writeAttribute("xmi.idref", this.MyActionId);
                    }
                    this.myWriter.writeCloseBrasket(true);
                }
                else
                {
                    this.myWriter.writeStartTag("UML", "Operation");
                    if ((XMI11Export.isInProject(this.myElement) == true))
                    {
                        this.myWriter.writeAttribute("xmi.idref", this.MyActionId);
                    }
                    this.myWriter.writeCloseBrasket(true);
                }
                this.myWriter.writeEndTag("UML", (this.myName + ".operation"));
            }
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
            Diagnostic.print(((("Setting action properties " 
                            + (name + " = '")) 
                            + (value + "'")) + ""));
            // An empty name or a null value is refused, so the equality checks below can use value
            // safely.
            if (((((name == null) 
                        || (name.Length == 0)) 
                        || (value == null)) == true))
            {
                throw new XMIException("xmi.import.error.cannot.set.name", name);
            }
            // An empty xmi.id is ignored, not registered.
            if ((("xmi.id".Equals(name) == true) 
                        && (value.Length != 0)))
            {
                this.myID = value;
                // The action's own ID doubles as its action ID, so getOperation finds this action
                // through XMI11Import.getAction.
                this.MyActionId = this.myID;
                // Registering the action lets other elements look it up by ID during import.
                XMI11Import.addAction(this.myID, this);
            }
            else
            {
                if (("name".Equals(name) == true))
                {
                    this.MyName = value;
                }
                else
                {
                    if ((IS_ASYNCHRONOUS.Equals(name) == true))
                    {
                        // Only the exact strings "true" and "false" are accepted; any other value,
                        // including "True", throws.
                        if (("true".Equals(value) == true))
                        {
                            this.MyIsAsynchronous = true;
                        }
                        else
                        {
                            if (("false".Equals(value) == true))
                            {
                                this.MyIsAsynchronous = false;
                            }
                            else
                            {
                                throw new XMIException("xmi.import.error.incorrect.attribute.value.in", 
                                    name, value, myName);
                            }
                        }
                    }
                    else
                    {
                        // A "body" attribute sets the target expression body; it has no effect
                        // while the target expression is null.
                        if (("body".Equals(name) == true))
                        {
                            this.setTarget(value);
                        }
                    }
                }
            }
            // Attribute names not handled above are ignored silently; the model element is
            // returned either way.
            Entity tmpTernaryResult;
            tmpTernaryResult = this.myElement;
            return tmpTernaryResult;
        }
        
        /// <summary>
        /// setAllowReference
        /// </summary>
        /// <param name="allow">if it'is true, then allow an action reference.</param>
        public virtual void allowReference(bool allow)
        {
            // This only stores the flag; none of the methods shown read it.
            this.MyAllowReference = allow;
        }
        
        /// <summary>
        /// Method set a reference for the method.
        /// References are associations.
        /// </summary>
        /// <param name="idref">An idref value.</param>
        public override void setReference(string idref)
        {
            // The idref overwrites any ID set by xmi.id, so the reference wins when it comes
            // later.
            this.MyActionId = idref;
        }
        
        /// <summary>
        /// getName returns the name associated with this element instance.
        /// </summary>
        /// <returns>The name.</returns>
        public override string getName()
        {
            return this.MyName;
        }
        
        /// <summary>
        /// Checks if the action operation is asynchronous.
        /// </summary>
        /// <returns>if the action invoking is asynchronous,
        /// false in other cases.</returns>
        public virtual bool isAsynchronous()
        {
            return this.MyIsAsynchronous;
        }
        
        /// <summary>
        /// Gets associated operation.
        /// </summary>
        /// <returns>The associated operation.</returns>
        public virtual Entity getOperation()
        {
            Entity tmpTernaryResult;
            // No action ID means there is no operation; null is returned.
            if (((this.MyActionId == null) 
                        || (this.MyActionId.Length == 0)))
            {
                tmpTernaryResult = null;
            }
            else
            {
                Diagnostic.print(("getOperation(): " + this.MyActionId));
                Entity rwiOperation = null;
                // The ID is looked up first as an imported action, then as a plain imported
                // element.
                XMIAction action = XMI11Import.getAction(this.MyActionId);
                if ((action == null))
                {
                    rwiOperation = XMI11Import.getElement(this.MyActionId);
                }
                else
                {
                    rwiOperation = action.getRwiElement();
                }
                tmpTernaryResult = rwiOperation;
            }
            return tmpTernaryResult;
        }
        
        /// <summary>
        /// Method getOperationUniqueName returns a unique name of associated operation.
        /// </summary>
        /// <returns>The unique name.</returns>
        public virtual string getOperationUniqueName()
        {
            // An empty string, not null, is returned when there is no operation or it has no
            // unique name.
            Entity rwiMethod = this.getOperation();
            string tmpTernaryResult;
            if ((rwiMethod != null))
            {
                UniqueName tmp = rwiMethod.getUniqueName();
                if ((tmp != null))
                {
                    tmpTernaryResult = tmp.ToString();
                }
                else
                {
                    tmpTernaryResult = "";
                }
            }
            else
            {
                tmpTernaryResult = "";
            }
            return tmpTernaryResult;
        }
        
        /// <summary>
        /// Method setRecurrenceExpression:
        /// sets expression for the recurrence of action.
        /// </summary>
        /// <param name="xmiExpression">expression.</param>
        public virtual void setRecurrenceExpression(XMIExpression xmiExpression)
        {
            // Only an IterationExpression is accepted; null or another type throws, with this
            // element's tag and ID in the message.
            if ((xmiExpression == null))
            {
                throw new XMIException("xmi.import.error.unknown.in", ("UML" + (":" + this.myName)), this.myID);
            }
            if (("IterationExpression".Equals(xmiExpression.getType()) == true))
            {
                this.myRecurrenceExpression = xmiExpression;
            }
            else
            {
                throw new XMIException("xmi.import.error.unknown.in", ("UML" + (":" + this.myName)), this.myID);
            }
        }
        
        /// <summary>
        /// Method setTargetExpression:
        /// sets expression for the target.
        /// </summary>
        /// <param name="xmiExpression">expression.</param>
        public virtual void setTargetExpression(XMIExpression xmiExpression)
        {
            // Only an ObjectSetExpression is accepted as the target; anything else throws.
            if ((xmiExpression == null))
            {
                throw new XMIException("xmi.import.error.unknown.in", ("UML" + (":" + this.myName)), this.myID);
            }
            if (("ObjectSetExpression".Equals(xmiExpression.getType()) == true))
            {
                this.myTargetExpression = xmiExpression;
            }
            else
            {
                throw new XMIException("xmi.import.error.unknown.in", ("UML" + (":" + this.myName)), this.myID);
            }
        }
        
        /// <summary>
        /// Method setScriptExpression:
        /// sets expression for the script.
        /// </summary>
        /// <param name="xmiExpression">expression.</param>
        public virtual void setScriptExpression(XMIExpression xmiExpression)
        {
            // Only an ActionExpression is accepted as the script; anything else throws.
            if ((xmiExpression == null))
            {
                throw new XMIException("xmi.import.error.unknown.in", ("UML" + (":" + this.myName)), this.myID);
            }
            if (("ActionExpression".Equals(xmiExpression.getType()) == true))
            {
                this.myScriptExpression = xmiExpression;
            }
            else
            {
                throw new XMIException("xmi.import.error.unknown.in", ("UML" + (":" + this.myName)), this.myID);
            }
        }
        
        /// <summary>
        /// getTarget body of the ObjectSetExpression.
        /// </summary>
        /// <returns>target body.</returns>
        public virtual string getTarget()
        {
            string tmpTernaryResult;
            // Null is returned when there is no target expression, as on an imported instance
            // before setTargetExpression.
            if ((this.myTargetExpression != null))
            {
                tmpTernaryResult = this.myTargetExpression.getBody();
            }
            else
            {
                tmpTernaryResult = null;
            }
            return tmpTernaryResult;
        }
        
        /// <summary>
        /// setTarget body of the ObjectSetExpression.
        /// </summary>
        /// <param name="target">target body.</param>
        public virtual void setTarget(string target)
        {
            // Without a target expression the body is dropped silently.
            if ((this.myTargetExpression != null))
            {
                this.myTargetExpression.setBody(target);
            }
        }
        
        /// <summary>
        /// Method init():
        /// performs initialization of the method element.
        /// </summary>
        public virtual void init()
        {
            // The ID comes from the diagram element registry, because an action need not have a
            // model element of its own.
            this.myID = XMI11Export.getDiagramElementID(this);
            this.myRecurrenceExpression = new XMIExpression(this.myWriter, "IterationExpression", null, null);
            this.myTargetExpression = new XMIExpression(this.myWriter, "ObjectSetExpression", null, null);
            this.myScriptExpression = new XMIExpression(this.myWriter, "ActionExpression", null, null);
            // Tagged values are collected here, so myID and myName must be set before init() runs.
            this.writeTaggedValues();
        }
    }
}
