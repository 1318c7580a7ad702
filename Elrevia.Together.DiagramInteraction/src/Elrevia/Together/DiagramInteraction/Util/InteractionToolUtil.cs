/*
 * Computes and maintains the ordering numbers of messages, activations and statements on an
 * interaction diagram from the vertical positions of their shapes, and validates and performs
 * moving messages to new participants. The define methods look at items whose shapes lie above a
 * given Y and return one more than the highest number found, or 1 when none is found.
 * changeMessageOrder uses them to choose a dragged message's new number, shifts each other message
 * between the old and new numbers by one, then shifts sibling activations the same way.
 * CanRouteMessage and the IsNewMessage validators walk predecessor chains and call trees, and
 * RerouteCollaboration copies the messages between two objects onto a new object before deleting
 * the collaboration.
 */
using System;
using System.Collections;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Commands;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramInteraction.Shapes;
using Elrevia.Together.DiagramInteraction.Util;

namespace Elrevia.Together.DiagramInteraction.Util {
    public class InteractionToolUtil {

        /// <summary>
        /// Returns the number a message starting at sourcePointY under parent should get: one more
        /// than the highest number among messages whose shape's source point is above that Y, or 1
        /// if none is above or parent has another metaclass. Under an Object it reads chain numbers
        /// of the diagram's chain messages; under an Activation or Conditional Block it reads order
        /// numbers of messages from the enclosing activation. Example: messages above numbered 2
        /// and 4 give 5.
        /// </summary>
        public static int defineMessageOrderEnt (Entity parent, IDiagramService  diagram, int sourcePointY) {
            int ordNum=1;
            String owner = parent.getUniqueName().getMetaclass();
            if ("Object".Equals(owner)) {
                ReferenceCollection parentDiagram=ModelSearchHelper.FindParentDiagram(parent);
                IList allMessages = InteractionModelUtil.GetChainMessages(parentDiagram);
                foreach (Entity mess in allMessages) {
                    IElementLinkShape messageShape=InteractionDiagramUtil.FindShapeForEntity(diagram,mess) as IElementLinkShape;
                    if (messageShape!=null) {
                        if (sourcePointY >messageShape.SourcePoint.Y) {
                            int ordinalNumber=InteractionModelUtil.GetChainNumber(mess);
                            // When the message has branches, the number of the last branch after
                            // sorting replaces the message's own number, so the result comes after
                            // the whole branch group.
                            ArrayList msgs = InteractionModelUtil.GetBranchedMessages(mess) as ArrayList;
                            if (msgs != null) {
                                msgs.Sort(new ChainSorter());
                                ordinalNumber = InteractionModelUtil.GetChainNumber(msgs[msgs.Count - 1]as Entity);
                            }
                            if (ordNum<=ordinalNumber)
                                ordNum= ordinalNumber+1;
                        }
                    }
                }
            }
            else if ("Conditional Block".Equals(owner)) {
                // A conditional block is replaced by its nearest Activation ancestor, whose
                // messages are counted below; owner still holds the original metaclass, so the
                // next check still matches.
                while(!(("Activation").Equals(parent.getUniqueName().getMetaclass())))
                    parent=parent.getParent();
            }
            if ("Activation".Equals(owner) || "Conditional Block".Equals(owner)) {
                IList messages=InteractionModelUtil.CollectMessagesFromActivation(parent);
                foreach (Entity mess in messages) {
                    IElementLinkShape messageShape=InteractionDiagramUtil.FindShapeForEntity(diagram,mess) as IElementLinkShape;
                    if (messageShape!=null) {
                        if (sourcePointY>messageShape.SourcePoint.Y){
                            int ordinalNumber=InteractionModelUtil.GetOrderNumber(mess);
                            ArrayList msgs = InteractionModelUtil.GetBranchedMessages(mess) as ArrayList;
                            if (msgs != null) {
                                msgs.Sort(new OrderSorter());
                                ordinalNumber = InteractionModelUtil.GetOrderNumber(msgs[msgs.Count - 1]as Entity);
                            }
                            if (ordNum<=ordinalNumber)
                                ordNum= ordinalNumber+1;
                        }
                    }
                }
            }
            return ordNum;
        }

        /// <summary>
        /// Works like defineMessageOrderEnt on the Reference list in the diagram's Chain_Sequence
        /// property, returning one more than the highest chain number among references whose
        /// shape's source point lies above sourcePointY, or 1 when none does.
        /// </summary>
        public static int defineMessageChainRef(IDiagramService diagram, int sourcePointY) {
            int chain = 1;
            IList messages =(diagram.DiagramReference.getObjectPropertyValue("Chain_Sequence"))as IList;
            foreach (Reference message in messages) {
                IElementLinkShape messageShape=InteractionDiagramUtil.FindShapeForReference(diagram,message) as IElementLinkShape;
                if (messageShape!=null) {
                    if (sourcePointY >messageShape.SourcePoint.Y ) {
                        int number= InteractionModelUtil.GetChainNumber(message);
                        ArrayList messages2 = InteractionModelUtil.GetBranchedMessages(message.getEntity()) as ArrayList;
                        if (messages2 != null) {
                            messages2.Sort(new ChainSorter());
                            // ChainNumber to be taken from last element in branched message list.
                            for (int i = messages2.Count-1; i >= 0; i--) {
                                // Branches with no reference on this diagram are skipped, so the
                                // number comes from the last branch that is shown; if none is
                                // shown, the message's own chain number is kept.
                                Entity m = messages2[i] as Entity;
                                Reference mReference = diagram.DiagramReference.FindReferenceForOrigin(m);
                                if (mReference != null) {
                                    number= InteractionModelUtil.GetChainNumber(mReference);
                                    break;
                                }
                            }
                        }
                        if (chain<=number)
                            chain= number+1;
                    }
                }
            }
            return chain;
        }

        /// <summary>
        /// Fills in activation order numbers for both ends of a new message. Only an Object source
        /// gets sourceOrder. An Object destination gets 1 for a self-message and otherwise the next
        /// number above sourcePointY, as do Activation and Conditional Block destinations. For any
        /// other metaclass the ref value is left as passed in.
        /// </summary>
        public static void defineActivationsOrderEnt(ref int sourceOrder, ref int destinationOrder, Entity source, Entity destination, IDiagramService diagram, int sourcePointY) {
            String owner;
            owner= source.getUniqueName().getMetaclass();
            if ("Object".Equals(owner)) {
                defineActivationOrderEnt(ref sourceOrder, source, sourcePointY, diagram);
            }
            owner= destination.getUniqueName().getMetaclass();
            if("Object".Equals (owner)) {
                if (source==destination)
                    destinationOrder=1;
                else
                    defineActivationOrderEnt(ref destinationOrder, destination, sourcePointY, diagram);
            }
            else if ("Activation".Equals (owner)|| "Conditional Block".Equals (owner)) {
                defineActivationOrderEnt(ref destinationOrder, destination, sourcePointY, diagram);
            }
        }

        /// <summary>
        /// Sets orderNumber to one more than the highest OrderNumber among subject's direct
        /// Activation children whose display box top is above sourcePointY, or 1 if there is none;
        /// children without a shape are ignored.
        /// </summary>
        public static void defineActivationOrderEnt(ref int orderNumber, Entity subject, int sourcePointY, IDiagramService diagram) {
            orderNumber=1;
            EntityEnumeration acts = subject.childEntities();
            while (acts.hasMoreElements()) {
                Entity entity= acts.next();
                if (("Activation").Equals(entity.getUniqueName().getMetaclass()) ) {
                    IElementShape shape= InteractionDiagramUtil.FindShapeForEntity(diagram,entity);
                    if (shape!=null)
                        if (sourcePointY>shape.DisplayBox.Y) {
                            int value= System.Convert.ToInt32(entity.getPropertyValue("OrderNumber"));
                            if (value>=orderNumber) orderNumber=value+1;
                        }
                }
            }
        }

        /// <summary>
        /// Among statement blocks whose OrderNumber equals msgOrderNum, finds the one whose shape
        /// top is nearest above topPosition and returns its StmtOrderNumber plus one, or 1 if none
        /// is above. Example: tops 100 (number 1) and 150 (number 2) with topPosition 170 give
        /// distances 70 and 20, so 3 is returned.
        /// </summary>
        public static int defineStatementOrderEnt(Entity parent, int topPosition, int msgOrderNum, IDiagramService diagram) {
            IList statements = InteractionModelUtil.GetActivationStatementBlocks(parent, false);
            int max = int.MaxValue;
            int stmtOrderNo = 1;
            foreach (Entity statement in statements) {
                 string ordNum= statement.getPropertyValue("OrderNumber");
                 string stOrdNum= statement.getPropertyValue("StmtOrderNumber");
                 int orderNumber= System.Convert.ToInt32(ordNum);
                 int statementOrderNumber= System.Convert.ToInt32(stOrdNum);
                 if (orderNumber==msgOrderNum) {
                     INodeShape stShape=InteractionDiagramUtil.FindShapeForEntity(diagram,statement) as INodeShape;
                     if (stShape==null) continue;
                     int distance=topPosition-stShape.DisplayBox.Top;
                     if (distance>0 && distance<max) {
                         stmtOrderNo =statementOrderNumber +1;
                         max=distance;
                     }
                 }
            }
            return stmtOrderNo;
        }

        /// <summary>
        /// The chain references in Chain_Sequence are renumbered only when the entity pass
        /// renumbered at least one other message and the message is a chain message.
        /// </summary>
        public static void changeMessageOrder(IDiagramService diagram, Reference myMessage, int oldY, int newY) {
            if(changeOrderOfTheSameGroupGivenMessages(diagram, myMessage.getEntity(), oldY, newY)) {
                if (InteractionModelUtil.IsChainMessage(myMessage)) {
                    changeChainOrderOfTheSameGroupGivenMessages(diagram, myMessage, oldY, newY);
                }
            }
        }

        /// <summary>
        /// Gives msg the number matching newY and shifts each other message whose number lies
        /// between the old and new numbers, both included, by one the opposite way. Chain messages
        /// use ChainNumber over the diagram's chain messages, starting from the source's parent;
        /// others use OrderNumber among the source activation's messages. Returns false and leaves
        /// msg unchanged when it is the only message or no other message fell in the range.
        /// </summary>
        private static bool changeOrderOfTheSameGroupGivenMessages(IDiagramService diagram, Entity msg, int oldY, int newY) {
            bool result = false;
            bool verse = newY > oldY;
            Entity activation = ((Link) msg).Source as Entity;
            bool chain = InteractionModelUtil.IsChainMessage(msg);
            int thisOrderNumber = 0;
            if (chain) {
                activation = activation.getParent();
                thisOrderNumber = InteractionModelUtil.GetChainNumber(msg);
            }
            else {
                thisOrderNumber = InteractionModelUtil.GetOrderNumber(msg);
            }
            int thisNewOrderNumber = defineMessageOrderEnt(activation,diagram, newY);
            // Moving down, msg itself is still above newY and is counted, hence the decrement.
            // Example: order 2 dragged below messages 3 and 4 yields 5, then 4, and messages 3 and
            // 4 become 2 and 3; order 4 dragged up to just below message 1 yields 2, and messages
            // 2 and 3 become 3 and 4.
            if (verse) thisNewOrderNumber--;
            IList messages = null;
            if (chain) {
                ReferenceCollection diagramReference = ModelSearchHelper.FindParentDiagram(activation);
                messages = InteractionModelUtil.GetChainMessages(diagramReference);
            }
            else {
                messages = InteractionModelUtil.CollectMessagesFromActivation(activation);
            }
            if (messages.Count > 1) {
                foreach (Entity message in messages) {
                    if (msg != message) {
                        Reference messageRef = diagram.DiagramReference.FindReferenceForOrigin(message);
                        // Messages without a reference on this diagram keep their numbers.
                        if (messageRef != null) {
                            if (chain) {
                                int number = InteractionModelUtil.GetChainNumber(message);
                                if (isWithInRange(number, thisOrderNumber, thisNewOrderNumber, true, true)) {
                                    number = verse? number - 1: number + 1;
                                    message.setPropertyValue("ChainNumber", number.ToString());
                                    // For chain messages the destination's order numbers are
                                    // refreshed after each renumbering; Creation and Destruction
                                    // are cleared on every renumbered message.
                                    InteractionModelUtil.UpdateMessageOrderNumbers(((Link) message).Destination as Entity);
                                    message.setPropertyValue("Creation", bool.FalseString);
                                    message.setPropertyValue("Destruction", bool.FalseString);
                                    result = true;
                                }
                            }
                            else {
                                int number = InteractionModelUtil.GetOrderNumber(message);
                                if (isWithInRange(number, thisOrderNumber, thisNewOrderNumber, true, true)) {
                                    number = verse? number - 1: number + 1;
                                    message.setPropertyValue("OrderNumber", number.ToString());
                                    message.setPropertyValue("Creation", bool.FalseString);
                                    message.setPropertyValue("Destruction",bool.FalseString);
                                    result = true;
                                }
                            }
                        }
                    }
                }
                if (result) {
                    if(chain) {
                        msg.setPropertyValue("ChainNumber", thisNewOrderNumber.ToString());
                        InteractionModelUtil.UpdateMessageOrderNumbers (((Link) msg).Destination as Entity);
                    }
                    else {
                        msg.setPropertyValue("OrderNumber", thisNewOrderNumber.ToString());
                    }
                    msg.setPropertyValue("Creation", bool.FalseString);
                    msg.setPropertyValue("Destruction", bool.FalseString);                                
                    // The source activation is reordered only for chain messages; the destination
                    // activation is reordered in both cases.
                    if (chain) {
                        adjustActivationsOrderNumbersInSelectedRange((((Link) msg).Source as Entity), oldY, newY, verse, diagram);
                    }
                    adjustActivationsOrderNumbersInSelectedRange((((Link) msg).Destination as Entity), oldY, newY, verse, diagram);
                }
            }
            return result;    
        }

        /// <summary>
        /// Repeats the renumbering on the Reference objects in Chain_Sequence, taking the new
        /// number from defineMessageChainRef with the same decrement when moving down. Unlike the
        /// entity pass, the message's ChainNumber is set even when no other reference fell in the
        /// range.
        /// </summary>
        private static void changeChainOrderOfTheSameGroupGivenMessages(IDiagramService diagram, Reference message, int oldY, int newY) {
            bool verse = newY >oldY;
            int thisOrderNumber = InteractionModelUtil.GetChainNumber(message);
            int thisNewOrderNumber = defineMessageChainRef(diagram, newY);
            if (verse) thisNewOrderNumber--;
            ReferenceCollection diagramReference = ModelSearchHelper.FindParentDiagram(message);
            IList messages = diagramReference.getObjectPropertyValue("Chain_Sequence") as IList;
            foreach (Reference msg in messages) {
                if (message != msg) {
                    int number = InteractionModelUtil.GetChainNumber(msg);
                    if (isWithInRange(number, thisOrderNumber, thisNewOrderNumber, true, true)) {
                        number = verse ? number - 1 : number + 1;
                        msg.setPropertyValue("ChainNumber", number.ToString());
                    }
                }
            }
            message.setPropertyValue("ChainNumber", thisNewOrderNumber.ToString());
        }

        /// <summary>
        /// Moves activation past sibling activations (Activation children of its parent, with a
        /// shape) whose display box top lies strictly between the two Y values: each such sibling
        /// shifts one step, and activation shifts one step the other way per sibling. Example:
        /// activation 2 dragged down past siblings 3 and 4 leaves them 2 and 3 and itself 4.
        /// </summary>
        private static void adjustActivationsOrderNumbersInSelectedRange(Entity activation, int sourcePointY, int destinationPointY, bool verse, IDiagramService diagram) {
            int thisOrder = System.Convert.ToInt32(activation.getPropertyValue("OrderNumber"));
            Entity parent = activation.getParent();
            EntityEnumeration entities = parent.childEntities();
            while (entities.hasMoreElements()) {
                Entity entity= entities.next();
                if (("Activation").Equals(entity.getUniqueName().getMetaclass())) {
                    IElementShape shape= InteractionDiagramUtil.FindShapeForEntity(diagram,entity);
                    if (!(activation == entity) && shape!=null) {
                        if(isWithInRange(shape.DisplayBox.Y, sourcePointY,destinationPointY, false, false)) {
                            int number=Convert.ToInt32(entity.getPropertyValue("OrderNumber"));
                            if (verse) {
                                thisOrder+=1;
                                number-=1;
                            }
                            else {
                                thisOrder-=1;
                                number+=1;
                            }
                            entity.setPropertyValue("OrderNumber",number.ToString());
                        }
                    }
                }
            }
            activation.setPropertyValue("OrderNumber", thisOrder.ToString());
        }

        /// <summary>
        /// Tests whether value lies between the bounds, given in either order, with each end
        /// included or not by its flag. Example: 3 with bounds 4 and 2, both included, is true; 4
        /// with both excluded is false.
        /// </summary>
        private static bool isWithInRange(int value, int bound1, int bound2, bool leftIncluded, bool rightIncluded) {
            if((leftIncluded) & !(rightIncluded)) return (value>=System.Math.Min (bound1, bound2)) & (value<System.Math.Max (bound1, bound2));
            if(!(leftIncluded) & (rightIncluded)) return (value>System.Math.Min (bound1, bound2)) & !(value>System.Math.Max (bound1, bound2));
            if((leftIncluded) & (rightIncluded)) return (value>=System.Math.Min (bound1, bound2)) & !(value>System.Math.Max (bound1, bound2));
            return (value>System.Math.Min (bound1, bound2)) & (value<System.Math.Max (bound1, bound2));
        }

        /// <summary>
        /// Decides whether the link can be attached to newParticipant. With changeDest false, a
        /// participant equal to the source is refused; an Object is refused only when the source
        /// has no predecessor and the Object is the one FindParentByMetaclass returns for the
        /// source; an Activation needs a predecessor and must pass IsNewMessageClientValid; a
        /// Conditional Block must pass that check; any other metaclass is refused.
        /// </summary>
        public static bool CanRouteMessage(Entity link, Entity newParticipant, bool changeDest) {
            Entity src = ((Link) link).Source as Entity;
            Entity dstn = ((Link) link).Destination as Entity;
            bool noPredecessor = !InteractionModelUtil.HasPredecessor(src);
            if (!changeDest) {
                if (newParticipant == src) return false;
                if (("Object").Equals(newParticipant.getUniqueName().getMetaclass())) {
                    Entity commonParent = InteractionModelUtil.FindParentByMetaclass(src, "Object", true);
                    if (noPredecessor && (newParticipant == commonParent)) return false;
                }
                else if (("Activation").Equals(newParticipant.getUniqueName().getMetaclass())) {
                    if (!InteractionModelUtil.HasPredecessor(newParticipant) || !IsNewMessageClientValid(link, newParticipant)) return false;
                }
                else if ("Conditional Block".Equals(newParticipant.getUniqueName().getMetaclass())) {
                    if (!IsNewMessageClientValid(link, newParticipant)) return false;
                }
                else return false;
                return true;
            }
            // With changeDest true both ends must be on the same diagram; an Object must not be
            // the destination's Object ancestor and must pass the supplier object check, an
            // Activation must not be the destination or its parent and must pass the supplier
            // activation check, and a Conditional Block is accepted only if it is the source
            // itself.
            Entity diagram1 = null;
            Entity diagram2 = null;
            diagram1 = ModelSearchHelper.FindDiagramForEntity(InteractionModelUtil.GetEntity(src));
            diagram2 = ModelSearchHelper.FindDiagramForEntity(InteractionModelUtil.GetEntity(newParticipant));
            if (diagram1 != diagram2) return false;
            if (("Object").Equals(newParticipant.getUniqueName().getMetaclass())) {
                //newObject can not be a parent for the destination object
                if ((ModelSearchHelper.FindParentByMetaclass(dstn, "Object") == newParticipant) || !IsNewMessageSupplierObjectValid(src, newParticipant))
                    return false;
            }
            else if (("Activation").Equals(newParticipant.getUniqueName().getMetaclass())) {
                if ((newParticipant == dstn) || (newParticipant == dstn.getParent()) || !IsNewMessageSupplierActivationValid(src, newParticipant))
                    return false;
            }
            else if ("Conditional Block".Equals(newParticipant.getUniqueName().getMetaclass())) {
                if (newParticipant != src) return false;
            } else {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Refuses newClient when it is the message's destination, one of the statements collected
        /// on that destination, or anything refused for a message sent from that destination, so
        /// the recursion covers the whole tree of calls under the destination.
        /// </summary>
        public static bool IsNewMessageClientValid(Entity message, Entity newClient) {
            Entity clientParent = ((Link) message).Destination as Entity;
            if (newClient == clientParent) return false;
            IList messages = InteractionModelUtil.CollectMessagesFromActivation(clientParent);
            foreach (Entity msg in messages) {
                if (!IsNewMessageClientValid(msg, newClient)) return false;
            }
            IList statements = InteractionModelUtil.CollectStatementsOnParent(clientParent, true);
            foreach (Entity statement in statements) {
                if (statement == newClient) return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts at once an Activation with no predecessor and no outgoing chain messages.
        /// Otherwise walks from client up through predecessor messages: meeting newSupplier is
        /// accepted if its Object was not met earlier on the walk, and meeting a step with no
        /// predecessor and no outgoing chain messages is accepted; reaching the root without either
        /// returns false.
        /// </summary>
        public static bool IsNewMessageSupplierActivationValid(Entity client, Entity newSupplier) {
            if ("Activation".Equals(newSupplier.getUniqueName().getMetaclass())
                && null == InteractionModelUtil.GetPredecessor(newSupplier)
                && !InteractionModelUtil.HasOutgoingChainMessages(newSupplier))
                return true;
            Entity tmpMsg = null;
            ArrayList usedParents = new ArrayList();
            while (true) {
                Entity src = (tmpMsg != null) ? ((Link) tmpMsg).Source as Entity : client;
                Entity parent = ModelSearchHelper.FindParentByMetaclass(src, "Object");
                if (src == newSupplier) {
                    if (!usedParents.Contains(parent)) return true;
                }
                else if (null == InteractionModelUtil.GetPredecessor(src)
                    && !InteractionModelUtil.HasOutgoingChainMessages(src)) return true;
                usedParents.Add(parent);
                if (null == InteractionModelUtil.GetPredecessor(src)) break;
                tmpMsg = InteractionModelUtil.GetPredecessorMessage(src);
            }
            return (false);
        }

        /// <summary>
        /// Accepts when client has no predecessor and no outgoing messages; otherwise collects the
        /// Object ancestor of each source along the predecessor chain up to the root and accepts
        /// only if newSupplier is not among them.
        /// </summary>
        public static bool IsNewMessageSupplierObjectValid(Entity client, Entity newSupplier) {
            if (null == InteractionModelUtil.GetPredecessor(client)
                && !InteractionModelUtil.HasOutgoingMessages(client))
                return true;
            Entity tmpMsg = null;
            ArrayList usedParents = new ArrayList();
            while(true) { 
                Entity src= (tmpMsg != null) ? ((Link) tmpMsg).Source as Entity : client;
                Entity parent=ModelSearchHelper.FindParentByMetaclass(src,"Object");
                if (!usedParents.Contains(parent)) usedParents.Add(parent);                
                if (null==InteractionModelUtil.GetPredecessor(src)) break;
                tmpMsg=InteractionModelUtil.GetPredecessorMessage(src);
            }
            return (!usedParents.Contains(newSupplier));    
        }

        /// <summary>
        /// Renumbering is skipped for branched messages and messages with branches. The old Y is
        /// read from the shape before its points are overwritten, so this call must stay first.
        /// </summary>
        public static void MoveMessage(IDiagramService diagram, Reference message, SMessageLinkShape shape, Point sourcePoint, Point destPoint) {
            if (!InteractionModelUtil.IsBranchedMessage(message)
                && !InteractionModelUtil.HasBranchedMessages(message))
                changeMessageOrder(diagram, message, shape.SourcePoint.Y, sourcePoint.Y);
            // Both point assignments are made with EventsLocked set, inside a single
            // willChange/changed pair.
            shape.willChange();
            shape.EventsLocked = true;
            shape.SourcePoint = sourcePoint;
            shape.DestinationPoint = destPoint;
            shape.EventsLocked = false;
            shape.changed();
        }

        /// <summary>
        /// oldObj is the destination end when chDest is true and the source end otherwise; the
        /// collaboration is deleted only if every message between its ends was moved to newObj.
        /// </summary>
        public static void RerouteCollaboration(Entity collab, Entity newObj, bool chDest){
            Entity src= ((Link) collab).Source as Entity;
            Entity dstn = ((Link) collab).Destination as Entity;
            Entity oldObj = chDest ? dstn : src;

            //reroute the whole list of messages
            bool success = collaborationMessageRoute(src, dstn, oldObj, newObj, collab);
            //delete collaboration old if it has succeeded and the whole list of messages
            if (success) {
                collab.setObjectPropertyValue("DeleteCategory", 8);
                collab.delete ();
            }
        }

        /// <summary>
        /// Each pass rebuilds the list and takes its first message, so progress depends on the
        /// deleted original no longer being collected. Messages whose destination's Object ancestor
        /// is oldObj are copied with newObj as supplier, the rest through CopyMessage. A failed
        /// copy keeps the original and ends the loop with false; an empty list ends it with true.
        /// </summary>
        private static bool collaborationMessageRoute(Entity src, Entity dstn, Entity oldObj, Entity newObj, Entity collab) {
            bool rerouted = true;
            while (rerouted) {
                Entity message = getNextMessageOnCollabChange(src, dstn, collab);
                if (message == null) break;
                if (oldObj.Equals(InteractionModelUtil.FindParentByMetaclass(((Link) message).Destination as Entity, "Object", true)))
                    rerouted = (null != InteractionModelUtil.CopyMessageWithNewSupplier(message, newObj, true));
                else
                    rerouted = (null != InteractionModelUtil.CopyMessage(message, newObj, false, true, true));
                if (rerouted)
                    message.delete();
            }
            return rerouted;
        }

        /// <summary>
        /// A null result ends the routing loop in collaborationMessageRoute.
        /// </summary>
        private static Entity getNextMessageOnCollabChange(Entity src, Entity dstn, Entity collab) {
            IList messages = getMessagesForCollabChange(src, dstn, collab);
            if (messages.Count == 0) return null;
            return messages[0] as Entity;
        }

        /// <summary>
        /// Sorting with SequenceSorter sets the order in which messages are moved; lists of zero or
        /// one message are returned unsorted.
        /// </summary>
        private static IList getMessagesForCollabChange(Entity src, Entity dstn, Entity collab) {
            ArrayList messages = InteractionModelUtil.CollectMessagesBetweenObjects(src, dstn, ref collab) as ArrayList;
            if (messages.Count > 1)
                messages.Sort(new SequenceSorter());
            return messages;
        }
    }
}
