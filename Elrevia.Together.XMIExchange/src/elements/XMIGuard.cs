using System;
using com.ms.vjsharp.cor;
using Elrevia.Together.XMIExchange.util;


namespace Elrevia.Together.XMIExchange.elements
{
    /// <summary>
    /// Title:        Guard<p>
    /// Description:  XMI Guard element<p>
    /// </summary>
    public class XMIGuard : XMIAbstractElement
    {
        /// <summary>
        ///  The element name.
        /// </summary>
        public const System.String GUARD = "Guard";
        
        /// <summary>
        ///  Guard expression.
        /// </summary>
        public const System.String GUARD_EXPRESSION = "Guard.expression";
        
        /// <summary>
        /// The condition expression 
        /// </summary>
        private XMIExpression conditionExpression;
		
        /// <summary>
        /// The guard name
        /// </summary>
        private System.String guardName;
        
        /// <summary>
        /// Common empty constructor. 
        /// </summary>
        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
        public XMIGuard()
        {
            // On import the expression is created empty as a BooleanExpression, so setCondition
            // always has a target.
            conditionExpression = new XMIExpression("BooleanExpression");
        }
        
        /// <summary>
        /// Constructs a XMI tree using the element as a root node.
        /// </summary>
        /// <param name="writer">writer to use</param>
        /// <param name="condition">condition</param>
        public XMIGuard(XMLWriter writer, System.String condition):base(writer)
        {
            myName = GUARD;
            conditionExpression = new XMIExpression(writer, "BooleanExpression", condition, (System.String)null);
            // The guard takes its ID from getDiagramElementID, the only element here that does.
            myID = XMI11Export.getDiagramElementID(this);
            // Guards are always exported with an empty name.
            guardName = "";
        }
        
        /// <summary>
        /// Writes the XMI 1.1 structure of the element in the <c>Writer</c>.
        /// </summary>
        [JavaThrownExceptions("1;java/lang/Exception;")]
        public override void  writeXMI11Element()
        {
            // Write start tag.
            myWriter.writeStartTag("UML", myName);
            
            // The identifier
            myWriter.writeAttribute("xmi.id", myID);
            
            // The name attribute
            myWriter.writeAttribute("name", guardName);
            // The tag is left open because the expression is nested inside it.
            myWriter.writeCloseBrasket();
            
            // Expression
            if (conditionExpression != null)
            {
                // The wrapper tag is written only while an expression exists; setExpression(null)
                // removes it from the output.
                myWriter.writeStartTag("UML", GUARD_EXPRESSION, true);
                conditionExpression.writeXMI11Element();
                myWriter.writeEndTag("UML", GUARD_EXPRESSION);
            }
            
            // Write dependencies
            myWriter.write(new Entity2DOM(this).ToString());
            
            // Write end tag.
            myWriter.writeEndTag("UML", myName);
        }
        
        /// <summary>
        /// Gets the guard condition.
        /// </summary>
        /// <returns>the guard condition</returns>
        public virtual System.String getCondition()
        {
            System.String tempString;
            if (conditionExpression != null)
            {
                tempString = conditionExpression.getBody();
            }
            else
            {
                // With no expression, the condition is null rather than an empty string.
                tempString = null;
            }
            return tempString;
        }
        
        /// <summary>
        /// Sets guard condition with specified value.
        /// </summary>
        /// <param name="condition">the guard</param>
        public virtual void  setCondition(System.String condition)
        {
            if (conditionExpression != null)
            {
                // Without an expression the condition is silently dropped.
                conditionExpression.setBody(condition);
            }
        }
        
        /// <summary>
        /// Sets XMI expression.
        /// </summary>
        /// <param name="xmiExpression">the guard</param>
        public virtual void  setExpression(XMIExpression xmiExpression)
        {
            // This replaces the expression object, including the one the constructor created; null
            // is accepted.
            conditionExpression = xmiExpression;
        }
    }
}
