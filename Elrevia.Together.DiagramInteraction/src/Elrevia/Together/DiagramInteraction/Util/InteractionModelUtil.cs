using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Extension.Cache;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Model.Utils.Batch;

namespace Elrevia.Together.DiagramInteraction.Util
{
	public class InteractionModelUtil
	{
		/// <summary>
		/// Maps each copied message's old UIN to its copy's UIN. It is created lazily by
		/// addUIDPairToCache, filled by every nested CopyMessage, read by UpdateBranchAnchorUID,
		/// and set back to null at the end of each outer copy. Being static, it is one table shared
		/// by every caller in the process.
		/// </summary>
		private static Hashtable uidPairsCache;

		/// <summary>
		/// Looks only at direct children, so messages sent from inside a conditional block or from
		/// a branched activation do not count.
		/// </summary>
		public static bool HasOutgoingMessages(Entity parent)
		{
			EntityEnumeration ents = parent.childEntities();
			while(ents.hasMoreElements())
			{
				Entity entity = ents.next();
				if ("Message Link".Equals(entity.getUniqueName().getMetaclass()))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Same scan as HasOutgoingMessages, but a message counts only when it carries a
		/// ChainNumber property, whatever its value.
		/// </summary>
		public static bool HasOutgoingChainMessages(Entity parent)
		{
			EntityEnumeration ents = parent.childEntities();
			while(ents.hasMoreElements())
			{
				Entity entity = ents.next();
				if ("Message Link".Equals(entity.getUniqueName().getMetaclass()) && IsChainMessage(entity))
					return true;
			}
			return false;
		}

		/// <summary>
		/// For a message link the search runs over its destination activation's direct children;
		/// for anything else it runs over the given entity's own children. Return links nested in
		/// conditional blocks are not found.
		/// </summary>
		public static bool HasReturnLink(Entity subj)
		{
			string metaclass = subj.getUniqueName().getMetaclass();
			Entity entity = null;
			if("Message Link".Equals(metaclass))
			{
				if(((Link) subj).Destination is Entity)
					entity = (Entity) ((Link) subj).Destination;
			}
			else
			{
				entity = subj;
			}
			EntityEnumeration ents = entity.childEntities();
			while(ents.hasMoreElements())
			{
				Entity child = ents.next();
				if("Return Link".Equals(child.getUniqueName().getMetaclass()))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Reference form of the lookup above: a message link is replaced by its destination
		/// reference, and only that reference's direct child references are checked for a Return
		/// Link.
		/// </summary>
		public static bool HasReturnLink(Reference subj)
		{
			string metaclass = subj.getUniqueName().getMetaclass();
			Reference entity = null;
			if("Message Link".Equals(metaclass))
			{
				if((subj).Destination is Reference)
					entity = (Reference) (subj).Destination;
			}
			else
			{
				entity = subj;
			}
			ReferenceEnumeration references = entity.references();
			while(references.hasMoreElements())
			{
				Reference r = references.next();
				if("Return Link".Equals(r.getUniqueName().getMetaclass()))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The source of a return link is the activation it leaves, so GetPredecessorMessage
		/// resolves that activation through its Predecessor_Id (or a conditional block through its
		/// parent) to the message that opened it. A null source gives null.
		/// </summary>
		public static Reference GetMessageForReturn(Reference ret)
		{
			Reference source = (ret).Source as Reference;
			return GetPredecessorMessage(source);
		}

		/// <summary>
		/// Same target choice as HasReturnLink(Entity), but returns the first matching Return Link
		/// child, or null when there is none.
		/// </summary>
		public static Entity FindReturnLink(Entity subj)
		{
			string metaclass = subj.getUniqueName().getMetaclass();
			Entity entity = null;
			if("Message Link".Equals(metaclass))
			{
				if(((Link) subj).Destination is Entity)
					entity = (Entity) ((Link) subj).Destination;
			}
			else
			{
				entity = subj;
			}
			EntityEnumeration ents = entity.childEntities();
			while(ents.hasMoreElements())
			{
				Entity child = ents.next();
				if("Return Link".Equals(child.getUniqueName().getMetaclass()))
				{
					return child;
				}
			}
			return null;
		}

		/// <summary>
		/// Reference form: a message link is replaced by its destination reference, and the first
		/// direct child reference whose metaclass is Return Link is returned, else null.
		/// </summary>
		public static Reference FindReturnLink(Reference subj)
		{
			string metaclass = subj.getUniqueName().getMetaclass();
			Reference entity = null;
			if("Message Link".Equals(metaclass))
			{
				if((subj).Destination is Reference)
					entity = (Reference) (subj).Destination;
			}
			else
			{
				entity = subj;
			}
			ReferenceEnumeration references = entity.references();
			while(references.hasMoreElements())
			{
				Reference child = references.next();
				if("Return Link".Equals(child.getUniqueName().getMetaclass()))
				{
					return child;
				}
			}
			return null;
		}

		/// <summary>
		/// A missing ChainNumber gives 0, which GetMessageSequenceNumber then prepends as the chain
		/// part; a value that is not an integer makes Convert.ToInt32 throw FormatException.
		/// </summary>
		public static int GetChainNumber(Entity message)
		{
			string chainNum = message. getPropertyValue("ChainNumber");
			if (chainNum != null)
				return Convert.ToInt32(chainNum) ;
			else 
				return 0;
		}

		/// <summary>
		/// Resolves the chain number by walking upward. A message link with its own ChainNumber
		/// returns it; one without it asks its source activation. A conditional block asks its
		/// parent. An activation asks the message named by Predecessor_Id, or else its first
		/// Message Link. For example, a message with no ChainNumber sent from an activation whose
		/// Predecessor_Id points to a message holding "3" returns 3. Any other metaclass, or an
		/// activation with neither, gives -1.
		/// </summary>
		public static int GetChainNumber(Reference subj)
		{
			string metaclass = subj.getUniqueName().getMetaclass();
			switch(metaclass)
			{
				case "Message Link":
					string num = subj.getPropertyValue("ChainNumber");
					if(num != null)
						return Convert.ToInt32(num);
					Reference source = (subj).Source as Reference;
					return GetChainNumber(source);
				case "Conditional Block":
					return GetChainNumber(subj.getParentReference());
				case "Activation":
					object predecessorUin = subj.getObjectPropertyValue("Predecessor_Id");
					if (predecessorUin != null)
					{
						// Predecessor_Id is unboxed as an int and resolved through the global
						// ModelAccess instance, unlike GetPredecessorMessage(Reference), which
						// uses the reference's own model.
						Reference r = Elrevia.Together.OpenAPI3.Model.Elements.ModelAccess.getInstance().findElement((int) predecessorUin) as Reference;
						return GetChainNumber(r);
					}
					ReferenceEnumeration enumRef = subj.references();
					while (enumRef.hasMoreElements())
					{
						Reference next = enumRef.next();
						if ("Message Link".Equals(next.getUniqueName().getMetaclass()))
						{
							// Convert.ToInt32 turns a null string into 0, so an activation whose
							// first message has no ChainNumber yields 0 here rather than -1.
							return Convert.ToInt32(next.getPropertyValue("ChainNumber"));
						}
					}
					break;
			}
			return -1;
		}

		/// <summary>
		/// Unlike GetChainNumber(Reference), this never walks to the source activation; a message
		/// without ChainNumber simply gives 0.
		/// </summary>
		public static int GetMessageChainNumber(Reference message)
		{
			string chainNum = message.getPropertyValue("ChainNumber");
			if (chainNum == null)
				return 0;
			return Convert.ToInt32(chainNum) ;
		}

		/// <summary>
		/// Parses the string form; a missing OrderNumber gives 0, which GetMessageSequenceNumber
		/// reads as "use the chain number instead".
		/// </summary>
		public static int GetOrderNumber(Entity subj)
		{
			string orderNum = subj.getPropertyValue("OrderNumber");
			if (orderNum != null)
				return Convert.ToInt32(orderNum);
			else
				return 0;
		}

		/// <summary>
		/// The reference form reads the object value and unboxes it as an int, so a stored string
		/// or other type throws InvalidCastException rather than being parsed.
		/// </summary>
		public static int GetOrderNumber(Reference subj)
		{
			object orderNum = subj.getObjectPropertyValue("OrderNumber");
			if (orderNum == null)
				return 0;
			else
				return (int) orderNum;
		}

		/// <summary>
		/// Goes through GetPropertyValueAsInteger, so a missing StmtOrderNumber gives -1 here,
		/// while the reference overload below gives 0.
		/// </summary>
		public static int GetStmtOrderNumber(Entity stmt)
		{
			return GetPropertyValueAsInteger(stmt, "StmtOrderNumber");
		}

		public static int GetStmtOrderNumber(Reference stmt)
		{
			object sno = stmt.getObjectPropertyValue("StmtOrderNumber");
			if (sno == null)
				return 0;
			else
				return (int) sno;
		}

		/// <summary>
		/// For a message link this recurses on the source activation, so the result is the message
		/// that called the activation this message leaves, not the message itself. A block defers
		/// to its parent, and an activation resolves its PredecessorUin string. Any other
		/// metaclass, such as Object, gives null, which ends the sequence-number walks.
		/// </summary>
		public static Entity GetPredecessorMessage(Entity entity)
		{
			string metaclass = entity.getUniqueName().getMetaclass();
			switch(metaclass)
			{
				case "Message Link" :
					return GetPredecessorMessage(((Link) entity).Source as Entity);
				case "Conditional Block" :
					return GetPredecessorMessage(((Entity) entity).getParent());
				case "Activation" :
					String predecessorUin = entity.getPropertyValue("PredecessorUin");
					if (predecessorUin == null)
						return null;
					return Elrevia.Together.OpenAPI3.Model.Elements.ModelAccess.getInstance().findElement(predecessorUin) as Entity;
			}
			return null;
		}

		/// <summary>
		/// Null-safe, unlike the entity form. A message link follows its own Predecessor_Id when
		/// set, otherwise its source activation; activations use Predecessor_Id as an int ID looked
		/// up in the reference's model.
		/// </summary>
		public static Reference GetPredecessorMessage(Reference reference)
		{
			if (reference == null)
				return null;
			string metaclass = reference.getUniqueName().getMetaclass();
			switch(metaclass)
			{
				case "Message Link" :
					object predecessorId = reference.getObjectPropertyValue("Predecessor_Id");
					if (predecessorId == null)
						return GetPredecessorMessage((reference).Source as Reference);
					return reference.getModel().findElement((int) predecessorId) as Reference;
				case "Conditional Block" :
					return GetPredecessorMessage(reference.getParentReference());
				case "Activation" :
					predecessorId = reference.getObjectPropertyValue("Predecessor_Id");
					if (predecessorId == null)
						return null;
					return reference.getModel().findElement((int) predecessorId) as Reference;
			}
			return null;
		}

		/// <summary>
		/// Takes exactly one step up, where GetPredecessorMessage keeps going: a message gives its
		/// source activation, a block its parent, and an activation the message named by
		/// PredecessorUin. Alternating calls therefore walk activation, message, activation and so
		/// on.
		/// </summary>
		public static Entity GetPredecessor(Entity entity)
		{
			string metaclass = entity.getUniqueName().getMetaclass();
			switch(metaclass)
			{
				case "Message Link" :
					return ((Link) entity).Source as Entity;
				case "Conditional Block" :
					return entity.getParent();
				case "Activation" :
					String predecessorUin = entity.getPropertyValue("PredecessorUin");
					if (predecessorUin == null)
						return null;
					return Elrevia.Together.OpenAPI3.Model.Elements.ModelAccess.getInstance().findElement(predecessorUin) as Entity;
			}
			return null;
		}

		/// <summary>
		/// Only activations can lack a predecessor; every other metaclass, an Object included,
		/// reports true even though GetPredecessor gives null for it.
		/// </summary>
		public static bool HasPredecessor(Entity subj)
		{
			if ("Activation".Equals(subj.getUniqueName().getMetaclass()))
			{
				string predecessor = subj.getPropertyValue("PredecessorUin");
				return predecessor != null;
			}
			return true;
		}

		/// <summary>
		/// Reference form of the rule above; activations are tested on the Predecessor_Id object
		/// property rather than the PredecessorUin string.
		/// </summary>
		public static bool HasPredecessor(Reference activation)
		{
			if ("Activation".Equals(activation.getUniqueName().getMetaclass()))
			{
				object predecessor = activation.getObjectPropertyValue("Predecessor_Id");
				return predecessor != null;
			}
			return true;
		}

		/// <summary>
		/// Counts messages collected deeply, so blocks and branched activations are included: two
		/// direct messages plus one inside a block give 4.
		/// </summary>
		public static int GetActivationMessageNumber(Entity activ)
		{
			return CollectMessagesFromActivation(activ).Count + 1;
		}

		/// <summary>
		/// Builds a pre-order list: each block is followed by its nested blocks when recursively is
		/// true. Only blocks reached through blocks are entered, never message destinations.
		/// </summary>
		public static IList GetActivationStatementBlocks(Entity activation, bool recursively)
		{
			ArrayList stmts = new ArrayList();
			EntityEnumeration ents = activation.childEntities();
			while(ents.hasMoreElements())
			{
				Entity child = ents.next();
				if ("Conditional Block".Equals(child.getUniqueName().getMetaclass()))
				{
					stmts.Add(child);
					if (recursively)
						stmts.AddRange(GetActivationStatementBlocks(child,true));
				}
			}
			return stmts;
		}

		/// <summary>
		/// Reference form with the same pre-order, walking child references instead of child
		/// entities.
		/// </summary>
		public static IList GetActivationStatementBlocks(Reference activation, bool recursively)
		{
			ArrayList stmts = new ArrayList();
			ReferenceEnumeration refs = activation.references();
			while(refs.hasMoreElements())
			{
				Reference child = refs.next();
				if ("Conditional Block".Equals(child.getUniqueName().getMetaclass()))
				{
					stmts.Add(child);
					if (recursively)
						stmts.AddRange(GetActivationStatementBlocks(child,true));
				}
			}
			return stmts;
		}

		/// <summary>
		/// Chain messages are the messages that leave root activations, meaning those without a
		/// predecessor, on each Object of the diagram; objects that lie on no diagram have none.
		/// </summary>
		public static IList GetChainMessages(ReferenceCollection refColl)
		{
			// A null collection gives an empty list. Only the diagram's direct Object children and
			// their direct activations are scanned, and the result follows enumeration order, not
			// ChainNumber order.
			IList msgs = new ArrayList();
			if (refColl == null)
				return msgs;
			EntityEnumeration children = refColl.childEntities();
			while(children.hasMoreElements())
			{
				Entity child = children.next();
				string metaclass = child.getUniqueName().getMetaclass();
				if ("Object".Equals(metaclass))
				{
					EntityEnumeration subChildren = child.childEntities();
					while(subChildren.hasMoreElements())
					{
						Entity subChild = subChildren.next();
						string subMetaclass = subChild.getUniqueName().getMetaclass();
						if ("Activation".Equals(subMetaclass))
						{
							if (!HasPredecessor(subChild))
							{
								EntityEnumeration subSubChildren = subChild.childEntities();
								while (subSubChildren.hasMoreElements())
								{
									Entity f = subSubChildren.next();
									string metaclass2 = f.getUniqueName().getMetaclass();
									if ("Message Link".Equals(metaclass2))
									{
										msgs.Add(f);
									}
								}
							}
						}
					}
				}
			}
			return msgs;
		}

		/// <summary>
		/// Shifts every chain message whose ChainNumber is at or above fromNumber by one, then
		/// walks the tree under its destination. For chains 1, 2, 3 with fromNumber 2 and inc true,
		/// the result is 1, 3, 4; with inc false, 1, 1, 2.
		/// </summary>
		public static void ValidateMessageChainNumbers(ReferenceCollection refColl, int fromNumber, bool inc)
		{
			IList msgLinks = GetChainMessages(refColl);
			foreach(Entity msg in msgLinks)
			{
				// A chain message without ChainNumber reads as 0 through Convert.ToInt32(null), so
				// it shifts only when fromNumber is 0 or less.
				int chainNumber = Convert.ToInt32(msg.getPropertyValue("ChainNumber"));
				if (chainNumber >= fromNumber)
				{
					chainNumber = (inc ? chainNumber + 1 : chainNumber - 1);
					msg.setPropertyValue("ChainNumber", chainNumber.ToString());
					UpdateMessageOrderNumbers(((Link) msg).Destination as Entity);
				}
			}
		}

		/// <summary>
		/// Works on the anchor when the activation is branched, because the anchor's collection
		/// also takes in its branched activations' messages. For orders 1, 2, 3 with fromNumber 3
		/// and inc true, the result is 1, 2, 4, and each shifted message's subtree is walked.
		/// </summary>
		public static void ValidateMessageOrderNumbers(Entity activ, int fromNumber, bool inc)
		{
			object prop = activ.getObjectPropertyValue("Anchor_Activation");
			if(prop != null)
			{
				int anchorId = (int) prop;
				activ = Elrevia.Together.OpenAPI3.Model.Elements.ModelAccess.getInstance().findElement(anchorId) as Entity;
			}
			// Lets a conditional block or other nested element be passed in: the walk climbs
			// parents until it reaches the enclosing activation.
			while (!"Activation".Equals(activ.getUniqueName().getMetaclass()))
			{
				activ = activ.getParent();
			}
			IList msgLinks = CollectMessagesFromActivation(activ);
			foreach(Entity msg in msgLinks)
			{
				int orderNumber = GetOrderNumber(msg);
				if (orderNumber >= fromNumber)
				{
					orderNumber = orderNumber + (inc ? 1 : -1);
					msg.setPropertyValue("OrderNumber", orderNumber.ToString());
					Entity nextActiv = ((Link) msg).Destination as Entity;
					UpdateMessageOrderNumbers(nextActiv);
				}
			}
		}

		/// <summary>
		/// Only blocks flagged Affected_By_Inserted_Message move, by one in either direction, and
		/// the flag is cleared, so a second call does not shift the same block again.
		/// </summary>
		public static void ValidateStatementOrderNumbers(Entity activ, bool inc)
		{
			while (!"Activation".Equals(activ.getUniqueName().getMetaclass()))
			{
				activ = activ.getParent();
			}
			IList stmts = GetActivationStatementBlocks(activ,true);
			foreach (Entity stmt in stmts)
			{
				object affected = stmt.getObjectPropertyValue("Affected_By_Inserted_Message");
				if (affected != null)
				{
					int orderNumber = Convert.ToInt32(stmt.getPropertyValue("OrderNumber"));
					orderNumber = orderNumber + (inc ? 1 : -1);
					stmt.setPropertyValue("OrderNumber", orderNumber.ToString());
					stmt.setObjectPropertyValue("Affected_By_Inserted_Message", null);
				}
			}

		}

		/// <summary>
		/// Only decrements: every block, nested ones included, whose whole part of OrderNumber is
		/// at least fromNum moves down by one.
		/// </summary>
		public static void ValidateStatementOrderNumbers(Entity activ, int fromNum)
		{
			object prop = activ.getObjectPropertyValue("Anchor_Activation");
			if (prop != null)
				activ = Elrevia.Together.OpenAPI3.Model.Elements.ModelAccess.getInstance().findElement((int) prop) as Entity;
			while (!"Activation".Equals(activ.getUniqueName().getMetaclass()))
			{
				activ = activ.getParent();
			}
			IList stmts = GetActivationStatementBlocks(activ,true);
			
			foreach (Entity stmt in stmts)
			{
				// OrderNumber is parsed as a float so that a value such as "2.5" is accepted; with
				// fromNum 2 it floors to 2 and becomes 1.5.
				float orderNumber = Convert.ToSingle(stmt.getPropertyValue("OrderNumber"));
				if (Math.Floor(orderNumber) >= fromNum)
				{
					orderNumber = orderNumber - 1;
					stmt.setPropertyValue("OrderNumber", orderNumber.ToString());
				}
			}
		}

		/// <summary>
		/// Renumbers the siblings of the activation under its parent. The given activation is
		/// skipped so that it keeps the number it was just given. With siblings 1, 2, 3 and a new
		/// one holding 2, fromNum 2 and inc true give 1, 3, 4 for the old ones.
		/// </summary>
		public static void ValidateActivationOrderNumbers(Entity activation, int fromNum, bool inc)
		{
			Entity parent = activation.getParent();
			EntityEnumeration ents = parent.childEntities();
			while(ents.hasMoreElements())
			{
				Entity child = ents.next();
				if ("Activation".Equals(child.getUniqueName().getMetaclass()))
				{
					int orderNumber = Convert.ToInt32(child.getPropertyValue("OrderNumber"));
					if (activation != child && orderNumber >= fromNum)
					{
						orderNumber = (inc ? orderNumber + 1 : orderNumber - 1);
						child.setPropertyValue("OrderNumber", orderNumber.ToString());
					}
				}
			}
		}

		/// <summary>
		/// Walks the whole call tree under the activation: each collected message has its
		/// OrderNumber written back with its present value, then the walk continues into that
		/// message's destination activation. It ends at activations that send nothing.
		/// </summary>
		public static void UpdateMessageOrderNumbers(Entity activ)
		{
			IList toValidate = CollectMessagesFromActivation(activ);
			foreach (Entity msg in toValidate)
			{
				string orderNumber = msg.getPropertyValue("OrderNumber");
				msg.setPropertyValue("OrderNumber", orderNumber);
				Entity nextActiv = ((Link) msg).Destination as Entity;
				UpdateMessageOrderNumbers(nextActiv);
			}
		}

		/// <summary>
		/// Gives -1 both for a null element and for a missing property, so callers cannot tell the
		/// two apart; a stored value that is not a boxed int throws InvalidCastException.
		/// </summary>
		public static int GetObjectPropertyValueAsInteger(Element element, string propName)
		{
			int retVal = -1;
			if (element != null)
			{
				object prop = element.getObjectPropertyValue(propName);
				if (prop != null)
				{
					retVal = (int)prop;
				}
			}
			return retVal;
		}

		/// <summary>
		/// String counterpart of the method above: a null element or missing property gives -1, and
		/// a non-numeric value throws FormatException.
		/// </summary>
		public static int GetPropertyValueAsInteger(Element element, string propName)
		{
			int retVal = -1;
			if (element != null)
			{
				string prop = element.getPropertyValue(propName);
				if (prop != null)
				{
					retVal = Convert.ToInt32(prop);
				}
			}
			return retVal;
		}

		/// <summary>
		/// A null element or missing property gives false; a stored value must be a boxed bool.
		/// </summary>
		public static bool GetObjectPropertyValueAsBoolean(Entity element, string propName)
		{
			bool retVal = false;
			if (element != null)
			{
				object prop = element.getObjectPropertyValue(propName);
				if (prop != null)
				{
					retVal = (bool) prop;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Gives the diagram's stored chain list or null. FindMessageWithSequenceNumber indexes it
		/// as chainNumber - 1, and FindPreviousForBranch walks it backwards.
		/// </summary>
		public static IList GetChainSequence(ReferenceCollection refColl)
		{
			return refColl.getObjectPropertyValue("Chain_Sequence") as IList;
		}

		/// <summary>
		/// A reference is mapped to its entity, an entity is returned as is, and any other element
		/// type gives null.
		/// </summary>
		public static Entity GetEntity(Element element)
		{
			if (element == null)
				return null;
			if (element is Reference)
				return ((Reference) element).getEntity();
			return element as Entity;
		}

		/// <summary>
		/// Collects messages in both directions. collabLink is assigned only when a link is found,
		/// so the caller's value survives otherwise; linkFound is not reset between the calls, so
		/// if only the first direction has a link it is written twice, and if both do, the second
		/// wins.
		/// </summary>
		public static IList CollectMessagesBetweenObjects(Entity obj1, Entity obj2, ref Entity collabLink)
		{
			ArrayList retVal = new ArrayList();
			Entity linkFound = null;
			retVal.AddRange(CollectMessagesToObject(obj1, obj2, ref linkFound));
			if (linkFound != null) collabLink = linkFound;
			retVal.AddRange(CollectMessagesToObject(obj2, obj1, ref linkFound));
			if (linkFound != null) collabLink = linkFound;
			return retVal;
		}

		/// <summary>
		/// Recurses through activations and conditional blocks, skipping deleted children. A
		/// message is kept when the Object enclosing its destination is the very same entity as
		/// dest. A Collaboration Link aimed at dest is reported through collabLink. Branched
		/// activations are not followed here.
		/// </summary>
		public static IList CollectMessagesToObject(Entity source, Entity dest, ref Entity collabLink)
		{
			ArrayList retVal = new ArrayList();
			EntityEnumeration ents = source.childEntities();
			while(ents.hasMoreElements())
			{
				Entity entity = ents.next();
				if (entity.isDeleted())
					continue;
				string metaclass = entity.getUniqueName().getMetaclass();
				switch(metaclass)
				{
					case "Message Link":
						Entity dependOn = ((Link) entity).Destination as Entity;
						if(dependOn == null)
							continue;
						Entity dependOnParent = ModelSearchHelper.FindParentByMetaclass(dependOn, "Object");
						if(dependOnParent != dest)
							continue;
						retVal.Add(entity);
						break;
					case "Activation":
						retVal.AddRange(CollectMessagesToObject(entity, dest, ref collabLink));
						break;
					case "Conditional Block":
						retVal.AddRange(CollectMessagesToObject(entity, dest, ref collabLink));
						break;
					case "Collaboration Link":
						Entity dependant = ((Link) entity).Destination as Entity;
						if (dependant == dest)
							collabLink = entity;
						break;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Gathers incoming calls: for every activation below subj, nested ones and those inside
		/// blocks included, it adds the message that opened it. A root activation has no
		/// predecessor, so it contributes a null entry to the list.
		/// </summary>
		public static IList CollectMessagesToObject(Entity subj)
		{
			ArrayList retVal = new ArrayList();
			EntityEnumeration ents = subj.childEntities();
			while(ents.hasMoreElements())
			{
				Entity child = ents.next();
				string metaclass = child.getUniqueName().getMetaclass();
				switch(metaclass)
				{
					case "Activation":
						Entity pred = GetPredecessorMessage(child);
						retVal.Add(pred);
						retVal.AddRange(CollectMessagesToObject(child));
						break;
					case "Conditional Block":
						retVal.AddRange(CollectMessagesToObject(child));
						break;
				}
			}
			return retVal;
		}

		public static IList CollectMessagesFromActivation(Entity srcActiv)
		{
			return CollectMessagesFromActivation(srcActiv, true);
		}


		/// <summary>
		/// Collects the activation's own outgoing messages, not those of the activations they call.
		/// Blocks are entered only when deep is true, and messages come in enumeration order
		/// followed by those of branched activations.
		/// </summary>
		public static IList CollectMessagesFromActivation(Entity srcActiv, bool deep)
		{
			ArrayList retVal = new ArrayList();
			EntityEnumeration ents = srcActiv.childEntities();
			while(ents.hasMoreElements())
			{
				Entity child = ents.next();
				string metaclass = child.getUniqueName().getMetaclass();
				switch(metaclass)
				{
					case "Message Link":
						retVal.Add(child);
						break;
					case "Conditional Block":
						if (deep)
						{
							// The recursion uses the one-argument overload, which is deep, so once
							// deep is true every nested block level is walked.
							IList childMessages = CollectMessagesFromActivation(child);
							retVal.AddRange(childMessages);
						}
						break;
				}
			}
			// Branched activations are appended whether or not deep is set, so even a shallow
			// collection includes their messages.
			IList branchedActivations = srcActiv.getObjectPropertyValue("Branched_Activations") as IList;
			if (branchedActivations != null)
			{
				foreach(Entity one in branchedActivations)
				{
					retVal.AddRange(CollectMessagesFromActivation(one));
				}
			}
			return retVal;
		}

		public static IList CollectMessagesFromActivation(Reference srcActiv)
		{
			return CollectMessagesFromActivation(srcActiv, true);
		}


		/// <summary>
		/// Reference form of the collection above. Branched activations are stored on the entity,
		/// so each is mapped back to this diagram's reference; one with no reference here is
		/// skipped.
		/// </summary>
		public static IList CollectMessagesFromActivation(Reference srcActiv, bool deep)
		{
			ArrayList retVal = new ArrayList();
			ReferenceEnumeration refs = srcActiv.references();
			while(refs.hasMoreElements())
			{
				Reference child = refs.next();
				string metaclass = child.getUniqueName().getMetaclass();
				switch(metaclass)
				{
					case "Message Link":
						retVal.Add(child);
						break;
					case "Conditional Block":
						if (deep)
						{
							IList childMessages = CollectMessagesFromActivation(child);
							retVal.AddRange(childMessages);
						}
						break;
				}
			}
			IList branchedActivations = srcActiv.getEntity().getObjectPropertyValue("Branched_Activations") as IList;
			if (branchedActivations != null)
			{
				ReferenceCollection refColl = srcActiv.getReferenceCollection();
				foreach (Entity one in branchedActivations)
				{
					// FindReferenceForOrigin can give null when the branched activation has no
					// reference on this diagram, which is why the result is tested before
					// recursing.
					Reference reff = refColl.FindReferenceForOrigin(one);
					if (reff != null) retVal.AddRange(CollectMessagesFromActivation(reff));
				}
			}
			return retVal;
		}

		public static IList CollectStatementsOnParent(Entity parent)
		{
			return CollectStatementsOnParent(parent, false);
		}

		/// <summary>
		/// Same pre-order walk as GetActivationStatementBlocks(Entity, bool), applied to any
		/// parent; the one-argument overload is not recursive.
		/// </summary>
		public static IList CollectStatementsOnParent(Entity parent, bool deep)
		{
			ArrayList stmts = new ArrayList();
			EntityEnumeration ents = parent.childEntities();
			while(ents.hasMoreElements())
			{
				Entity child = ents.next();
				if ("Conditional Block".Equals(child.getUniqueName().getMetaclass()))
				{
					stmts.Add(child);
					if (deep)
						stmts.AddRange(CollectStatementsOnParent(child,true));
				}
			}
			return stmts;
		}

		/// <summary>
		/// Unlike CollectMessagesFromActivation, this also enters nested activations, so starting
		/// from an Object it gathers every message sent anywhere on that lifeline, branched
		/// activations at each level included.
		/// </summary>
		public static IList CollectMessagesFromParent(Entity subj)
		{
			ArrayList retVal = new ArrayList();
			EntityEnumeration ents = subj.childEntities();
			while(ents.hasMoreElements())
			{
				Entity child = ents.next();
				string metaclass = child.getUniqueName().getMetaclass();
				switch(metaclass)
				{
					case "Message Link":
						retVal.Add(child);
						break;
					case "Activation":
					case "Conditional Block":
						retVal.AddRange(CollectMessagesFromParent(child));
						break;
				}
			}
			IList branchedActivations = subj.getObjectPropertyValue("Branched_Activations") as IList;
			if (branchedActivations != null)
			{
				foreach(Entity one in branchedActivations)
				{
					retVal.AddRange(CollectMessagesFromParent(one));
				}
			}
			return retVal;
		}

		public static IList CollectSortedMessagesFromActivation(Entity srcActiv)
		{
			return CollectSortedMessagesFromActivation(srcActiv, true);
		}

		/// <summary>
		/// CollectMessagesFromActivation always builds an ArrayList, so the cast succeeds. Sorting
		/// runs after the branched activations' messages were appended, so they are placed among
		/// the activation's own messages by the sorter rather than left at the end.
		/// </summary>
		public static IList CollectSortedMessagesFromActivation(Entity srcActiv, bool deep)
		{
			ArrayList result = CollectMessagesFromActivation(srcActiv, deep) as ArrayList;
			result.Sort(new OrderSorter());
			return result;
		}

		public static IList CollectSortedMessagesFromActivation(Reference srcActiv)
		{
			return CollectSortedMessagesFromActivation(srcActiv, true);
		}

		/// <summary>
		/// Reference form; it sorts with RefOrderSorter because the list holds references rather
		/// than entities.
		/// </summary>
		public static IList CollectSortedMessagesFromActivation(Reference srcActiv, bool deep)
		{
			ArrayList result = CollectMessagesFromActivation(srcActiv, deep) as ArrayList;
			result.Sort(new RefOrderSorter());
			return result;
		}

		/// <summary>
		/// Looks for an activation numbered exactly 1 and stops there; if no direct activation
		/// carries 1, the result is null.
		/// </summary>
		public static Entity FindFirstObjectActivation(Entity objectus)
		{
			Entity firstActiv = null;
			EntityEnumeration ents = objectus.childEntities();
			while(ents.hasMoreElements())
			{
				Entity child = ents.next();
				if ("Activation".Equals(child.getUniqueName().getMetaclass()))
				{
					int orderNum = GetOrderNumber(child);
					if (orderNum == 1)
					{
						firstActiv = child;
						break;
					}
				}
			}
			return firstActiv;
		}

		/// <summary>
		/// Keeps the activation with the highest OrderNumber; on ties the first one found stays,
		/// and activations numbered 0 or below are never chosen, so all-zero numbering gives null.
		/// </summary>
		public static Entity FindLastObjectActivation(Entity objectus)
		{
			Entity firstActiv = null;
			int maxOrder = 0;
			EntityEnumeration ents = objectus.childEntities();
			while(ents.hasMoreElements())
			{
				Entity child = ents.next();
				if ("Activation".Equals(child.getUniqueName().getMetaclass()))
				{
					int orderNum = GetOrderNumber(child);
					if (orderNum > maxOrder)
					{
						firstActiv = child;
						maxOrder = orderNum;
					}
				}
			}
			return firstActiv;
		}
		
		/// <summary>
		/// Sequences compare part by part; a sequence that is the start of another sorts first. For
		/// example, [1,1] comes before [3], [1] before [1,1], and [1,2] before [1,3].
		/// </summary>
		public static int CompareSequenceNumbers(int[] first, int[] second)
		{
			for (int i = 0; i < first.Length && i < second.Length; i++)
			{
				if (first[i] != second[i])
				{
					if (first[i] >= second[i])
						return 1;
					else
						return -1;
				}
			}
			// All shared positions matched, so length decides and the shorter sequence, being a
			// prefix, sorts first. Two empty arrays compare as 0.
			if (first.Length < second.Length)
				return -1;
			if (first.Length > second.Length)
				return 1;
			return 0;
		}

		/// <summary>
		/// Builds the dotted number from the innermost level outward: each message on the
		/// predecessor walk prepends its OrderNumber, or its ChainNumber when OrderNumber is 0. For
		/// example, a message with OrderNumber 3 sent from an activation opened by chain message 2
		/// gives [2, 3]; the walk stops when the root activation has no PredecessorUin.
		/// </summary>
		public static int[] GetMessageSequenceNumber(Entity message)
		{
			ArrayList seqNum = new ArrayList();
			for (Entity current = message; current != null; current = GetPredecessorMessage(current))
			{
				int orderNum  = GetOrderNumber(current);
				if (orderNum > 0)
				{
					seqNum.Insert(0,orderNum);
				}
				else
				{
					int chainNum = GetChainNumber(current);
					seqNum.Insert(0,chainNum);
				}
			}
			return (int[])seqNum.ToArray(typeof(int));
		}

		/// <summary>
		/// Same construction over references, but chain parts come from GetMessageChainNumber,
		/// which does not walk to the source, and predecessors come from Predecessor_Id.
		/// </summary>
		public static int[] GetMessageSequenceNumber(Reference message)
		{
			ArrayList seqNum = new ArrayList();
			for (Reference current = message; current != null; current = GetPredecessorMessage(current))
			{
				int orderNum  = GetOrderNumber(current);
				if (orderNum > 0)
				{
					seqNum.Insert(0,orderNum);
				}
				else
				{
					int chainNum = GetMessageChainNumber(current);
					seqNum.Insert(0,chainNum);
				}
			}
			return (int[])seqNum.ToArray(typeof(int));
		}

		/// <summary>
		/// Joins the parts with dots, so [2, 3, 1] becomes "2.3.1"; a message with no levels gives
		/// an empty string.
		/// </summary>
		public static string GetMessageSequenceNumberAsString(Reference message)
		{
			int[] seqNum = GetMessageSequenceNumber(message);
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < seqNum.Length; i++)
			{
				sb.Append(seqNum[i]);
				if (i+1 < seqNum.Length)
					sb.Append(".");
			}
			return sb.ToString();
		}

		/// <summary>
		/// Parses the dotted form, so "2.3.1" becomes [2, 3, 1]. Any part that fails, as in "2..3",
		/// and a null input both end in the catch and give the single-element array [0], which
		/// IsSequenceNumberValid later rejects.
		/// </summary>
		public static int[] ConvertMessageSequenceNumber(string msnAsString)
		{
			string[] msnParts = null;
			int[] msnConv = null;
			try
			{
				msnParts = msnAsString.Split('.');
				if (msnParts.Length > 0)
				{
					msnConv = new int[msnParts.Length];
					for (int i = 0; i < msnConv.Length; i++)
					{
						string part = msnParts[i];
						int partId = Convert.ToInt32(part);
						msnConv[i] = partId;
					}
				}
				else
				{
					msnConv = new int[1]{Convert.ToInt32(msnAsString)};
				}
			}
			catch (Exception)
			{
				msnConv = new int[1];
			}
			return msnConv;
		}

		/// <summary>
		/// With checkSelf false the child is never returned, even when it has the wanted metaclass;
		/// the search then starts at its ancestors.
		/// </summary>
		public static Entity FindParentByMetaclass(Entity child, string metaclass, bool checkSelf)
		{
			if (checkSelf && metaclass == child.getUniqueName().getMetaclass())
				return child;
			else
			{
				Entity targetParent = ModelSearchHelper.FindParentByMetaclass(child, metaclass);
				return targetParent;
			}
		}

		/// <summary>
		/// Reference form; the metaclass argument must be non-null here because Equals is called on
		/// it.
		/// </summary>
		public static Reference FindParentByMetaclass(Reference child, string metaclass, bool checkSelf)
		{
			if (checkSelf && metaclass.Equals(child.getUniqueName().getMetaclass()))
				return child;
			else
			{
				Reference targetParent = ModelSearchHelper.FindParentReferenceByMetaclass(child, metaclass);
				return targetParent;
			}
		}

		/// <summary>
		/// The second direction is checked only when the first finds nothing.
		/// </summary>
		public static bool CheckForCollaborationLink(Entity clientObject, Entity supplierObject)
		{
			bool exists = CheckForCollaborationLinkInOneDirection(clientObject, supplierObject);
			if (!exists)
				exists = CheckForCollaborationLinkInOneDirection(supplierObject, clientObject);
			return exists;
		}

		/// <summary>
		/// Matches by unique-name ID rather than by object identity, skips deleted links and links
		/// with no destination, and checks only the client's direct children.
		/// </summary>
		public static bool CheckForCollaborationLinkInOneDirection(Entity clientObject, Entity supplierObject)
		{
			int supplierObjectId = supplierObject.getUniqueName().getID();
			EntityEnumeration children = clientObject.childEntities();
			while(children.hasMoreElements())
			{
				Entity entity = children.next();
				if (entity.isDeleted()) continue;
				string metaclass = entity.getUniqueName().getMetaclass();
				if ("Collaboration Link" != metaclass) continue;
				Element dependant = ((Link) entity).Destination;
				if (dependant == null)
					continue;
				if (supplierObjectId == dependant.getUniqueName().getID())
					return true;
			}
			return false;
		}

		/// <summary>
		/// A missing DeleteCategory reads as -1 and gives false; otherwise the bits are tested, so
		/// categories 6 with category 4 gives true (4 &amp; 6 = 4) and category 1 gives false.
		/// </summary>
		public static bool CheckDeleteCategory(Entity entity, int category)
		{
			int categories = GetObjectPropertyValueAsInteger(entity, "DeleteCategory");
			if (categories < 0)
				return false;
			return CheckCategory(category, categories);
		}

		public static bool CheckCategory(int category, int categories)
		{
			return (0 < (category & categories));
		}

		/// <summary>
		/// Builds a copy of the message at the new position and leaves the original in place;
		/// ChangeMessageSequenceNumber deletes it afterwards. A sequence with a zero or negative
		/// part is refused at once.
		/// </summary>
		public static bool ChangeSequenceNumber(Reference message, int[] newSequence)
		{
			if (!IsSequenceNumberValid(newSequence))
				return false;
			ReferenceCollection viewer = ModelSearchHelper.FindParentDiagram(message);
			Entity newMessage = null;
			if (newSequence.Length == 1)
			{
				// The message ends may be activations; the self-check lets an end that is already
				// an Object be used directly. The copy then starts a new chain numbered
				// newSequence[0] from a fresh activation on the source object.
				Reference source = FindParentByMetaclass((message).Source as Reference, "Object", true);
				Reference dest = FindParentByMetaclass((message).Destination as Reference, "Object", true);
				int srcOrder = CalculateOrderNumber(newSequence, source.getEntity());
				int dstOrder = CalculateOrderNumber(newSequence, dest.getEntity());
				newMessage = CopyMessage(message.getEntity(), source.getEntity(), newSequence[0], 0, srcOrder, dstOrder, false, true);
			}
			else
			{
				// For [2, 4, 1] the parent sequence is [2, 4]; the message found there becomes the
				// new parent, and CopyMessage sends the copy from that message's destination
				// activation.
				int[] messageParent = new int[newSequence.Length-1];
				Array.Copy(newSequence,messageParent,messageParent.Length);
				Reference parent = FindMessageWithSequenceNumber(viewer, messageParent);
				// Clamps the last part to one past the parent activation's message count: with two
				// messages there, [2, 4, 5] becomes [2, 4, 3].
				ValidateSequenceNumber(parent, ref newSequence);
				Entity prevMessage = FindPrevMessageWithSameParents(parent.getEntity(), message.getEntity());
				int dstOrder =CalculateOrderNumber(newSequence, prevMessage);
				newMessage = CopyMessage(message.getEntity(), parent.getEntity(), 0, newSequence[newSequence.Length-1], 0, dstOrder, false, true);
			}
			if (newMessage != null)
				((PropertyCache) newMessage).ClearPropertyCache(null);
			return (newMessage != null);
		}

		/// <summary>
		/// Calculates correct order number for supplied message. Correct means the order number that
		/// doesn't exist in all activations that can be source for this message, but it obeys them.
		/// This method calculates max order number available on supplied activation and tests if it is not 
		/// prolonged by one of homologous messages. 
		/// </summary>
		/// <param name="msgSeq">Sequence number under which new message will be placed.</param>
		/// <param name="destActivation">Activation that is destination for this message.</param>
		/// <returns>New order number for supplied message.</returns>
		private static int CalculateOrderNumber(int[] msgSeq, Entity destActivation)
		{
			// Only direct activations with a non-zero OrderNumber take part. Each activation's
			// placement is the sequence number of its opening message (or, for a root activation,
			// of its first sent message). For activations 1 opened at [1] and 2 opened at [3],
			// msgSeq [2] yields 2: activation 1 precedes, activation 2 does not.
			ArrayList activations = new ArrayList();
			EntityEnumeration children = destActivation.childEntities();
			while (children.hasMoreElements())
			{
				Entity sub = children.next();
				string metaclass = sub.getUniqueName().getMetaclass();
				if ("Activation".Equals(metaclass) && GetOrderNumber(sub) != 0)
				{
					activations.Add(sub);
				}
			}
			activations.Sort(new OrderSorter());
			int max = 1;
			foreach (Entity act in activations)
			{
				// The first argument is passed as null; the helper derives the placing message
				// from the activation alone.
				Entity mess = FindPrevMessageWithSameSource(null, act);
				int [] orderSeq = GetMessageSequenceNumber(mess);
				if (CompareSequenceNumbers(msgSeq, orderSeq) > 0)
				{
					int order = GetOrderNumber(act);
					max = order+1;
				}
			}
			return max;
		}

		/// <summary>
		/// Returns the message that opened the activation; a root activation has none, so its first
		/// direct Message Link stands in, and null is returned if it sends nothing.
		/// </summary>
		private static Entity FindPrevMessageWithSameSource(Entity sequenceSource, Entity toBePlaced)
		{
			Entity retVal = GetPredecessorMessage(toBePlaced);
			if (retVal == null)
			{
				EntityEnumeration children = toBePlaced.childEntities();
				while (children.hasMoreElements())
				{
					Entity child = children.next();
					if ("Message Link".Equals(child.getUniqueName().getMetaclass()))
					{
						retVal = child;
						break;
					}
				}
			}
			return retVal;
		}

		private static Entity FindPrevMessageWithSameParents(Entity sequenceSource, Entity toBePlaced)
		{
			// Starts at the sequence message's destination activation and climbs through
			// predecessor messages and their source activations until it reaches an activation on
			// the same Object as toBePlaced's destination. If the chain root is reached first,
			// that destination Object itself is returned.
			Entity seqMsg = ((Link) sequenceSource).Destination as Entity;
			Entity destParent = FindParentByMetaclass(((Link) toBePlaced).Destination as Entity, "Object", false);
			Entity retVal = null;
			for ( ; ; )
			{
				Entity supplierParent = FindParentByMetaclass(seqMsg, "Object", false);
				if (destParent == supplierParent)
					return seqMsg;
				Entity searching = GetPredecessorMessage(seqMsg);
				if (searching == null)
				{
					retVal = destParent;
					break;
				}
				seqMsg = ((Link) searching).Source as Entity;
			}
			return retVal;
		}

		/// <summary>
		/// Changes the array in place: when the last part exceeds the destination activation's deep
		/// message count plus one, it is lowered to that value; 7 with three messages becomes 4.
		/// Smaller values are left as they are.
		/// </summary>
		public static void ValidateSequenceNumber(Reference message, ref int[] sn)
		{
			Reference destinationActivation = (message).Destination as Reference;
			IList messages = CollectSortedMessagesFromActivation(destinationActivation);
			if (sn[sn.Length-1] > messages.Count + 1)
				sn[sn.Length-1] = messages.Count + 1;
		}

		/// <summary>
		/// An empty array passes, since no element fails the test.
		/// </summary>
		public static bool IsSequenceNumberValid(int[] sn)
		{
			for (int i = 0; i < sn.Length; i++)
			{
				if (sn[i] <= 0)
					return false;
			}
			return true;
		}

		/// <summary>
		/// The first part indexes the diagram's chain list, one-based; each further part indexes
		/// the sorted messages of the previous message's destination. For [2, 3] this is the third
		/// sorted message under chain message 2. If an activation on the way sends nothing, the
		/// walk stops and the last message reached is returned.
		/// </summary>
		public static Reference FindMessageWithSequenceNumber(ReferenceCollection diagEntity, int[] seqNum)
		{
			IList chain = GetChainSequence(diagEntity);
			Reference message = chain[seqNum[0]-1] as Reference;
			Reference nextActiv = (message).Destination as Reference;
			if (seqNum.Length > 1)
			{
				for (int i = 1; i < seqNum.Length; i++)
				{
					IList sqlist = CollectSortedMessagesFromActivation(nextActiv);
					if (sqlist == null || sqlist.Count == 0)
						break;
					message = sqlist[seqNum[i]-1] as Reference;
					nextActiv = (message).Destination as Reference;
				}
			}
			return message;
		}

		/// <summary>
		/// Picks the direct activation with the highest OrderNumber, the first one found on ties,
		/// then repeats inside it. The deepest such activation with a predecessor wins; failing
		/// that, the bottom one here is returned if it has a predecessor, else null. Lower-numbered
		/// activations are never tried.
		/// </summary>
		public static Entity GetBottomActivationWithPredecessor(Entity parent)
		{
			Entity bottomActivation = null;
			int bottom = 0;
			EntityEnumeration children = parent.childEntities();
			while(children.hasMoreElements())
			{
				Entity child = children.next();
				string metaclass = child.getUniqueName().getMetaclass();
				if ("Activation".Equals(metaclass))
				{
					if (bottomActivation == null)
					{
						bottomActivation = child;
						bottom = GetOrderNumber(child);
					}
					else
					{
						int orderNum = GetOrderNumber(child);
						if (orderNum > bottom)
						{
							bottomActivation = child;
							bottom = orderNum;
						}
					}
				}
			}
			if (bottomActivation != null)
			{
				Entity child = GetBottomActivationWithPredecessor(bottomActivation);
				if ((child != null) && HasPredecessor(child))
					return child;
				if (HasPredecessor(bottomActivation))
					return bottomActivation;
			}
			return null;
		}

		/// <summary>
		/// Only the presence of ChainNumber is tested; the value is not parsed, so a stored 0 still
		/// counts.
		/// </summary>
		public static bool IsChainMessage(Entity message)
		{
			string chainNum = message.getPropertyValue("ChainNumber");
			return (chainNum != null);
		}

		public static bool IsChainMessage(Reference message)
		{
			string chainNum = message.getPropertyValue("ChainNumber");
			return (chainNum != null);
		}
		
		/// <summary>
		/// A null operation stores an empty Operation and adds no link. Otherwise a Dependency Link
		/// child is created and the given name is stored; earlier Dependency Links are left as they
		/// are, and GetBindedOperation returns whichever is found first.
		/// </summary>
		public static void BindOperation(Entity message, Entity operation, string operationFQN)
		{
			if (operation == null)
			{
				message.setPropertyValue("Operation","");
				return;
			}

			Entity template = TemplateHelper.CreateTemplateForLink(message, operation);
			message.createChildEntity("Dependency Link",template);

			string fqn = operationFQN;
			message.setPropertyValue("Operation",fqn);
		}

		/// <summary>
		/// Returns the destination of the first direct Dependency Link child, or null when there is
		/// none.
		/// </summary>
		public static Element GetBindedOperation(Entity msg)
		{
			EntityEnumeration dependenys = msg.childEntities();
			while(dependenys.hasMoreElements())
			{
				Entity dependency = dependenys.next();
				if ("Dependency Link".Equals(dependency.getUniqueName().getMetaclass()))
				{
					return ((Link)dependency).Destination;
				}
			}
			return null;
		}

		/// <summary>
		/// Same lookup as GetBindedOperation, applied to an object to find its bound class.
		/// </summary>
		public static Element GetBindedClass(Entity obj)
		{
			EntityEnumeration dependenys = obj.childEntities();
			while(dependenys.hasMoreElements())
			{
				Entity dependency = dependenys.next();
				if ("Dependency Link".Equals(dependency.getUniqueName().getMetaclass()))
				{
					return ((Link)dependency).Destination;
				}
			}
			return null;
		}

		/// <summary>
		/// For each direct activation of the object, the message that opened it keeps Creation only
		/// when the activation is numbered 1, and keeps Destruction only when its number is at
		/// least the activation count. With three activations, a Destruction on the message into
		/// activation 2 is removed. Root activations have no opening message and are skipped.
		/// </summary>
		public static void ValidateCreationDestructionProperties(Entity parent)
		{
			ArrayList activations = new ArrayList();
			EntityEnumeration ents = parent.childEntities();
			while(ents.hasMoreElements())
			{
				Entity child = ents.next();
				string metaclass = child.getUniqueName().getMetaclass();
				if ("Activation".Equals(metaclass))
				{
					activations.Add(child);
				}
			}
			foreach(Entity activation in activations)
			{
				int orderNumber = GetOrderNumber(activation);
				Entity incomingMessage = GetPredecessorMessage(activation);
				if (incomingMessage != null)
				{
					string creation = incomingMessage.getPropertyValue("Creation");
					string destruction = incomingMessage.getPropertyValue("Destruction");
					if (creation != null && creation.Equals(bool.TrueString) && orderNumber > 1)
					{
						incomingMessage.setPropertyValue("Creation", null);
					}
					if (destruction != null && destruction.Equals(bool.TrueString) && orderNumber < activations.Count)
					{
						incomingMessage.setPropertyValue("Destruction", null);
					}
				}
			}
		}

		/// <summary>
		/// Renumbers the direct activations 1 to n in sorter order, closing gaps: 2, 5, 9 become 1,
		/// 2, 3. With deep, each activation's own nested activations are renumbered while the list
		/// is being built, before this level is sorted.
		/// </summary>
		public static void RecalculateActivationOrderNumbers(Entity parent, bool deep)
		{
			ArrayList activations = new ArrayList();
			EntityEnumeration ents = parent.childEntities();
			while(ents.hasMoreElements())
			{
				Entity child = ents.next();
				string metaclass = child.getUniqueName().getMetaclass();
				if ("Activation".Equals(metaclass))
				{
					activations.Add(child);
					if (deep)
						RecalculateActivationOrderNumbers(child, true);
				}
			}
			activations.Sort(new OrderSorter());
			int orderNumber = 1;
			foreach(Entity activation in activations)
			{
				activation.setPropertyValue("OrderNumber", orderNumber.ToString());
				orderNumber++;
			}
		}
		
		/// <summary>
		/// Copies everything except the numbering (ChainNumber, OrderNumber, SequenceNumber) and
		/// seq_LinkPoints, which CreateMessage or the model set for the copy and would otherwise be
		/// overwritten. branchingAnchorUid is copied only when saveBranch is true, and Operation is
		/// copied after the loop, and only when present.
		/// </summary>
		public static void CopyMessageProperties(Entity oldMessage, Entity newMessage, bool saveBranch)
		{
			PropertyEnumeration pe = oldMessage.properties();
			while(pe.hasMoreElements())
			{
				Property current = pe.next();
				string name = current.getName();
				if ((name.Equals("branchingAnchorUid") && saveBranch == true) || (!name.Equals("ChainNumber") &&
					!name.Equals("OrderNumber") &&
					!name.Equals("SequenceNumber") &&
					!name.Equals("Operation") &&
					!name.Equals("seq_LinkPoints") &&
					!name.Equals("branchingAnchorUid")))
				{
					newMessage.setPropertyValue(name, current.getValue());
				}
			}
			string fqn = oldMessage.getPropertyValue("Operation");
			if (fqn != null)
			{
				newMessage.setPropertyValue("Operation",fqn);
			}
		}

		public static void CopyMessageDependencyLinks(Entity oldMessage, Entity newMessage)
		{
		}

		/// <summary>
		/// With calcChainInfo the copy becomes a new chain: chain number = current chain count + 1
		/// on newParent's diagram (three chains give 4), order 0, and source and destination
		/// activation orders = next free numbers on newParent and on the destination object.
		/// </summary>
		public static Entity CopyMessage(Entity oldMessage, Entity newParent, bool breakBranch, bool outerCall, bool calcChainInfo)
		{
			if (calcChainInfo)
			{
				int chainNumber = GetAvailableChainNumber(ModelSearchHelper.FindParentDiagram(newParent));
				int orderNumber = GetAvailableActivationOrder(newParent);
				int dstOrder = GetAvailableActivationOrder(FindParentByMetaclass(((Link) oldMessage).Destination as Entity, "Object", true));
				return CopyMessage(oldMessage, newParent, chainNumber, 0, orderNumber, dstOrder, breakBranch, outerCall);
			}
			else
			{
				return CopyMessage(oldMessage, newParent, breakBranch, outerCall);
			}
		}

		/// <summary>
		/// Keeps the old message's chain and order numbers and the OrderNumber of its source and
		/// destination activations.
		/// </summary>
		public static Entity CopyMessage(Entity oldMessage, Entity newParent, bool breakBranch, bool outerCall)
		{
			int orderNumber = GetOrderNumber(oldMessage);
			int chainNumber = GetChainNumber(oldMessage);
			int srcOrder = GetOrderNumber(((Link) oldMessage).Source as Entity);
			int dstOrder = GetOrderNumber(((Link) oldMessage).Destination as Entity);
			return	CopyMessage(oldMessage, newParent, chainNumber, orderNumber, srcOrder, dstOrder, breakBranch, outerCall);
		}

		public static Entity CopyMessage(Entity oldMessage, Entity newParent, int chainNumber, int orderNumber, 
			int srcOrder, int dstOrder, bool breakBranch, bool outerCall)
		{
			// Only the top-level call detaches messages that use the old message as branch anchor;
			// nested copies from CopyActivationChildren pass false and keep branch data for later
			// remapping.
			if (outerCall)
			{
				UnbranchMessagesBranchedWith(oldMessage);
			}
			Entity srcActiv = null;
			string metaclass = newParent.getUniqueName().getMetaclass();
			// newParent may be a message, whose destination activation then sends the copy, or an
			// activation, a block or an Object.
			if("Message Link".Equals(metaclass))
			{
				srcActiv = ((Link) newParent).Destination as Entity;
			}
			else
			{
				// When the new parent is the very activation the old message calls, the copy is
				// placed on that activation's parent instead.
				if ("Activation".Equals(metaclass) && newParent == ((Link) oldMessage).Destination as Entity)
				{
					newParent = newParent.getParent();
					metaclass = newParent.getUniqueName().getMetaclass();
				}
				// Here metaclass holds the kind of the current newParent, including a parent
				// swapped in on the step above.
				if("Object".Equals(metaclass))
				{
					// A message leaving an Object needs a fresh activation at srcOrder.
					// orderNumber is set to 0 so that CreateMessage writes the chain number, which
					// falls back to the old message's own when none was supplied.
					srcActiv = CreateActivation(newParent, srcOrder);
					orderNumber = 0;
					if (chainNumber == 0)
						chainNumber = GetChainNumber(oldMessage);
				}
				else
				{
					srcActiv = newParent;
				}
			}
			Entity destination = FindParentByMetaclass(((Link) oldMessage).Destination as Entity, "Object", true );
			// A nested copy of a branched message gets a new activation beside the sender, at the
			// sender's order, registered as branched under it, so the branch structure reappears
			// in the copy.
			if (!outerCall && !breakBranch && IsBranchedMessage(oldMessage))
			{
				// create branching activation
				srcOrder = GetOrderNumber(srcActiv);
				Entity newAnchor = CreateActivation(srcActiv.getParent(), srcOrder);
				BranchActivation(srcActiv, newAnchor, false);
				srcActiv = newAnchor;
			}
			Entity newMessage = CreateMessage(srcActiv, destination, chainNumber, orderNumber, srcOrder, dstOrder);
			// A refused creation fails the whole copy before anything else is copied. The property
			// copy that follows keeps branchingAnchorUid only for nested calls (saveBranch =
			// !outerCall); those old UINs are remapped at the end of the outer call.
			if(newMessage == null)
				return null;
			// copy and create properties
			CopyMessageProperties(oldMessage, newMessage, !outerCall);
			CopyMessageDependencyLinks(oldMessage, newMessage);
			// Recreates the old destination's children under the activation made for the new
			// message; only nested copies also take over the old activation's OrderNumber. A
			// failure returns null, and the elements already created are left in place.
			if (!CopyActivation(((Link) oldMessage).Destination as Entity, ((Link) newMessage).Destination as Entity, !outerCall))
			{
				return null;
			}
			// Every copy, nested or not, records its UIN pair before returning, so that when the
			// outer call finishes, the whole copied tree can be remapped.
			addUIDPairToCache(oldMessage.getUniqueName().getUin(), newMessage.getUniqueName().getUin());
			if (outerCall)
			{
				// update branch anchor for branched activations
				UpdateBranchAnchorUIDs(newMessage, false, true, true);
				// Dropped only after UpdateBranchAnchorUIDs has used the cache; reversing the two
				// steps would leave every anchor unmapped.
				clearUIDPairsCache();
			}
			return newMessage;
		}

		public static Entity CopyMessageWithNewSupplier(Entity oldMessage, Entity newSupplier, bool outerCall)
		{
			int dstOrder = GetOrderNumber(((Link) oldMessage).Destination as Entity);
			return CopyMessageWithNewSupplier(oldMessage, newSupplier, dstOrder, outerCall);
		}


		/// <summary>
		/// Keeps the sender but changes the destination. A message without a positive OrderNumber,
		/// that is a chain message, gets a new activation on the sender's Object at the old source
		/// order, so the new chain starts from its own activation.
		/// </summary>
		public static Entity CopyMessageWithNewSupplier(Entity oldMessage, Entity newSupplier, int dstOrder, bool outerCall)
		{
			Entity source = ((Link) oldMessage).Source as Entity;
			int chainNumber   = GetChainNumber(oldMessage);
			int orderNumber = GetOrderNumber(oldMessage);
			int srcOrder = GetOrderNumber(source);
			if (orderNumber <= 0)
			{
				Entity ofObj = FindParentByMetaclass(source, "Object", false);
				Entity newSrcActiv = CreateActivation(ofObj, srcOrder);
				source = newSrcActiv;
			}
			Entity newMessage = CreateMessage(source, newSupplier, chainNumber, orderNumber, srcOrder, dstOrder);
			if(newMessage == null)
				return null;
			// copy and create properties
			CopyMessageProperties(oldMessage, newMessage, true);
			CopyMessageDependencyLinks(oldMessage, newMessage);
			if (!CopyActivation(((Link) oldMessage).Destination as Entity, ((Link) newMessage).Destination as Entity, !outerCall))
			{
				return null;
			}
			// For a top-level chain message, the branch ties of the old source activation pass to
			// the new one: a branched old message puts the new activation under the same anchor in
			// place of the old, and activations branched from the old source are re-pointed at the
			// new one. The old source's own list is not cleared here.
			if (outerCall && IsChainMessage(oldMessage))
			{
				Entity parent = ((Link) oldMessage).Source as Entity;
				if (oldMessage.getPropertyValue("branchingAnchorUid") != null)
				{
					// Anchor_Activation holds the anchor's int ID from getID(), resolved through
					// the global ModelAccess instance.
					int anchorId = (int) parent.getObjectPropertyValue("Anchor_Activation");
					Entity anchor = Elrevia.Together.OpenAPI3.Model.Elements.ModelAccess.getInstance().findElement(anchorId) as Entity;
					BranchActivation(anchor, source, false);
					RemoveBranchedActivation(anchor, parent);
				}
				IList parentsBranchedActivations = parent.getObjectPropertyValue("Branched_Activations") as IList;
				if (parentsBranchedActivations != null)
				{
					foreach(Entity pbact in parentsBranchedActivations)
					{
						pbact.setObjectPropertyValue("Anchor_Activation", source.getUniqueName().getID());
						AddBranchedActivation(source, pbact);
					}
				}
			}
			addUIDPairToCache(oldMessage.getUniqueName().getUin(), newMessage.getUniqueName().getUin());
			if (outerCall)
			{
				// update branch anchor for branched activations
				UpdateBranchAnchorUIDs(newMessage, false, true, true);
				clearUIDPairsCache();
			}
			return newMessage;
		}

		/// <summary>
		/// Ends are passed as ID strings in the template, and numbering goes into
		/// ElementProperties: OrderNumber when positive, else ChainNumber when positive, never
		/// both; with both 0 neither is set. For orderNumber 0 and chainNumber 4, the message gets
		/// ChainNumber "4". A refusal from canCreateChildEntity gives null.
		/// </summary>
		public static Entity CreateMessage(Entity client, Entity supplier, int chainNumber, int orderNumber, int srcOrder, int dstOrder)
		{
			Entity template = ModelAccess.getInstance().createEntityTemplate();
			template.setPropertyValue("Copying_Un_Progress", "YES!");
			template.setPropertyValue("Source", client.getUniqueName().getID().ToString());
			template.setPropertyValue("Destination", supplier.getUniqueName().getID().ToString());
			Hashtable props = new Hashtable();
			template.setObjectPropertyValue("ElementProperties", props);
			if (orderNumber > 0)
			{
				props["OrderNumber"] = orderNumber.ToString();
			} 
			else if (chainNumber > 0)
			{
				props["ChainNumber"] = chainNumber.ToString();
			}
			template.setPropertyValue("Source_Order",srcOrder.ToString());
			template.setPropertyValue("Destination_Order",dstOrder.ToString());

			if (!client.canCreateChildEntity("Message Link", template))
				return null;

			Entity newMessage = client.createChildEntity("Message Link", template);
			return newMessage;
		}

		/// <summary>
		/// Replaces the anchor only when the cache holds a mapping, so a message branched on an
		/// element outside the copied tree keeps its old anchor UIN.
		/// </summary>
		public static void UpdateBranchAnchorUID(Entity message)
		{
			string oldUid = message.getPropertyValue("branchingAnchorUid");
			if (oldUid != null)
			{
				string newUid = getUIDFromCache(oldUid);
				if (newUid != null)
				{
					message.setPropertyValue("branchingAnchorUid", newUid);
				}
			}
		}

		/// <summary>
		/// Walks the copied tree: each message below the given one is updated, together with its
		/// own subtree. updateBranched handles the activations branched from the message's source,
		/// where only the first collected message of each is updated. Outer copies pass updateSelf
		/// false, since the top copy's anchor was not copied.
		/// </summary>
		public static void UpdateBranchAnchorUIDs(Entity message, bool updateSelf, bool updateRecursive,
			bool updateBranched)
		{
			if (updateSelf)
			{
				UpdateBranchAnchorUID(message);
			}
			if (updateRecursive)
			{
				IList messages = CollectMessagesFromActivation(((Link) message).Destination as Entity);
				foreach(Entity one in messages)
				{
					UpdateBranchAnchorUIDs(one, true, true, false);
				}
			}
			if (updateBranched)
			{
				// Process Branched_Activations
				Entity source = ((Link) message).Source as Entity;
				IList baactivs = source.getObjectPropertyValue("Branched_Activations") as IList;
				if (baactivs != null)
				{
					foreach (Entity bact in baactivs)
					{
						IList msgs = CollectMessagesFromActivation(bact);
						UpdateBranchAnchorUID(msgs[0] as Entity);
					}
				}
			}
		}

		/// <summary>
		/// Only OrderNumber is set in the template; other properties are left to the model.
		/// </summary>
		public static Entity CreateActivation(Entity parent, int orderNumber)
		{
			Entity template = ModelAccess.getInstance().createEntityTemplate();
			Hashtable props = new Hashtable();
			props["OrderNumber"] = orderNumber.ToString();
			template.setObjectPropertyValue("ElementProperties", props);
			Entity srcActiv = parent.createChildEntity("Activation", template);
			return srcActiv;
		}

		/// <summary>
		/// With copyOrder false, the new activation keeps whatever OrderNumber it was given when
		/// created.
		/// </summary>
		public static bool CopyActivation(Entity oldAct, Entity newAct, bool copyOrder)
		{
			bool retVal = true;
			retVal = CopyActivationChildren(oldAct, newAct);
			if (retVal)
			{
				if (copyOrder)
				{
					int order = GetOrderNumber(oldAct);
					newAct.setPropertyValue("OrderNumber", order.ToString());
				}
			}
			return retVal;
		}

		/// <summary>
		/// Gathers messages and blocks, plus the first child of each branched activation, so branch
		/// messages are copied in order with the rest. Messages go through nested CopyMessage calls
		/// and blocks through CopyStatementBlock; the first failure stops the loop and returns
		/// false, keeping what was already copied.
		/// </summary>
		public static bool CopyActivationChildren(Entity oldAct, Entity newAct)
		{
			ArrayList childs = new ArrayList();
			EntityEnumeration ents = oldAct.childEntities();
			while(ents.hasMoreElements())
			{
				Entity child = ents.next();
				string metaclass = child.getUniqueName().getMetaclass();
				if ("Message Link".Equals(metaclass) || "Conditional Block".Equals(metaclass))
				{
					childs.Add(child);
				}
			}
			IList branchedActivations = oldAct.getObjectPropertyValue("Branched_Activations") as IList;
			if (branchedActivations != null)
			{
				foreach(Entity ba in branchedActivations)
				{
					EntityEnumeration badenum = ba.childEntities();
					// Takes only the first child of each branched activation without checking that
					// one exists.
					childs.Add(badenum.next());
				}
			}
			if (childs.Count > 1)
				childs.Sort(new OrderSorter());
			foreach (Entity child in childs)
			{
				string metaclass = child.getUniqueName().getMetaclass();
				if ("Message Link".Equals(metaclass))
				{
					if (CopyMessage(child, newAct, false, false) == null)
						return false;
				}
				else if ("Conditional Block".Equals(metaclass))
				{
					if (CopyStatementBlock(child, newAct) == null)
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Keeps the old block's OrderNumber and StmtOrderNumber; properties are then copied with
		/// the two numbers included and only $name left out.
		/// </summary>
		public static Entity CopyStatementBlock(Entity oldStmt, Entity newParent)
		{
			int orderNum = GetOrderNumber(oldStmt);
			int stmtOrder  = GetStmtOrderNumber(oldStmt);
			Entity newStmt = CreateStatementBlock(newParent, orderNum, stmtOrder);
			CopyStatementProperties(oldStmt, newStmt);
			if (!CopyActivationChildren(oldStmt, newStmt))
			{
				return null;
			}
			return newStmt;
		}

		/// <summary>
		/// Uses the given numbers instead, and copies properties without OrderNumber,
		/// StmtOrderNumber and $name, so the given numbers are not overwritten.
		/// </summary>
		public static Entity CopyStatementBlock(Entity oldStmt, Entity newParent, int orderNum, int stmtOrder)
		{
			Entity newStmt = CreateStatementBlock(newParent, orderNum, stmtOrder);
			CopyStatementProperties(oldStmt, newStmt,false);
			if (!CopyActivationChildren(oldStmt, newStmt))
			{
				return null;
			}
			return newStmt;
		}
		
		public static void CopyStatementProperties(Entity oldStmt, Entity newStmt)
		{
			CopyStatementProperties(oldStmt,newStmt,true);
		}

		public static void CopyStatementProperties(Entity oldStmt, Entity newStmt, bool copyStmtOrder)
		{
			PropertyEnumeration pe = oldStmt.properties();
			while(pe.hasMoreElements())
			{
				Property current = pe.next();
				string name = current.getName();
				// With copyStmtOrder true only $name is skipped; with false, OrderNumber and
				// StmtOrderNumber are skipped as well.
				if ((copyStmtOrder && (name.Equals("OrderNumber") || name.Equals("StmtOrderNumber"))) ||
					!name.Equals("$name") && !name.Equals("StmtOrderNumber") && !name.Equals("OrderNumber"))
				{
					newStmt.setPropertyValue(name, current.getValue());
				}
			}
		}

		public static Entity CreateStatementBlock(Entity parent, int orderNum, int stmtOrder)
		{
			Entity template = ModelAccess.getInstance().createEntityTemplate();
			Hashtable props = new Hashtable();
			props["OrderNumber"] = orderNum.ToString();
			props["StmtOrderNumber"] = stmtOrder.ToString();
			template.setObjectPropertyValue("ElementProperties", props);
			Entity stmt = parent.createChildEntity("Conditional Block", template);
			return stmt;
		}

		/// <summary>
		/// Finds the message this one could branch with. A chain message walks the diagram's chain
		/// list backwards for the nearest earlier, non-branched chain message leaving the same
		/// Object. Any other message walks its activation's sorted messages backwards for the
		/// nearest earlier non-branched one from the same source activation. The first chain
		/// message, or one missing from the chain list, gives null.
		/// </summary>
		public static Reference FindPreviousForBranch(Reference message, ReferenceCollection diagram)
		{
			Reference retVal = null;
			Reference realSource = FindParentByMetaclass((message).Source as Reference, "Object", true);
			if (IsChainMessage(message))
			{
				IList chain = GetChainSequence(diagram);
				int index = chain.IndexOf(message);
				if (index == 0)
					return null;
				int prev = index-1;
				for (int i = prev; i >= 0; i--)
				{
					retVal = chain[i] as Reference;
					Reference realDest = FindParentByMetaclass((retVal).Source as Reference, "Object", false);
					string branchAnchor = retVal.getEntity().getPropertyValue("branchingAnchorUid");
					if (branchAnchor == null && realSource == realDest)
					{
						return retVal;
					}
				}
			}
			else
			{
				Reference source = (message).Source as Reference;
				// The sorted list includes branched activations' messages; the Source test below
				// keeps only those sent from this very activation.
				IList nextActivationMessages = CollectSortedMessagesFromActivation(source);
				int index = nextActivationMessages.IndexOf(message) - 1;
				for (int i = index; i >= 0; i--)
				{
					retVal = nextActivationMessages[i] as Reference;
					// root message found
					if ((message).Source == ((nextActivationMessages[i] as Reference)).Source)
					{
						string branchAnchor = retVal.getEntity().getPropertyValue("branchingAnchorUid");
						if (branchAnchor == null)
						{
							return retVal;
						}
					}
				}
			}
			return null;
		}

		public static bool CanBranchMessage(Reference message, ReferenceCollection diagram)
		{
			return (FindPreviousForBranch(message, diagram) != null);
		}

		/// <summary>
		/// Resolves the stored anchor UIN string through the message's own model.
		/// </summary>
		public static Entity GetBranchingAnchor(Entity message)
		{
			string branchAnchor = message.getPropertyValue("branchingAnchorUid");
			return message.getModel().findElement(branchAnchor) as Entity;
		}

		/// <summary>
		/// Returns messages on the source's branched activations whose anchor UIN equals this
		/// message's UIN; when none match it gives null rather than an empty list.
		/// </summary>
		public static IList GetBranchedMessages(Entity message)
		{
			IList retVal = new ArrayList();
			Entity source = ((Link) message).Source as Entity;
			IList branchedActivations = source.getObjectPropertyValue("Branched_Activations") as IList;
			if (branchedActivations != null)
			{
				foreach(Entity activ in branchedActivations)
				{
					EntityEnumeration children = activ.childEntities();
					while(children.hasMoreElements())
					{
						Entity message2 = children.next();
						if ("Message Link".Equals(message2.getUniqueName().getMetaclass()))
						{
							string branchAnchor = message2.getPropertyValue("branchingAnchorUid");
							if(message.getUniqueName().getUin().Equals(branchAnchor))
							{
								retVal.Add(message2);
							}
						}
					}
				}
			}
			if (retVal.Count != 0)
				return retVal;
			return null;
		}

		public static bool HasBranchedMessages(Reference message)
		{
			return HasBranchedMessages(message.getEntity());
		}

		/// <summary>
		/// True whenever the source activation has a Branched_Activations list, even if none of its
		/// entries is anchored on this particular message.
		/// </summary>
		public static bool HasBranchedMessages(Entity message)
		{
			Entity source = ((Link) message).Source as Entity;
			object msgs = source.getObjectPropertyValue("Branched_Activations");
			return (msgs != null);
		}

		/// <summary>
		/// A null result passes through; chain messages are sorted with ChainSorter and the others
		/// with OrderSorter.
		/// </summary>
		public static IList GetSortedBranchedMessages(Entity message)
		{
			ArrayList result = GetBranchedMessages(message) as ArrayList;
			if (result == null)
				return null;
			if (IsChainMessage(message))
			{
				result.Sort(new ChainSorter());
			}
			else
			{
				result.Sort(new OrderSorter());
			}
			return result;
		}

		public static Entity GetBranchingAnchor(Reference message)
		{
			return GetBranchingAnchor(message.getEntity());
		}

		public static bool IsBranchedMessage(Entity message)
		{
			return (message.getPropertyValue("branchingAnchorUid") != null);
		}

		public static bool IsBranchedMessage(Reference message)
		{
			return IsBranchedMessage(message.getEntity());
		}

		public static void BranchActivation(Entity anchorActivation, Entity branchedActivation, bool notify)
		{
			// preserve branched activation's predecessor even though is has changed it's container activation
			Entity anchorParent = FindParentByMetaclass(anchorActivation, "Activation", true);
			// The PredecessorUin comes from the nearest Activation at or above the anchor, so an
			// anchor that is a block still supplies one.
			string predUin = anchorParent.getPropertyValue("PredecessorUin");
			branchedActivation.setPropertyValue("PredecessorUin", predUin);

			// The anchor is recorded by its int ID, the form RebranchMessage and
			// ValidateMessageOrderNumbers later unbox; the list append does not check for
			// duplicates.
			int uin = anchorActivation.getUniqueName().getID();
			branchedActivation.setObjectPropertyValue("Anchor_Activation", uin);
			AddBranchedActivation(anchorActivation, branchedActivation);
			if (notify)
				((PropertyCache) branchedActivation).ClearPropertyCache("$name", true);
		}

		/// <summary>
		/// Creates the list on first use and stores that same list object, so later adds change the
		/// stored property directly.
		/// </summary>
		public static void AddBranchedActivation(Entity anchorActivation, Entity branchedActivation)
		{
			IList list = anchorActivation.getObjectPropertyValue("Branched_Activations") as IList;
			if (list == null)
			{
				list = new ArrayList();
				anchorActivation.setObjectPropertyValue("Branched_Activations", list);
			}
			list.Add(branchedActivation);
		}

		/// <summary>
		/// Sets the property back to null when the list empties, so HasBranchedMessages turns false
		/// once the last branch is removed.
		/// </summary>
		public static void RemoveBranchedActivation(Entity anchorActivation, Entity branchedActivation)
		{
			IList list = anchorActivation.getObjectPropertyValue("Branched_Activations") as IList;
			if (list != null)
			{
				list.Remove(branchedActivation);
				if (list.Count == 0)
					anchorActivation.setObjectPropertyValue("Branched_Activations", null);
			}
		}

		/// <summary>
		/// Meant to follow a true CanBranchMessage: the previous message found is dereferenced
		/// without a null check.
		/// </summary>
		public static bool BranchMessageWithPrevious(Reference message, ReferenceCollection diagram)
		{
			Reference prevMsg = FindPreviousForBranch(message, diagram);
			return BranchMessage(message.getEntity(), prevMsg.getEntity());
		}

		/// <summary>
		/// Moves the message's source activation from its old anchor's list to the new anchor
		/// message's source activation, then records the new anchor's UIN. The old activation must
		/// carry Anchor_Activation, which is unboxed as an int.
		/// </summary>
		public static void RebranchMessage(Entity message, Entity newAnchor)
		{
			Entity newActivation = (newAnchor as Link).Source as Entity;
			Entity oldActivation = (message as Link).Source as Entity;

			int oldAnchorUin = (int) oldActivation.getObjectPropertyValue("Anchor_Activation");
			Entity oldAnchor = Elrevia.Together.OpenAPI3.Model.Elements.ModelAccess.getInstance().findElement(oldAnchorUin) as Entity;
			RemoveBranchedActivation(oldAnchor, oldActivation);

			BranchActivation(newActivation, oldActivation, true);

			message.setPropertyValue("branchingAnchorUid", newAnchor.getUniqueName().getUin());
		}

		public static void RebranchMessagesBranchedWith(Entity message, Entity newAnchor)
		{
			Entity source = ((Link) message).Source as Entity;
			IList activations = source.getObjectPropertyValue("Branched_Activations") as IList;
			if (activations != null)
			{
				Entity[] sourceCollection = new Entity [activations.Count];
				// Iterates over a copy because RebranchMessage removes entries from the live list.
				// Only the first message of each branched activation is checked for the anchor.
				activations.CopyTo(sourceCollection,0);
				foreach(Entity branched in sourceCollection)
				{
					IList messages = CollectMessagesFromActivation(branched);
					Entity messageInActivation = messages[0] as Entity;
					string branchingAnchor = messageInActivation.getPropertyValue("branchingAnchorUid");
					if (message.getUniqueName().getUin().Equals(branchingAnchor))
					{
						// rebranch message and all the messages that go from it
						RebranchMessage(messageInActivation, newAnchor);
					}
				}
			}
		}

		public static void UnbranchMessagesBranchedWith(Entity message)
		{
			Entity source = ((Link) message).Source as Entity;
			IList activations = source.getObjectPropertyValue("Branched_Activations") as IList;
			if (activations != null)
			{
				// Iterates over a copy for the same reason: BranchMessageWithNone removes the
				// source activation from this list. Here every message of each branched activation
				// is checked.
				Entity[] sourceCollection = new Entity [activations.Count];
				activations.CopyTo(sourceCollection,0);
				string oldBranchingAnchorUin = message.getUniqueName().getUin();
				foreach(Entity branched in sourceCollection)
				{
					IList messages = CollectMessagesFromActivation(branched);
					foreach (Entity messageInActivation in messages)
					{
						string branchingAnchor = messageInActivation.getPropertyValue("branchingAnchorUid");
						if (branchingAnchor != null && branchingAnchor.Equals(oldBranchingAnchorUin))
						{
							// unbranch message and all the messages that go from it
							BranchMessageWithNone(messageInActivation);
						}
					}
				}
			}
		}

		public static void UnbranchMessagesBranchedWith(Reference message)
		{
			UnbranchMessagesBranchedWith(message.getEntity());
		}

		/// <summary>
		/// Modifies the message to be branched with already branched one.
		/// </summary>
		/// <param name="message">A message to be branched</param>
		/// <param name="anchorMessage">A message with that to be branched</param>
		/// <returns>True is successful, false otherwise.</returns>
		public static bool BranchMessage(Entity message, Entity anchorMessage)
		{
			// Messages already branched with this one are first moved onto the new anchor, keeping
			// branches one level deep. A chain message's activation then simply moves under the
			// anchor's source; any other message is copied onto a new activation placed beside
			// that source at the same order, and the original is deleted. Returns false only when
			// that copy fails.
			RebranchMessagesBranchedWith(message, anchorMessage);

			Entity source = ((Link) message).Source as Entity;
			string anchorMessageUinStr = anchorMessage.getUniqueName().getUin();
			Entity anchorMessageSource = ((Link) anchorMessage).Source as Entity;
			if(IsChainMessage(message))
			{
				// move it to another activation
				BranchActivation(anchorMessageSource, source, true);
			}
			else
			{					
				// create new activation
				source = CreateActivation(anchorMessageSource.getParent(), GetOrderNumber(anchorMessageSource));
				BranchActivation(anchorMessageSource, source, true);
				// create the entity of the new message into the situation, that has just been created for branching the message 
				Entity newMsg = CopyMessage(message, source, false, true);
				if (newMsg == null)
					return false;
				message.setObjectPropertyValue("DeleteCategory", 16);
				DeleteForCopy(message);
				message = newMsg;
			}
			// The return value is true when the anchor is set afterwards.
			message.setPropertyValue("branchingAnchorUid", anchorMessageUinStr);
			return message.getPropertyValue("branchingAnchorUid") != null;
		}

		/// <summary>
		/// Deletes the message for its copy. The copy, and the copies of the messages it holds, could
		/// not take Creation or Destruction while the messages copied still stood at their objects'
		/// first or last activations, and the delete takes each object's Constructed and Destructed
		/// with its message: each such object is created and destroyed again by the message now
		/// reaching its first or last activation.
		/// </summary>
		private static void DeleteForCopy(Entity message)
		{
			// The Constructed and Destructed flags are read before the delete, so the objects that
			// lose them can be found afterwards. Only direct children of the diagram are checked.
			ArrayList created = new ArrayList(), destroyed = new ArrayList();
			EntityEnumeration ents = ModelSearchHelper.FindParentDiagram(message).childEntities();
			while (ents.hasMoreElements())
			{
				Entity child = ents.next();
				if (bool.TrueString.Equals(child.getPropertyValue("Constructed")))
					created.Add(child);
				if (bool.TrueString.Equals(child.getPropertyValue("Destructed")))
					destroyed.Add(child);
			}
			// The following loops set Creation or Destruction on the messages that now open each
			// affected object's first or last activation.
			message.delete();
			foreach (Entity objectus in created)
				if (!bool.TrueString.Equals(objectus.getPropertyValue("Constructed")))
					GetPredecessorMessage(FindFirstObjectActivation(objectus)).setPropertyValue("Creation", bool.TrueString);
			foreach (Entity objectus in destroyed)
				if (!bool.TrueString.Equals(objectus.getPropertyValue("Destructed")))
					GetPredecessorMessage(FindLastObjectActivation(objectus)).setPropertyValue("Destruction", bool.TrueString);
		}

		public static bool BranchMessage(Reference message, Reference anchorMessage)
		{
			return BranchMessage(message.getEntity(), anchorMessage.getEntity());
		}

		/// <summary>
		/// Undoes a branch. A chain message keeps its activation in place, losing only its anchor
		/// ID and UIN. Any other message is copied as a plain message onto the anchor's source
		/// activation and the original is deleted; if its old branched activation survived that
		/// delete, it is put back into the anchor's list.
		/// </summary>
		public static bool BranchMessageWithNone(Entity message)
		{
			Entity source = ((Link) message).Source as Entity;
			Entity oldAnchor = GetBranchingAnchor(message);
			Entity anchorSource = ((Link) oldAnchor).Source as Entity;
			RemoveBranchedActivation(anchorSource, source);
			if (IsChainMessage(message))
			{
				source.setObjectPropertyValue("Anchor_Activation", null);
				((PropertyCache) source).ClearPropertyCache("$name", true);
				message.setPropertyValue("branchingAnchorUid", null);
			}
			else
			{
				// breakBranch is true, so the copy's subtree does not recreate branching
				// activations for branched messages below it.
				Entity newMsg = CopyMessage(message, anchorSource, true, true);
				if (newMsg == null)
					return false;

				newMsg.setPropertyValue("branchingAnchorUid", null);
				message.setObjectPropertyValue("DeleteCategory", 16);
				DeleteForCopy(message);
				if (!source.isDeleted())
					AddBranchedActivation(anchorSource, source);
			}
			return true;
		}

		public static bool BranchMessageWithNone(Reference message)
		{
			return BranchMessageWithNone(message.getEntity());
		}

		/// <summary>
		/// A repeated old UIN overwrites its earlier mapping.
		/// </summary>
		public static void addUIDPairToCache(string oldUID, string newUID)
		{
			if (uidPairsCache == null)
			{
				uidPairsCache = new Hashtable();
			}
			uidPairsCache[oldUID] = newUID;
		}

		public static void clearUIDPairsCache()
		{
			uidPairsCache.Clear();
			uidPairsCache = null;
		}

		/// <summary>
		/// Returns null when no copy is in progress, since the cache is null between outer copies.
		/// </summary>
		public static string getUIDFromCache(string oldUid)
		{
			if (uidPairsCache == null)
			{
				return null;
			}
			return uidPairsCache[oldUid] as string;
		}

	
		/// <summary>
		/// Moves one end of a message by copying it and, only when the copy succeeds, deleting the
		/// original. The activation on the moved end then has the activations directly inside it
		/// renumbered, not its siblings on the Object.
		/// </summary>
		public static void RerouteMessage(Entity message, Entity newEntity, bool destination, int orderNum, int srcOrder, int dstOrder)
		{
			Entity newMessage = null;
			if (destination)
			{
				newMessage = CopyMessageWithNewSupplier(message, newEntity, dstOrder, true);
			}
			else
			{
				// orderNum is passed as both chain and order number: onto an activation the copy
				// gets OrderNumber 3 for orderNum 3, while onto an Object CopyMessage resets the
				// order to 0, so it becomes chain message 3.
				newMessage = CopyMessage(message, newEntity, orderNum, orderNum, srcOrder, dstOrder, true, true);
			}
			if (newMessage != null)
			{
				if (destination)
					message.setObjectPropertyValue("DeleteCategory", 16);
				message.delete();
				Entity act = destination ? ((Link) newMessage).Destination as Entity : ((Link) newMessage).Source as Entity;
				RecalculateActivationOrderNumbers(act, false);
			}
		}

		/// <summary>
		/// The arguments travel positionally into the batch delegate and are cast back in the same
		/// order, so the order passed to ExecuteBatchProcess must match the casts. The old block is
		/// deleted only when its copy succeeds.
		/// </summary>
		public static void CopyStatementInBatch(Entity oldStmt, Entity newParent, int orderNum, int stmtOrder)
		{
			ModelTransactionHelper helper = ModelAccess.getInstance().getTransactionHelper();
			ModelBatch batch = new ModelBatch(
				delegate(object[] args) 
				{
					CopyStmtInBatch(args[0] as Entity, args[1] as Entity, (int) args[2], (int) args[3]);
					return null;
				});
			helper.ExecuteBatchProcess(batch, oldStmt, newParent, orderNum, stmtOrder);
		}

		private static void CopyStmtInBatch(Entity oldStmt, Entity newParent, int orderNum, int stmtOrder)
		{
			bool copySucceeded = CopyStatementBlock(oldStmt, newParent, orderNum, stmtOrder) != null;
			if (copySucceeded)
			{
				oldStmt.delete();
			}
		}

		/// <summary>
		/// Runs the change inside a model batch with the same positional argument passing as
		/// CopyStatementInBatch.
		/// </summary>
		public static void ChangeSequenceNumberInBatch(Reference message, int[] msn)
		{
			ModelTransactionHelper helper = ModelAccess.getInstance().getTransactionHelper();
			ModelBatch batch = new ModelBatch(
				delegate(object[] args) 
				{
					ChangeMessageSequenceNumber(args[0] as Reference, (int[]) args[1]);
					return null;
				});
			helper.ExecuteBatchProcess(batch, message, msn);
		}

		private static void ChangeMessageSequenceNumber(Reference message, int[] msn)
		{
			// Does nothing when the number is unchanged: current [1, 2] and requested [1, 2] match
			// part by part. Otherwise the copy is made first, and the original is deleted only if
			// that succeeded.
			int[] msgSN = GetMessageSequenceNumber(message);
			bool snEquals = (msgSN.Length == msn.Length);
			if (snEquals)
			{
				for(int i = 0; i < msgSN.Length; i++)
				{
					if (msgSN[i] != msn[i])
					{
						snEquals = false;
						break;
					}
				}
			}
			if (!snEquals && ChangeSequenceNumber(message, msn))
			{
				message.getEntity().delete();
			}
		}
		
		/// <summary>
		/// Finds source of destination activation. Destination activation is the activation that
		/// can be used as anchor or source for new message that will be created.
		/// This method should be used only when clientActiv != supplier
		/// </summary>
		/// <param name="supplierObj">Destination object.</param>
		/// <param name="clientActiv">One of the activations of source object.</param>
		/// <returns>Parent of newly created activation.</returns>
		public static Entity FindDestinationParentIfSupplierIsObject(Entity supplierObj, Entity clientActiv)
		{
			// Returns the client activation itself when it already lies on the supplier object.
			// Otherwise it climbs the caller chain, activation to message to activation, and
			// returns the first activation or block found on the supplier object; when none is
			// found, the object itself is returned.
			Entity objectSupplier = FindParentByMetaclass(clientActiv, "Object", false);
			if (objectSupplier == supplierObj)
				return clientActiv;
			Entity ent = clientActiv;
			while(HasPredecessor(ent))
			{
				ent = GetPredecessor(ent);
				if ("Activation".Equals(ent.getUniqueName().getMetaclass())
					|| "Conditional Block".Equals(ent.getUniqueName().getMetaclass()))
				{
					Entity parent = FindParentByMetaclass(ent, "Object", false);
					if (parent == supplierObj)
					{
						return ent;
					}
				}
			}
			return supplierObj;
		}

		/// <summary>
		/// Count plus one, not maximum plus one: chains numbered 1, 2 and 5 give 4.
		/// </summary>
		public static int GetAvailableChainNumber(ReferenceCollection refColl)
		{
			return GetChainMessages(refColl).Count + 1;
		}

		/// <summary>
		/// Maximum plus one over direct activations, at least 1: orders 1, 2 and 5 give 6.
		/// </summary>
		public static int GetAvailableActivationOrder(Entity parent)
		{
			int maxOrder = 1;
			EntityEnumeration children = parent.childEntities();
			while(children.hasMoreElements())
			{
				Entity child = children.next();
				string metaclass = child.getUniqueName().getMetaclass();
				if ("Activation".Equals(metaclass))
				{
					int order = GetOrderNumber(child);
					if (maxOrder <= order)
						maxOrder = order + 1;
				}
			}
			return maxOrder;			
		}

		/// <summary>
		/// Climbs to the enclosing activation, or uses the given one, then takes maximum plus one
		/// over its deeply collected messages, branched ones included.
		/// </summary>
		public static int GetAvailableMessageOrder(Entity parent)
		{
			parent = FindParentByMetaclass(parent, "Activation", true);
			int maxOrder = 1;
			foreach (Entity child in CollectMessagesFromActivation(parent))
			{
				int order = GetOrderNumber(child);
				if (maxOrder <= order)
					maxOrder = order + 1;
			}
			return maxOrder;			
		}

		/// <summary>
		/// Considers only blocks whose OrderNumber equals orderNum: blocks (2,1), (2,2) and (3,1)
		/// with orderNum 2 give 3. A block without StmtOrderNumber reads as -1 and never raises the
		/// result.
		/// </summary>
		public static int GetAvailableStatementOrder(Entity parent, int orderNum)
		{
			int maxOrder = 1;
			EntityEnumeration children = parent.childEntities();
			while(children.hasMoreElements())
			{
				Entity child = children.next();
				string metaclass = child.getUniqueName().getMetaclass();
				if ("Conditional Block".Equals(metaclass))
				{
					int order = GetOrderNumber(child);
					int stmtOrder = GetStmtOrderNumber(child);
					if (order == orderNum && maxOrder <= stmtOrder)
						maxOrder = stmtOrder + 1;
				}
			}
			return maxOrder;			
		}

		/// <summary>
		/// A root activation that sends nothing is reused as it is; any other activation is
		/// replaced by its Object before the caller-chain search.
		/// </summary>
		public static Entity FindDestinationActivation(Entity supplier, Entity clientActiv)
		{
			Entity retVal = supplier;
			if ("Activation".Equals(supplier.getUniqueName().getMetaclass()))
			{
				if (GetPredecessor(supplier) == null && !HasOutgoingMessages(supplier))
				{
					return supplier;
				}
				retVal = FindParentByMetaclass(retVal, "Object", false);
			}
			return FindDestinationParentIfSupplierIsObject(retVal, clientActiv);
		}

		/// <summary>
		/// A root activation that does not start a chain is reused directly; otherwise a new
		/// activation numbered dstOrder is created under the parent FindDestinationActivation
		/// picks.
		/// </summary>
		public static Entity CreateDestinationActivation(Entity supplierObject, Entity clientActivation, int dstOrder)
		{
			if ("Activation".Equals(supplierObject.getUniqueName().getMetaclass())
				&& GetPredecessor(supplierObject) == null
				&& !IsChainStarts(supplierObject))
				return supplierObject;
			Entity parent = FindDestinationActivation(supplierObject, clientActivation);
			return CreateActivation(parent, dstOrder);
		}

		/// <summary>
		/// Only the first direct Message Link decides; a missing ChainNumber reads as 0 and gives
		/// false.
		/// </summary>
		public static bool IsChainStarts(Entity activation)
		{
			EntityEnumeration children = activation.childEntities();
			while(children.hasMoreElements())
			{
				Entity sub = children.next();
				string metaclass = sub.getUniqueName().getMetaclass();
				if ("Message Link".Equals(metaclass))
				{
					int cn = GetChainNumber(sub);
					return cn > 0;
				}
			}
			return false;
		}
	}
}
