namespace Elrevia.Together.XMIExchange.elements
{
    
    using java.util;
    using Elrevia.Together.XMIExchange.util;
    
    
    /// <summary>
    /// Class XMIActionSequence:
    /// represents an ActionSequence element.
    /// </summary>
    public class XMIActionSequence : XMIAction
    {
        
        /// <summary>
        /// Constant ACTIONSEQUENCE is an element name for ActionSequence.
        /// </summary>
        public const string ACTIONSEQUENCE = "ActionSequence";
        
        /// <summary>
        /// Constant ACTIONSEQUENCE_ACTION is an element name for ActionSequence.action.
        /// </summary>
        public const string ACTIONSEQUENCE_ACTION = "ActionSequence.action";
        
        /// <summary>
        /// myActionVector contains a list of aAction elements.
        /// </summary>
        private java.util.Vector myActionVector;
        
        /// <summary>
        /// XMIActionSequence:
        /// creates an empty ActionSequence object.
        /// </summary>
        public XMIActionSequence():base()
        {
            // The base constructor sets the name to Action; this overrides it.
            this.myName = ACTIONSEQUENCE;
            this.myActionVector = new java.util.Vector();
        }
        
        /// <summary>
        /// XMIActionSequence:
        /// creates an ActionSequence object.
        /// </summary>
        /// <param name="writer">The writer to produce XMI.</param>
        public XMIActionSequence(XMLWriter writer)
        {
            // The base parameterless constructor runs first, so init() is called here by hand to
            // get an ID and the default expressions.
            this.myWriter = writer;
            this.init();
            // The name is set after init(), so the tagged values written in init() see the base
            // name Action, not ActionSequence.
            this.myName = ACTIONSEQUENCE;
            this.myActionVector = new java.util.Vector();
        }
        
        /// <summary>
        /// Method addAction():
        /// adds an XMIAction element to the ActionSequence element.
        /// </summary>
        /// <param name="xmiAction">xmi action.</param>
        public virtual void addAction(XMIAction xmiAction)
        {
            // The guard covers a vector that is still null when addAction runs.
            if ((this.myActionVector == null))
            {
                this.myActionVector = new java.util.Vector();
            }
            // Null entries are stored but skipped on output.
            this.myActionVector.addElement(xmiAction);
        }
        
        /// <summary>
        /// Method writeXMI11Content():
        /// write a XMI 1.1 content.
        /// </summary>
        public override void writeXMI11Content()
        {
            // The base action content comes first, then the nested actions, in insertion order.
            base.writeXMI11Content();
            // With no nested actions the ActionSequence.action wrapper is left out completely.
            if ((((this.myActionVector != null) 
                        && (this.myActionVector.isEmpty() == false)) == true))
            {
                this.myWriter.writeStartTag("UML", ACTIONSEQUENCE_ACTION, true);
                {
                    XMIAction xmiAction;
                    int i = 0;
                    for (; (i < this.myActionVector.size()); i++)
                    {
                        xmiAction = ((XMIAction)(this.myActionVector.elementAt(i)));
                        if ((xmiAction != null))
                        {
                            xmiAction.writeXMI11Element();
                        }
                    }
                }
                this.myWriter.writeEndTag("UML", ACTIONSEQUENCE_ACTION);
            }
        }
    }
}
