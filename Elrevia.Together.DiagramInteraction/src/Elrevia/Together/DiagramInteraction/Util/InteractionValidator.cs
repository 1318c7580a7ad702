namespace Elrevia.Together.DiagramInteraction.Util
{
    using System;

    using Entity = Elrevia.Together.OpenAPI3.Model.Elements.Entity;
    using EntityEnumeration = Elrevia.Together.OpenAPI3.Model.Enums.EntityEnumeration;
    using Link = Elrevia.Together.OpenAPI3.Model.Elements.Link;
    using ModelAccess = Elrevia.Together.OpenAPI3.Model.Elements.ModelAccess;
    using Reference = Elrevia.Together.OpenAPI3.Model.Elements.Reference;
    using ReferenceCollection = Elrevia.Together.OpenAPI3.Model.Elements.ReferenceCollection;
    using ReferenceEnumeration = Elrevia.Together.OpenAPI3.Model.Enums.ReferenceEnumeration;

    /// 
    /// This is a helper class responsible for validating entities/references that are part of a sequence or communication diagram.
    /// 
    public class InteractionValidator
    {
        /// <summary>
        /// Runs in three passes over every object on the diagram: clean branch data on all
        /// activations, relink queued messages, then clear oldUIN. The oldUIN values must still be
        /// present while relinking, so they are cleared last.
        /// </summary>
        public static void validateEntities(ReferenceCollection refColl)
        {
            System.Collections.IList delayedProcessingList = new System.Collections.ArrayList();
            System.Collections.IList deleteOldUINList = new System.Collections.ArrayList();
            EntityEnumeration entityIterator = refColl.childEntities();
            while (entityIterator.hasMoreElements())
            {
                Entity obj = (Entity)entityIterator.next();

                // only process if this entity is an object 
                if ("Object".Equals(obj.getUniqueName().getMetaclass()))
                {
                    EntityEnumeration objEntityIterator = obj.childEntities();
                    while (objEntityIterator.hasMoreElements())
                    {
                        Entity objChild = (Entity)objEntityIterator.next();
                        if ("Activation".Equals(objChild.getUniqueName().getMetaclass()))
                        {
                            // messages of nested activation chains are collected here
                            // and processed after all activations have been visited
                            updateBranchActivationsRecursively((Entity)objChild, delayedProcessingList);
                        }
                    }
                }
            }

            // A failure while relinking one message is swallowed, so the remaining queued messages
            // are still processed.
            foreach (Entity oldUINElem in delayedProcessingList)
            {
                try
                {
                    validateActivationsRecursively((Entity)oldUINElem, refColl, deleteOldUINList);
                }
                catch (Exception)
                {
                    // a message that cannot be relinked is skipped
                }
            }

            // only need to clear the oldUIN property after the branched activation
            //  properties have been updated (on all the entities) 
            foreach (Entity e in deleteOldUINList)
            {
                e.setPropertyValue("oldUIN", null);
            }
            delayedProcessingList.Clear();
            delayedProcessingList = null;
            deleteOldUINList.Clear();
            deleteOldUINList = null;
        }

        /// <summary>
        /// Drops deleted entries from Branched_Activations and removes the list once it is empty.
        /// Message links whose activation has lost its anchor are queued for relinking, and the
        /// recursion descends into nested activations and conditional blocks.
        /// </summary>
        private static void updateBranchActivationsRecursively(Entity act, System.Collections.IList delayedProcessingList)
        {
            // remove elements which are now deleted from the referenced list first
            System.Collections.IList branchActivations = act.getObjectPropertyValue("Branched_Activations") as System.Collections.IList;
            if (branchActivations != null)
            {
                // Walks backwards so that RemoveAt does not shift entries that are still to be
                // checked.
                for (int i = branchActivations.Count - 1; i >= 0; i--)
                {
                    Entity referedElem = branchActivations[i] as Entity;
                    if (referedElem.isDeleted())
                    {
                        branchActivations.RemoveAt(i);
                    }
                }
                // if the list is empty after this (or it was already empty) -- then remove 
                //  the list from this activation
                if (branchActivations.Count == 0)
                {
                    act.setObjectPropertyValue("Branched_Activations", null);
                }
            }

            //children
            EntityEnumeration childEntities = act.childEntities();
            while (childEntities.hasMoreElements())
            {
                Entity child = (Entity)childEntities.next();
                string childName = child.getUniqueName().getMetaclass();
                if ("Message Link".Equals(childName))
                {
                    // if the child is a propagate message and its activation has no linked parent --
                    //  then it is queued so that it can be linked back to an existing parent later
                    string branchUIN = child.getPropertyValue("branchingAnchorUid");
                    object linkedParent = act.getObjectPropertyValue("Anchor_Activation");
                    if (branchUIN != null)
                    {
                        if (linkedParent == null)
                        {
                            delayedProcessingList.Add(child);
                        }
                    }
                    else if (linkedParent != null && !hasBranchedMessage(act))
                    {
                        // An activation none of whose messages has a branching anchor uid has no
                        // reason to stay anchored, so the stale anchor is cleared.
                        act.setObjectPropertyValue("Anchor_Activation", null);
                    }

                }
                else if ("Activation".Equals(childName) || "Conditional Block".Equals(childName))
                {
                    updateBranchActivationsRecursively(child, delayedProcessingList);
                }
            }
        }

        /// <summary>
        /// Tells whether a message the activation sends is branched.
        /// </summary>
        private static bool hasBranchedMessage(Entity act)
        {
            EntityEnumeration childEntities = act.childEntities();
            while (childEntities.hasMoreElements())
            {
                Entity child = (Entity)childEntities.next();
                if ("Message Link".Equals(child.getUniqueName().getMetaclass()) && InteractionModelUtil.IsBranchedMessage(child))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the entity named by the message's branchingAnchorUid. If that entity is gone or
        /// lies on another diagram, a message under the same object whose oldUIN matches is used
        /// instead, and the uid is rewritten to point at it. Such a message is added to
        /// processedElems so its oldUIN is cleared later. When nothing matches, the unresolved
        /// entity, possibly null, is returned.
        /// </summary>
        private static Entity updateBranchAnchorUIN(Entity message, ReferenceCollection refColl, System.Collections.IList processedElems)
        {
            object metaVal = message.getPropertyValue("branchingAnchorUid");
            string branchUIN = null;

            branchUIN = (string)metaVal;

            Entity originalParent = message.getModel().findElement(branchUIN) as Entity;
            if (originalParent == null || !refColl.Equals(Elrevia.Together.OpenAPI3.Model.Utils.ModelSearchHelper.FindParentDiagram(originalParent)))
            {
                // look for other message linked objects in this root activation whose 
                //  OldUin matches our current missing parent uin
                Entity linkOrigin = ((Link)message).Source as Entity;
                Entity origin = InteractionModelUtil.FindParentByMetaclass(linkOrigin, "Object", false);
                System.Collections.IList messages = InteractionModelUtil.CollectMessagesFromParent(origin);
                foreach (Entity msgOnRoot in messages)
                {
                    string oldUIN = msgOnRoot.getPropertyValue("oldUIN");
                    if (oldUIN != null && oldUIN.Equals(branchUIN))
                    {
                        // here we found the oldUIN from the original referenced entity and we now need 
                        // to update the missing branchingAnchorUid to point to this message which refers
                        // to the same entity.
                        message.setPropertyValue("branchingAnchorUid",
                                             msgOnRoot.getUniqueName().getUin());
                        if (!processedElems.Contains(msgOnRoot))
                        {
                            processedElems.Add(msgOnRoot);
                        }
                        // stuff the original parent with the one that was linked by the same UIN
                        originalParent = msgOnRoot;
                        break;
                    }
                }
            }
            return originalParent;
        }

        /// <summary>
        /// Branches the activation that is the message's source from the source of its resolved
        /// anchor message. An unresolved anchor makes the cast or call fail, and the caller catches
        /// that.
        /// </summary>
        private static void validateActivationsRecursively(Entity act, ReferenceCollection refColl, System.Collections.IList processedElems)
        {
            Link link = (Link)act;
            Entity actSource = link.Source as Entity;

            Entity originalParent = updateBranchAnchorUIN(act, refColl, processedElems);
            Entity parentSource = ((Link)originalParent).Source as Entity;

            InteractionModelUtil.BranchActivation(parentSource, actSource, false);
        }

        /// <summary>
        /// Collects the root message references of each object's activations, sorts them into chain
        /// order and numbers them from 1. With three roots the chain numbers are "1", "2" and "3".
        /// </summary>
        public static void validateReferences(ReferenceCollection refColl)
        {
            System.Collections.ArrayList sortedRefList = new System.Collections.ArrayList();

            ReferenceEnumeration refs = refColl.references();
            while (refs.hasMoreElements())
            {
                Reference parentRef = (Reference)refs.next();
                if (!parentRef.isDeleted())
                {
                    string metaclass = parentRef.getUniqueName().getMetaclass();
                    // only process if the metaclass type is Object
                    if ("Object".Equals(metaclass))
                    {
                        validateActivationsRecursively(parentRef, refColl, sortedRefList);
                    }
                }
            }

            //Update the ChainNumber property for each sorted reference
            if (sortedRefList.Count > 0)
            {
                sortedRefList.Sort(new ReferenceChainComparer());
                int id = 1;
                foreach (Reference rootRef in sortedRefList)
                {
                    rootRef.setPropertyValue("ChainNumber", (id++).ToString());
                }
            }

            // stash all sorted reference list onto the diagram in the event that the diagram is closed before it is opened
            refColl.setObjectPropertyValue("Chain_Sequence", sortedRefList);
        }

        private static bool isSequenceDiagram(ReferenceCollection refColl)
        {
            string viewType = refColl.getPropertyValue("ViewType");
            return "Sequence".Equals(viewType);
        }

        /// <summary>
        /// An activation whose predecessor is shown on this diagram only gets its order rewritten.
        /// Other activations that hold shown messages also add those messages as chain roots.
        /// </summary>
        private static void validateActivationsRecursively(Reference objectRef, ReferenceCollection refColl, System.Collections.ArrayList sortedRefList)
        {
            Entity originalParentEntity = objectRef.getEntity();
            EntityEnumeration childEntities = originalParentEntity.childEntities();
            while (childEntities.hasMoreElements())
            {
                Entity child = (Entity)childEntities.next();
                string childName = child.getUniqueName().getMetaclass();
                if ("Activation".Equals(childName))
                {
                    bool activationHasPredecessor = hasMissingChildPredecessor((Entity)child, refColl);
                    bool activationHasMessageChildren = hasChildMessageLinksInActivation((Entity)child, refColl);

                    if ((!activationHasPredecessor) && (activationHasMessageChildren != false))
                    {
                        // gets applied recursively
                        validateMessagesRecursively(child, true, refColl, sortedRefList);
                    }
                    else if (activationHasPredecessor)
                    {
                        validateMessagesRecursively(child, true, refColl);
                    }
                }
            }
        }

        private static void validateMessagesRecursively(Entity origin, bool applyOrder, ReferenceCollection refColl, System.Collections.ArrayList sortedRefList)
        {
            // cycle through contained entities
            EntityEnumeration childEntities = origin.childEntities();
            while (childEntities.hasMoreElements())
            {
                Entity child = (Entity)childEntities.next();
                if ("Message Link".Equals(child.getUniqueName().getMetaclass()))
                {
                    //Find Reference
                    Reference childRef = refColl.FindReferenceForOrigin(child);
                    if (childRef != null)
                    {
                        sortedRefList.Add(childRef);
                    }
                }
            }
            if (applyOrder)
            {
                setPredecessors(origin, refColl);
            }
        }

        /// <summary>
        /// Sets Predecessor_Id from the PredecessorUin of the activation, or of the nearest
        /// enclosing activation for a conditional block. For an unanchored origin it then renumbers
        /// the messages and statements in sorted order.
        /// </summary>
        private static void validateMessagesRecursively(Entity origin, bool applyOrder, ReferenceCollection refColl)
        {
            bool isCondBlk = "Conditional Block".Equals(origin.getUniqueName().getMetaclass());
            string stmtPredUin = null;
            if (isCondBlk)
            {
                Entity parent = origin.getParent();
                // Assumes a conditional block always sits inside an activation, otherwise
                // getParent eventually returns nothing and the loop fails.
                while (!"Activation".Equals(parent.getUniqueName().getMetaclass()))
                    parent = parent.getParent();
                stmtPredUin = parent.getPropertyValue("PredecessorUin");
            }
            else
            {
                stmtPredUin = origin.getPropertyValue("PredecessorUin");
            }

            Reference fromRef = null;
            Reference toRef = null;
            if (stmtPredUin != null)
            {
                Entity fromEntity = ModelAccess.getInstance().findElement(stmtPredUin) as Entity;
                fromRef = refColl.FindReferenceForOrigin(fromEntity);
                toRef = refColl.FindReferenceForOrigin(origin);
                if (!isCondBlk && toRef != null && fromRef != null)
                {
                    toRef.setObjectPropertyValue("Predecessor_Id", fromRef.getUniqueName().getID());
                }
            }

            // need to resort and rewrite the order/predecessors on this activation recursively because of paste copy
            object metaVal = origin.getObjectPropertyValue("Anchor_Activation");

            // Only unanchored activations are renumbered; branched ones are skipped here.
            if (metaVal == null)
            {
                int orderVal = 0;
                int stmtOrder = 0;

                System.Collections.ArrayList parentMsgEntities = new System.Collections.ArrayList();

                System.Collections.Hashtable links = new System.Collections.Hashtable();
                System.Collections.ArrayList allLinks = new System.Collections.ArrayList();
                allLinks.AddRange(InteractionModelUtil.CollectMessagesFromActivation(origin));
                allLinks.AddRange(InteractionModelUtil.CollectStatementsOnParent(origin));
                foreach (Entity child in allLinks)
                {
                    string metaclass = child.getUniqueName().getMetaclass();
                    if ("Message Link".Equals(metaclass) || "Conditional Block".Equals(metaclass))
                    {
                        Reference parentRef = refColl.FindReferenceForOrigin(child);

                        if (parentRef != null)
                        {
                            links[child] = parentRef;
                            parentMsgEntities.Add(child);
                        }
                    }
                }
                allLinks.Clear();
                allLinks = null;

                // sort the message entities for an activation.. and build it's order
                if (parentMsgEntities.Count > 0)
                {
                    parentMsgEntities.Sort(new OrderSorter());

                    foreach (Entity childEntity in parentMsgEntities)
                    {
                        Reference parentRef = links[childEntity] as Reference;
                        string metaclass = parentRef.getUniqueName().getMetaclass();
                        if ("Message Link".Equals(metaclass))
                        {
                            // Inside a conditional block the existing message numbers are kept and
                            // only read, so the nested statements continue from them.
                            if (!isCondBlk)
                                parentRef.setObjectPropertyValue("OrderNumber", ++orderVal);
                            else
                            {
                                object metaOrderVal = parentRef.getObjectPropertyValue("OrderNumber");
                                if (metaOrderVal != null)
                                    orderVal = (int)metaOrderVal;
                            }

                            // Statement numbering restarts after each message. A message numbered
                            // 2 followed by two blocks gives them order 2 with statement orders 1
                            // and 2.
                            stmtOrder = 0;
                            // Sequence diagrams take their predecessor from order alone, so the
                            // predecessor is set only for other diagram kinds.
                            if (!isSequenceDiagram(refColl) && fromRef != null)
                            {
                                parentRef.setObjectPropertyValue("Predecessor_Id", fromRef.getUniqueName().getID());
                            }
                        }
                        else if ("Conditional Block".Equals(metaclass))
                        {
                            //child-condblk, stamp the same order value that's on it's activation
                            parentRef.setObjectPropertyValue("OrderNumber", orderVal);
                            parentRef.setObjectPropertyValue("StmtOrderNumber", ++stmtOrder);
                        }
                    }
                }

                parentMsgEntities.Clear();
                parentMsgEntities = null;
                links.Clear();
                links = null;
            }

            if (applyOrder)
                setPredecessors(origin, refColl);
        }

        /// <summary>
        /// Recurses into the direct child activations and conditional blocks of origin, and from
        /// there into all deeper levels.
        /// </summary>
        private static void setPredecessors(Entity origin, ReferenceCollection refColl)
        {
            EntityEnumeration activationEntities = origin.childEntities();
            while (activationEntities.hasMoreElements())
            {
                Entity child = (Entity)activationEntities.next();
                string metaclass = child.getUniqueName().getMetaclass();
                if ("Activation".Equals(metaclass)
                    || "Conditional Block".Equals(metaclass))
                {
                    validateMessagesRecursively(child, true, refColl);
                }
            }
            return;
        }

        //
        //Determines whether the predecessor of the entity behind the passed reference
        //is shown on the diagram.
        //
        private static bool hasMissingChildPredecessor(Reference reference, ReferenceCollection refColl)
        {
            Entity refEntity = reference.getEntity();
            return hasMissingChildPredecessor(refEntity, refColl);
        }

        //
        //Determines whether the predecessor of the passed entity is shown on the diagram.
        //
        private static bool hasMissingChildPredecessor(Entity refEntity, ReferenceCollection refColl)
        {
            string predecessorUIN = refEntity.getPropertyValue("PredecessorUin");

            if (predecessorUIN != null)
            {
                Entity missingEntity = ModelAccess.getInstance().findElement(predecessorUIN) as Entity;
                Reference missingRef = refColl.FindReferenceForOrigin(missingEntity);
                if (missingRef != null)
                    return true;
            }
            return false;
        }

        //
        //Determines if the passed activation reference has Message Link children.
        //
        private static bool hasChildMessageLinksInActivation(Reference reference)
        {
            Reference child;
            string childName;
            ReferenceEnumeration childReferences = reference.references();
            while (childReferences.hasMoreElements())
            {
                child = (Reference)childReferences.next();
                childName = child.getUniqueName().getMetaclass();
                if ("Message Link".Equals(childName))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool hasChildMessageLinksInActivation(Entity refEntity, ReferenceCollection refColl)
        {
            EntityEnumeration childEntities = refEntity.childEntities();
            while (childEntities.hasMoreElements())
            {
                Entity child = (Entity)childEntities.next();
                string childName = child.getUniqueName().getMetaclass();
                if ("Message Link".Equals(childName))
                {
                    Reference childRef = refColl.FindReferenceForOrigin(child);
                    if (childRef != null)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This class is a utility comparator for sorting message references by chain according to their proper index.
        /// </summary>
        private class ReferenceChainComparer : System.Collections.IComparer
        {
            /// <summary>
            /// Marks a missing ChainNumber so that such references sort after numbered ones.
            /// </summary>
            private int maxValue = System.Int32.MaxValue;

            /// 
            /// Implements the IComparer's Compare contract for our class.
            /// 
            public int Compare(object elem1, object elem2)
            {
                // check for quick same reference
                if (elem1 == elem2)
                    return 0;
                // check for NULLs
                if (elem1 == null)
                    return -1;
                if (elem2 == null)
                    return 1;

                // types better damn match...
                Reference ref1 = elem1 as Reference;
                Reference ref2 = elem2 as Reference;

                Entity origin1 = ref1.getEntity();
                Entity origin2 = ref2.getEntity();
                // On the same diagram the entities' own ChainNumber decides the order, and equal
                // numbers compare as 0.
                if (isWithinSameDiagram(origin1, origin2))
                {
                    int comparisonVal1 = System.Convert.ToInt32(origin1.getPropertyValue("ChainNumber"));
                    int comparisonVal2 = System.Convert.ToInt32(origin2.getPropertyValue("ChainNumber"));

                    // for the same diagram, sort by chain number on the entity...like alpha order
                    if (comparisonVal1 > comparisonVal2)
                        return 1;
                    else if (comparisonVal1 < comparisonVal2)
                        return -1;
                    else
                        return 0;
                }

                // Different diagrams -- Step through number values -- 
                //   Find parent Message == parent to source OR
                //   Find the referent Message in same diagram

                int orderVal1 = maxValue;
                int orderVal2 = maxValue;

                string orderString1 = ref1.getPropertyValue("ChainNumber");
                if (orderString1 != null)
                    orderVal1 = System.Convert.ToInt32(orderString1);

                string orderString2 = ref2.getPropertyValue("ChainNumber");
                if (orderString2 != null)
                    orderVal2 = System.Convert.ToInt32(orderString2);

                // If either reference lacks a chain number, the OrderNumber values of the ends on
                // the shared object decide. When those are equal or no object is shared, the order
                // falls back to the chain values.
                if (orderVal1 == maxValue || orderVal2 == maxValue)
                {
                    //		On different diagrams
                    //		Is Source Parent Object the Same Parent Object? 1
                    //		Is Destination Parent Object the same parent object? 2
                    //		Is Source Parent Object the same destination parent object? 3
                    //		Is Destination Parent Object the same as Source Parent Object?  4
                    int comparison = compareParents(ref1, ref2);
                    if (comparison != 0)
                    {
                        Entity originSrcEntity = ((Reference)(ref1).Source).getEntity();
                        Entity originDestEntity = ((Reference)(ref1).Destination).getEntity();
                        Entity comparisonSrcEntity = ((Reference)(ref2).Source).getEntity();
                        Entity comparisonDestEntity = ((Reference)(ref2).Destination).getEntity();
                        int originalSrcValue = System.Convert.ToInt32(((Entity)originSrcEntity).getPropertyValue("OrderNumber"));
                        int originalDestValue = System.Convert.ToInt32(((Entity)originDestEntity).getPropertyValue("OrderNumber"));

                        int comparisonSrcValue = System.Convert.ToInt32(((Entity)comparisonSrcEntity).getPropertyValue("OrderNumber"));
                        int comparisonDestValue = System.Convert.ToInt32(((Entity)comparisonDestEntity).getPropertyValue("OrderNumber"));

                        int comparisonValue1 = 0;
                        int comparisonValue2 = 0;
                        if (comparison == 1)
                        {
                            comparisonValue1 = originalSrcValue;
                            comparisonValue2 = comparisonSrcValue;
                        }
                        else if (comparison == 2)
                        {
                            comparisonValue1 = originalDestValue;
                            comparisonValue2 = comparisonDestValue;
                        }
                        else if (comparison == 3)
                        {
                            comparisonValue1 = originalSrcValue;
                            comparisonValue2 = comparisonDestValue;
                        }
                        else if (comparison == 4)
                        {
                            comparisonValue1 = originalDestValue;
                            comparisonValue2 = comparisonSrcValue;
                        }

                        if (comparisonValue1 > comparisonValue2)
                            return 1;
                        else if (comparisonValue1 < comparisonValue2)
                            return -1;
                    }
                }

                if (orderVal1 > orderVal2)
                    return 1;
                if (orderVal1 < orderVal2)
                    return -1;

                return 0;
            }


            /// 
            /// Compares the parent objects of the ends of the two passed messages.
            /// 
            /// Returns the number of the first test that is true 
            ///   0 = not equal
            ///	1 = Is Source Parent Object the Same Parent Object?
            ///	2 = Is Destination Parent Object the same parent object?
            ///	3 = Is Source Parent Object the same destination parent object?
            ///	4 = Is Destination Parent Object the same as Source Parent Object?
            /// 
            private int compareParents(Reference elem1, Reference elem2)
            {
                Reference link1SrcObject = InteractionModelUtil.FindParentByMetaclass((elem1).Source as Reference, "Object", false);
                Reference link1DestObject = InteractionModelUtil.FindParentByMetaclass((elem1).Destination as Reference, "Object", false);

                Reference link2SrcObject = InteractionModelUtil.FindParentByMetaclass((elem2).Source as Reference, "Object", false);
                Reference link2DestObject = InteractionModelUtil.FindParentByMetaclass((elem2).Destination as Reference, "Object", false);

                if (link1SrcObject == link2SrcObject)
                    return 1;
                if (link1DestObject == link2DestObject)
                    return 2;
                if (link1SrcObject == link2DestObject)
                    return 3;
                if (link1DestObject == link2SrcObject)
                    return 4;
                return 0;
            }

            private bool isWithinSameDiagram(Entity elem1, Entity elem2)
            {
                return Elrevia.Together.OpenAPI3.Model.Utils.ModelSearchHelper.FindParentDiagram(elem1) == Elrevia.Together.OpenAPI3.Model.Utils.ModelSearchHelper.FindParentDiagram(elem2);
            }
        }
    }
}
