/*
 * Creates and numbers the model element behind a new statement block in a sequence diagram. The
 * predecessor constructor passes the predecessor's element to createCorrespondingElement. That
 * method steps from a message link to its destination and gets a message number and the next free
 * statement number from calcAvailStmtNumber. It then builds the block and stamps its StatementType
 * with the keyword the subclass passed.
 */
using System;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

using Elrevia.Together.DiagramInteraction.Util;

namespace Elrevia.Together.DiagramInteraction.SDA.Events
{
	/// <summary>
	/// Description of SdaAbstractBlockImpl.
	/// </summary>
	public abstract class SdaAbstractBlockImpl : SdaProcessingEventImpl
	{
 		public SdaAbstractBlockImpl() : base(null)
		{  }

		public SdaAbstractBlockImpl(SdaProcessingEventImpl predecessorEvent, string type) : 
			base(predecessorEvent)
		{
			CorrespondingElement = createCorrespondingElement(predecessorEvent.CorrespondingElement, type);
		}

		/// <summary>
		/// creates statement block with correct metaclass type and 
		/// sets statement order number and message order number
		/// attributes
		/// </summary>
		protected virtual Entity createCorrespondingElement(Entity parent, string type)
		{
			if ("Message Link".Equals(((Element)parent).getUniqueName().getMetaclass()))
			{
				parent = ((Link)parent).Destination as Entity;
			}
			int msgOrderNum = 0, stmtOrderNum = 0;
			
			// Both counters start at zero and are filled in by reference; starting the statement
			// counter above zero would raise the resulting number.
			calcAvailStmtNumber(parent, ref msgOrderNum, ref stmtOrderNum);
			Entity ret = InteractionModelUtil.CreateStatementBlock(parent, msgOrderNum, stmtOrderNum);
            ret.setPropertyValue("StatementType",type); 
			return ret;
		}

		/// <summary>
		/// calculates next free message and statement number
		/// </summary>        
				
		protected virtual void calcAvailStmtNumber(Entity parent, ref int msgOrderNum, ref int stmtOrderNum)
		{
            
			Entity activation = parent;
			// Climbs parents until the Activation metaclass; the number of messages collected
			// there becomes the block's message order number.
			while (!"Activation".Equals(((Element) activation).getUniqueName().getMetaclass()))
			{
               activation = ((Element) activation).getParent() as Entity;
			}

            msgOrderNum = InteractionModelUtil.CollectMessagesFromActivation(activation).Count; 
           
            // Only Conditional Block children with the same message number count, and the largest
            // StmtOrderNumber among them plus one is used. Example: three messages and blocks
            // numbered (3,1), (3,2) and (2,5) give message 3, statement 3; with no matching block
            // the statement number is 1.
            EntityEnumeration enumerator = ((Container) parent).childEntities();
			while (enumerator.hasMoreElements())
			{
				Entity ent = ((Entity) enumerator.next());
				if ("Conditional Block".Equals(
					((Element)ent).getUniqueName().getMetaclass()))
				{
					// Convert.ToInt32 turns a null string into 0 and throws FormatException on
					// non-numeric text.
					int currMsgNum = Convert.ToInt32(ent.getPropertyValue("OrderNumber"));
					int currStmtOrderNum = Convert.ToInt32(ent.getPropertyValue("StmtOrderNumber"));
					if (currMsgNum == msgOrderNum && currStmtOrderNum > stmtOrderNum)
					{
						stmtOrderNum = currStmtOrderNum;
					}
				}
            
			}
			stmtOrderNum = stmtOrderNum + 1;
		}
	}
}
