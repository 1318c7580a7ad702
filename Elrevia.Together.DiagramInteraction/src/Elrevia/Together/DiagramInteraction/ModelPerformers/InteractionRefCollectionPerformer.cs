/*
 * Converts the layout and message properties of an interaction diagram from keys stored on
 * entities, or spelled with capitalized prefixes, into lowercase seq_/col_ properties on the
 * matching references. It also renumbers activations and updates whether each activation is shown,
 * every time the collection is initialized or modified. Initialized runs the conversion only when
 * CheckInteractionModelEnsureNormalized finds such keys. After that, both overrides run
 * correctActivationCondition for views other than Collaboration, followed by the two validator
 * calls. The conversion first moves positions for the top-level entities and the whole reference
 * tree. It then follows message chains depth-first from their first messages and collects each
 * visited message, so comprehendActivations can assign order numbers for each parent afterwards.
 * The class has no fields, so its methods share data only through the model's property values.
 */
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Extension.Cache;
using Elrevia.Together.ModelBasics;
using Elrevia.Together.ModelBasics.BasicPerformers;
using System.Collections;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
    /// <summary>
    /// Overrides the base performer's Initialized and Modified callbacks. Every helper is private
    /// and works only on the collection and entities passed in.
    /// </summary>
    public class InteractionRefCollectionPerformer : BasicRefCollectionPerformer
    {
        #region BasicRefCollectionPerformer overrides
        /// <summary>
        /// Converts only when old-format keys are present, so an already converted model is not
        /// rewritten on every load. Every path returns true.
        /// </summary>
        protected override bool Initialized(ReferenceCollection refColl)
        {
            if (CheckInteractionModelEnsureNormalized(refColl))
            {
                // The conversion runs before the correction and the validation, so those steps see
                // the converted ChainNumber, OrderNumber and link point properties.
                comprehendInteractionModel(refColl);
            }

            // The comparison uses string Equals on the property value. A missing ViewType (null)
            // therefore counts as not Collaboration, and the correction runs.
            if (!"Collaboration".Equals(refColl.getPropertyValue("ViewType")))
            {
                //corrigate x locations for activations
                correctActivationCondition(refColl, refColl);
            }
            // Validation runs after the correction, whatever the view type.
            InteractionValidator.validateEntities(refColl);
            InteractionValidator.validateReferences(refColl);

            return true;
        }

        /// <summary>
        /// Repeats the correction and validation of Initialized without the conversion. The delta
        /// is not consulted, so every change rechecks the whole collection. Always returns true.
        /// </summary>
        protected override bool Modified(ReferenceCollection refColl, ElementDelta delta)
        {
            if (!"Collaboration".Equals(refColl.getPropertyValue("ViewType")))
            {
                //corrigate x locations for activations
                correctActivationCondition(refColl, refColl);
            }
            InteractionValidator.validateEntities(refColl);
            InteractionValidator.validateReferences(refColl);
            return true;
        }

        #endregion
        /// <summary>
        /// ensures the correct location alignment for all referencing activations
        /// making use of their origin locations.
        /// <para>
        /// 
        /// An activation subdiagram reference has to be aligned always with
        /// the SD where its origin is modelled. Some previous saved
        /// models may have the SD top references in the wrong position
        /// due origin move operations.
        /// 
        /// </para>
        /// </summary>
        /// <param name="g"></param>
        /// <param name="o"></param>
        private void correctActivationCondition(Reference g, ReferenceCollection o)
        {
            // The references of g are walked, and o is used for the participant lookups.
            // initializeReferences(true) is called again at each level of the recursion, not only
            // once.
            o.initializeReferences(true);
            ReferenceEnumeration r = g.references();
			
            while (r.hasMoreElements())
            {
                Reference reference = r.next();
                // The branch is chosen by the metaclass of the reference's entity; references of
                // any other metaclass are skipped along with their children.
                string metaobject = reference.getEntity().getUniqueName().getMetaclass();
                if ("Activation" == metaobject)
                {
                    // An activation that at least one link reference names as participant is
                    // shown: its autohidden value is cleared and its nested references are
                    // corrected too. Otherwise it is hidden, and its nested references are not
                    // visited.
                    if (o.getLinkReferencesByParticipant(reference.getUniqueName().getID()).MoveNext())
                    {
                        reference.setObjectPropertyValue("autohidden", null);
                        correctActivationCondition(reference, o);
                    }
                    else
                    {
                        //is used by no messages, must be hidden
                        reference.setObjectPropertyValue("autohidden", true);
                    }

                    //needed by activation reference normalization
                    ((PropertyCache)reference).ClearPropertyCache(null, true);
                }
                else if ("Object" == metaobject)
                {
                    // Object references are never hidden themselves; they are only descended into,
                    // so that the activations under them are reached.
                    correctActivationCondition(reference, o);
                }
            }
        }

        /// <summary>
        /// to ensure normalization of model between versions
        /// the model has to be preloaded with property values which result
        /// in the correct layout on the screen. Models saved by older versions
        /// keep their position properties on the entities. These are corrected
        /// by moving them (f.e. activations) to the correct locations.
        /// </summary>
        /// <returns>
        /// <code>TRUE</code>  if a position correction is required.
        /// <code>FALSE</code> if no position critical properties exists.
        /// </returns>
        private bool CheckInteractionModelEnsureNormalized(ReferenceCollection refColl)
        {
            // Only the collection's own childEntities and references() are scanned, without
            // descending into their children. The first matching key on any one of them returns
            // true at once.
            EntityEnumeration entities = refColl.childEntities();
            while (entities.hasMoreElements())
            {
                Entity entity = entities.next();
                // Entities are tested for eight keys: bounds and Left, each in lowercase and
                // capitalized spellings.
                if (entity.getPropertyValue("seq_bounds") != null
                    || entity.getPropertyValue("col_bounds") != null
                    || entity.getPropertyValue("seq_Left") != null
                    || entity.getPropertyValue("col_Left") != null
                    || entity.getPropertyValue("Seq_bounds") != null
                    || entity.getPropertyValue("Collab_bounds") != null
                    || entity.getPropertyValue("Seq_Left") != null
                    || entity.getPropertyValue("Collab_Left") != null)
                {
                    return true;
                }
            }
            // References are tested only for the four Left keys, not for bounds.
            ReferenceEnumeration refs = refColl.references();
            while (refs.hasMoreElements())
            {
                Reference reference = refs.next();
                if (reference.getPropertyValue("seq_Left") != null
                    || reference.getPropertyValue("col_Left") != null
                    || reference.getPropertyValue("Seq_Left") != null
                    || reference.getPropertyValue("Collab_Left") != null)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// comprehend the interaction model resulting of the merge
        /// of these key properties:
        /// <list type="bullet">
        /// <item>source of a communication link/constructor link/desctructor link
        /// <item>target of communication/constructor modify loading order to show
        /// a visible chain in the sequence diagram
        /// </item>
        /// </list>
        /// 
        /// Basic asumptions
        /// <list type="bullet">
        /// <item>none of the chain links has an order number
        /// <item>every time when browse for the next message it's returned the link with order number 2
        /// </item>
        /// </list>
        /// </summary>
        /// <param name="refColl"></param>
        private void comprehendInteractionModel(ReferenceCollection refColl)
        {
            // Holds every Message Link found directly under an activation of an object entity that
            // passes isStartOfChain.
            ArrayList firstMessages = new ArrayList();
            EntityEnumeration objectEntities = refColl.childEntities();

            while (objectEntities.hasMoreElements())
            {
                Entity type = objectEntities.next();
                // May be null when the entity has no reference in this collection.
                // comprehendInteractionRef then only clears the entity's properties.
                Reference typeReference = refColl.FindReferenceForOrigin(type);
                string metaobject = type.getUniqueName().getMetaclass();

                if ("Object".Equals(metaobject))
                {
                    // Object entities get their Constructed/Destructed flags converted and their
                    // positions moved before their children are examined.
                    comprehendActivation(type, typeReference);

                    EntityEnumeration objectChildren = type.childEntities();
                    while (objectChildren.hasMoreElements())
                    {
                        Entity childElement = objectChildren.next();

                        string childMetaobject = childElement.getUniqueName().getMetaclass();

                        // Only Collaboration Link, Dependency Link and Activation children are
                        // handled; any other child of an object is skipped.
                        if ("Collaboration Link".Equals(childMetaobject))
                        {
                            Reference reference = refColl.
                                FindReferenceForOrigin(childElement);

                            //Normalize
                            comprehendInteractionLink(childElement, reference);

                        }
                        else if ("Dependency Link".Equals(childMetaobject))
                        {
                            Reference reference = refColl.
                                FindReferenceForOrigin(childElement);
                            comprehendDependencyLink(childElement, reference);

                        }
                        else if ("Activation".Equals(childMetaobject))
                        {
                            // Only Message Links directly under an activation are examined here.
                            // Later messages of a chain are reached through the recursion in
                            // comprehendMessage.
                            EntityEnumeration activationChildren = ((Container)childElement).childEntities();
                            while (activationChildren.hasMoreElements())
                            {
                                Entity activationChild = activationChildren.next();
                                string activationChildMetaobject = activationChild.getUniqueName().getMetaclass();

                                if ("Message Link".Equals(activationChildMetaobject))
                                {

                                    if (isStartOfChain(activationChild))
                                    {
                                        firstMessages.Add(activationChild);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Entities that are not objects only get their positions moved to their
                    // reference.
                    comprehendInteractionRef(type, typeReference);
                }
            }


            // Runs after the entity pass. Entities already cleared above have nothing left to
            // contribute, so these references mostly get their own old keys rewritten by
            // comprehendRef.
            comprehendReferences(((Reference)refColl).references());

            // ChainSorter fixes the order in which chains are walked.
            firstMessages.Sort(new ChainSorter());

            // Receives each visited message in pre-order across all chains. comprehendActivations
            // re-sorts it.
            ArrayList buildDeque = new ArrayList();

            // start from calculated firstMessages
            foreach (Entity createMessageLink in firstMessages)
            {
                comprehendMessage(createMessageLink, refColl, buildDeque);
            }
            // The OrderNumber values written during the walk are overwritten here by a second
            // numbering in SequenceSorter order.
            comprehendActivations(buildDeque);
        }
        /// <summary>
        /// For each message in SequenceSorter order, gives its destination activation the next
        /// number among activations of the same parent. A chain start's source activation is
        /// numbered first.
        /// </summary>
        private void comprehendActivations(ArrayList newmodelstructure)
        {
            Hashtable activations = new Hashtable();

            newmodelstructure.Sort(new SequenceSorter());

            foreach (Entity messageLink in newmodelstructure)
            {
                // comprehendMessage nulled the OrderNumber of a chain start that had a reference.
                // Convert.ToInt32 turns that null into 0, so the start still passes the test here.
                if (isStartOfChain(messageLink))
                {
                    Entity sourceEntity = ((Elrevia.Together.OpenAPI3.Model.Elements.Link)messageLink).Source as Elrevia.Together.OpenAPI3.Model.Elements.Entity;
                    // Counters are kept per parent, the object that owns the activation, so
                    // activations on different objects are numbered independently.
                    int sourceOrderNr = getActivationNumber(activations, sourceEntity.getParent());
                    sourceEntity.setPropertyValue("OrderNumber", sourceOrderNr.ToString());
                }
                Entity targetEntity = ((Elrevia.Together.OpenAPI3.Model.Elements.Link)messageLink).Destination as Elrevia.Together.OpenAPI3.Model.Elements.Entity;
                // Every message numbers its destination, so an activation reached by several
                // messages ends with the number from the last one in sorted order.
                int targetOrderNr = getActivationNumber(activations, targetEntity.getParent());
                targetEntity.setPropertyValue("OrderNumber", targetOrderNr.ToString());
            }
        }

        /// <summary>
        /// A counter per key that starts at 1. The first call for a key stores 2 and returns 1;
        /// later calls return the stored value and store one more. For example, three calls with
        /// the same parent return 1, 2 and 3 and leave 4 in the table.
        /// </summary>
        private int getActivationNumber(Hashtable hash, Entity key)
        {

            if (!hash.Contains(key))
            {
                hash[key] = 0 + 2;
                return 0 + 1;
            }
            else
            {
                int currentNr = (int)hash[key];
                hash[key] = currentNr + 1;
                return currentNr;
            }
        }

        // for entity data comprehende only - no interaction hierarchy calculation
        private void comprehendReferences(ReferenceEnumeration refs)
        {
            // Depth-first over the whole reference tree. Each reference first takes its entity's
            // properties, then has its own old keys rewritten, and only then are its children
            // processed.
            while (refs.hasMoreElements())
            {
                Reference nextRef = refs.next();
                Entity refTarget = nextRef.getEntity();
                // If this writes seq_bounds onto the reference, comprehendRef below returns at its
                // first check for this reference.
                comprehendInteractionRef(refTarget, nextRef);
                comprehendRef(nextRef);
                comprehendReferences(nextRef.references());
            }
        }

        /// <summary>
        /// Converts one message, then recursively the messages nested under its destination
        /// activation. Each message is added to buildDeque before its nested ones, so the list is
        /// in pre-order.
        /// </summary>
        private void comprehendMessage(Entity messageLink, ReferenceCollection collRef, ArrayList buildDeque)
        {
            buildDeque.Add(messageLink);

            // Numeric Creation/Destruction flags and Synchronization codes are converted on the
            // message itself.
            comprehendActivationPropertys(messageLink, "Creation");
            comprehendActivationPropertys(messageLink, "Destruction");
            comprehendSynchromesageProperty(messageLink);

            // May be null. The link points are then cleared on the message without being stored
            // anywhere.
            Reference refMessageLink = collRef.FindReferenceForOrigin(messageLink);
            // MessageLink normalization
            if (refMessageLink != null)
            {
                comprehendInteractionLink(messageLink, refMessageLink);
            }



            // The chain start keeps ChainNumber, loses OrderNumber, and copies ChainNumber to its
            // reference, but only when a reference exists. Every other visited message loses
            // ChainNumber, so afterwards it fails isStartOfChain.
            if (isStartOfChain(messageLink))
            {
                // set ChainNumber - start of chain
                if (refMessageLink != null)
                {
                    messageLink.setPropertyValue("OrderNumber", null);
                    refMessageLink.setPropertyValue("ChainNumber",
                                messageLink.getPropertyValue("ChainNumber"));
                }


                Entity originActivationEntity = ((Elrevia.Together.OpenAPI3.Model.Elements.Link)messageLink).Source as Elrevia.Together.OpenAPI3.Model.Elements.Entity;

                // The source activation is numbered, and its positions moved, only in this
                // chain-start branch.
                int sequencenumber = InteractionModelUtil.GetAvailableActivationOrder(((Element)originActivationEntity).getParent());
                originActivationEntity.setPropertyValue("OrderNumber", sequencenumber.ToString());

                Reference refOriginActivation = collRef.FindReferenceForOrigin(originActivationEntity);
                comprehendInteractionRef(originActivationEntity, refOriginActivation);
            }
            else
            {
                messageLink.setPropertyValue("ChainNumber", null);
            }



            // Every message, start or not, numbers its destination activation and moves that
            // activation's positions to its reference.
            Entity destinationActivationEntity = ((Elrevia.Together.OpenAPI3.Model.Elements.Link)messageLink).Destination as Elrevia.Together.OpenAPI3.Model.Elements.Entity;
            int sequenceNumber = InteractionModelUtil.GetAvailableActivationOrder(((Element)destinationActivationEntity).getParent());
            destinationActivationEntity.setPropertyValue("OrderNumber", sequenceNumber.ToString());

            Reference refDestinationActivation = collRef.FindReferenceForOrigin(destinationActivationEntity);
            comprehendInteractionRef(destinationActivationEntity, refDestinationActivation);

            // pass predecessing activation as additional information
            destinationActivationEntity.setPropertyValue("PredecessorUin", ((Element)messageLink).getUniqueName().getUin());

            // collect succeeding messages below activated operation
            System.Collections.IList innerMessages = InteractionModelUtil.CollectSortedMessagesFromActivation(destinationActivationEntity, false);
            // Nested messages are handled before this activation's return links and this message's
            // dependency labels, so a whole nested call tree is finished first.
            foreach (Entity nestedMessage in innerMessages)
            {
                comprehendMessage(nestedMessage, collRef, buildDeque);
            }

            // Return links found directly under the destination activation get their link points
            // moved to their reference.
            EntityEnumeration firstElements = destinationActivationEntity.childEntities();

            while (firstElements.hasMoreElements())
            {
                Entity activationChildElement = firstElements.next();
                string childMetaObject = activationChildElement.getUniqueName().getMetaclass();

                if ("Return Link".Equals(childMetaObject))
                {
                    Reference returnRef = collRef.
                        FindReferenceForOrigin(activationChildElement);

                    //Normalize
                    comprehendInteractionLink(activationChildElement, returnRef);
                }
            }

            // Each Dependency Link under the message sets the message's Operation. With several,
            // the last one enumerated wins.
            EntityEnumeration secondElements = messageLink.childEntities();

            while (secondElements.hasMoreElements())
            {
                Entity messageLinkEntity = secondElements.next();

                if ("Dependency Link".Equals(messageLinkEntity.getUniqueName().getMetaclass()))
                {
                    comprehendLinkLabel(messageLink, messageLinkEntity);
                }
            }
        }

        private void comprehendDependencyLink(Entity link, Reference refLink)
        {
            var destinationEntity = ((Link)link).Destination;
        }
        /// <summary>
        /// Operation is left unchanged when the dependency's destination is not an Entity.
        /// </summary>
        private void comprehendLinkLabel(Entity msg, Entity refMsg)
        {
            Entity destination = ((Link)refMsg).Destination as Entity;
            if (destination != null)
            {
                string destSignature =
                    MethodSignatureRegex.GetMethodDisplayName(destination, true, true);
                msg.setPropertyValue("Operation", destSignature);
            }
        }

        /// <summary>
        /// Applied to object entities: converts their Constructed and Destructed flags, then moves
        /// their positions to the given reference.
        /// </summary>
        private void comprehendActivation(Entity originActivation, Reference refOrigin)
        {
            comprehendActivationPropertys(originActivation, "Constructed");
            comprehendActivationPropertys(originActivation, "Destructed");
            comprehendInteractionRef(originActivation, refOrigin);
        }

        /// <summary>
        /// Rewrites numeric flags: "0" removes the property and "1" becomes "True". Null, "True",
        /// "False" and any other value are left untouched.
        /// </summary>
        private void comprehendActivationPropertys(Entity msg, string prop)
        {
            string value = msg.getPropertyValue(prop);
            if (value == null)
            {
                return;
            }
            if (value.Equals(bool.TrueString) || value.Equals(bool.FalseString))
            {
                return;
            }
            //hand over old (v 1.1) activation properties
            if (value.Equals("0"))
            {
                msg.setPropertyValue(prop, null);
            }
            if (value.Equals("1"))
            {
                msg.setPropertyValue(prop, bool.TrueString);
            }
        }

        /// <summary>
        /// Replaces the numeric synchronization codes 0 to 4 with names; for example, "2" becomes
        /// "asynchronous". Any other value is written back unchanged, and a missing value is not
        /// written at all.
        /// </summary>
        private void comprehendSynchromesageProperty(Entity msg)
        {
            string key = "Synchronization";
            string value = msg.getPropertyValue(key);
            if (value == null)
            {
                return;
            }

            switch (value)
            {
                case "0":
                    value = "call";
                    break;
                case "1":
                    value = "synchronous";
                    break;
                case "2":
                    value = "asynchronous";
                    break;
                case "3":
                    value = "wait";
                    break;
                case "4":
                    value = "nowait";
                    break;
            }
            msg.setPropertyValue(key, value);
        }

        /// <summary>
        /// Moves an entity's bounds, user size and colors onto its reference under the lowercase
        /// seq_/col_ names, and removes them from the entity.
        /// </summary>
        private void comprehendInteractionRef(Entity child, Reference reference)
        {
            // just synchronize normalized positions
            string seq_nleft = child.getPropertyValue("Seq_Left");
            string col_nleft = child.getPropertyValue("Collab_Left");

            // Lowercase prefixes are the default; any value found under them is still moved off
            // the entity.
            string sq = "seq_";
            string co = "col_";

            // if normalized, copy normalized positions to normal ones
            if (seq_nleft != null || col_nleft != null)
            {
                sq = "Seq_";
                co = "Collab_";
            }
            string topBounds2 = child.getPropertyValue(sq + "bounds");
            string collabBounds2 = child.getPropertyValue(co + "bounds");


            // Bounds are rebuilt from the four parts and replace any stored bounds value. For
            // example, Left 10, Top 20, Width 80 and Height 40 give "10,20,80,40". A missing part
            // appends nothing, which leaves an empty field between two commas.
            if (seq_nleft != null)
            {
                string seq_nTop = child.getPropertyValue(sq + "Top");
                string seq_nWidth = child.getPropertyValue(sq + "Width");
                string seq_nHeight = child.getPropertyValue(sq + "Height");
                // if normalization done, recalculate bounds

                var topValue = new System.Text.StringBuilder(seq_nleft);
                topValue.Append(",");
                topValue.Append(seq_nTop);
                topValue.Append(",");
                topValue.Append(seq_nWidth);
                topValue.Append(",");
                topValue.Append(seq_nHeight);
                topBounds2 = topValue.ToString();
            }
            if (col_nleft != null)
            {
                string col_nTop = child.getPropertyValue(co + "Top");
                string col_nWidth = child.getPropertyValue(co + "Width");
                string col_nHeight = child.getPropertyValue(co + "Height");

                // if normalization done, recalculate bounds
                var collabValue = new System.Text.StringBuilder(col_nleft);
                collabValue.Append(",");
                collabValue.Append(col_nTop);
                collabValue.Append(",");
                collabValue.Append(col_nWidth);
                collabValue.Append(",");
                collabValue.Append(col_nHeight);
                collabBounds2 = collabValue.ToString();
            }

            // details

            // SEQ
            string valueSeqSize = child.getPropertyValue(sq + "UserSize");

            // COLLAB
            string valueColSize = child.getPropertyValue(co + "UserSize");

            // SEQ
            string seqBackgroundColor = child.getPropertyValue(sq + "background_color");

            // COLLAB
            string colBackgroundColor = child.getPropertyValue(co + "background_color");

            // SEQ
            string seqForegroundColor = child.getPropertyValue(sq + "foreground_color");

            // COLLAB
            string colForegroundColor = child.getPropertyValue(co + "foreground_color");

            // Named colors are converted by getColorValue before they are copied. Values that
            // already contain a comma pass through unchanged.
            seqBackgroundColor = getColorValue(seqBackgroundColor);
            colBackgroundColor = getColorValue(colBackgroundColor);
            seqForegroundColor = getColorValue(seqForegroundColor);
            colForegroundColor = getColorValue(colForegroundColor);
            // delete duplicated properties

            // SEQ
            if (topBounds2 != null)
            {
                // The old keys are cleared on the entity before the reference is written. With a
                // null reference the entity is still cleared, and the values are not stored.
                child.setPropertyValue(sq + "bounds", null);
            }
            // COLLAB
            if (collabBounds2 != null)
            {
                child.setPropertyValue(co + "bounds", null);
            }

            // SEQ
            if (valueSeqSize != null)
            {
                child.setPropertyValue(sq + "UserSize", null);
            }

            //COLLAB
            if (valueColSize != null)
            {
                child.setPropertyValue(co + "UserSize", null);
            }

            //SEQ
            if (seqBackgroundColor != null)
            {
                child.setPropertyValue(sq + "background_color", null);
            }

            //COLLAB
            if (colBackgroundColor != null)
            {
                child.setPropertyValue(co + "background_color", null);
            }

            //SEQ
            if (seqForegroundColor != null)
            {
                child.setPropertyValue(sq + "foreground_color", null);
            }

            //COLLAB
            if (colForegroundColor != null)
            {
                child.setPropertyValue(co + "foreground_color", null);
            }

            // if normalization done, delete sequenz normalized properties
            if (seq_nleft != null)
            {
                // Left, Top, Width and Height are cleared only on the side whose Left key existed.
                child.setPropertyValue(sq + "Left", null);
                child.setPropertyValue(sq + "Top", null);
                child.setPropertyValue(sq + "Width", null);
                child.setPropertyValue(sq + "Height", null);
            }
            // if normalization done, delete collaboration normalized properties
            if (col_nleft != null)
            {
                child.setPropertyValue(co + "Left", null);
                child.setPropertyValue(co + "Top", null);
                child.setPropertyValue(co + "Width", null);
                child.setPropertyValue(co + "Height", null);
            }
            // move properties into link, if link is not null
            if (reference != null)
            {
                // Only non-null values are written, so a key that is already on the reference is
                // kept when the entity had no value for it.
                if (topBounds2 != null)
                {
                    reference.setPropertyValue("seq_bounds", topBounds2);
                }
                if (collabBounds2 != null)
                {
                    reference.setPropertyValue("col_bounds", collabBounds2);
                }
                if (valueSeqSize != null)
                {
                    reference.setPropertyValue("seq_UserSize", valueSeqSize);
                }
                if (valueColSize != null)
                {
                    reference.setPropertyValue("col_UserSize", valueColSize);
                }
                if (seqBackgroundColor != null)
                {
                    reference.setPropertyValue("seq_background_color", seqBackgroundColor);
                }
                if (colBackgroundColor != null)
                {
                    reference.setPropertyValue("col_background_color", colBackgroundColor);
                }
                if (seqForegroundColor != null)
                {
                    reference.setPropertyValue("seq_foreground_color", seqForegroundColor);
                }
                if (colForegroundColor != null)
                {
                    reference.setPropertyValue("col_foreground_color", colForegroundColor);
                }
            }
        }
        /// <summary>
        /// <para>
        /// Moves the position, size and color properties of a reference
        /// saved in the older formats into the current property names,
        /// unless the reference is already normalized.
        /// </para>
        /// </summary>
        /// <param name="refer"></param>
        private void comprehendRef(Reference refer)
        {
            // A reference that already has seq_bounds is skipped entirely, even if it still has
            // collaboration keys.
            if (refer.getPropertyValue("seq_bounds") != null /*Already Normalized*/)
            {
                return;
            }

            // just synchronize normalized positions
            string seq_nleft = refer.getPropertyValue("Seq_Left");
            string col_nleft = refer.getPropertyValue("Collab_Left");

            string sq = "seq_";
            string co = "col_";

            // if normalized, copy normalized positions to normal ones
            if (seq_nleft != null || col_nleft != null)
            {
                // As in comprehendInteractionRef, one capitalized Left key switches both prefixes
                // at once.
                sq = "Seq_";
                co = "Collab_";
            }

            string topBounds2 = refer.getPropertyValue(sq + "bounds");
            string collabBounds2 = refer.getPropertyValue(co + "bounds");

            // Bounds are built from the parts the same way, for example "10,20,80,40", and replace
            // any stored bounds value.
            if (seq_nleft != null)
            {
                string seq_nTop = refer.getPropertyValue(sq + "Top");
                string seq_nWidth = refer.getPropertyValue(sq + "Width");
                string seq_nHeight = refer.getPropertyValue(sq + "Height");
                // if normalization done, recalculate bounds

                var topValue = new System.Text.StringBuilder(seq_nleft);
                topValue.Append(",");
                topValue.Append(seq_nTop);
                topValue.Append(",");
                topValue.Append(seq_nWidth);
                topValue.Append(",");
                topValue.Append(seq_nHeight);
                topBounds2 = topValue.ToString();
            }
            if (col_nleft != null)
            {
                string col_nTop = refer.getPropertyValue(co + "Top");
                string col_nWidth = refer.getPropertyValue(co + "Width");
                string col_nHeight = refer.getPropertyValue(co + "Height");

                // if normalization done, recalculate bounds
                var collabValue = new System.Text.StringBuilder(col_nleft);
                collabValue.Append(",");
                collabValue.Append(col_nTop);
                collabValue.Append(",");
                collabValue.Append(col_nWidth);
                collabValue.Append(",");
                collabValue.Append(col_nHeight);
                collabBounds2 = collabValue.ToString();
            }
            // details

            // SEQ
            string valueSeqSize = refer.getPropertyValue(sq + "UserSize");

            // COLLAB
            string valueColSize = refer.getPropertyValue(co + "UserSize");

            // SEQ
            string seqBackgroundColor = refer.getPropertyValue(sq + "background_color");

            // COLLAB
            string colBackgroundColor = refer.getPropertyValue(co + "background_color");

            // SEQ
            string seqForegroundColor = refer.getPropertyValue(sq + "foreground_color");

            // COLLAB
            string colForegroundColor = refer.getPropertyValue(co + "foreground_color");

            seqBackgroundColor = getColorValue(seqBackgroundColor);
            colBackgroundColor = getColorValue(colBackgroundColor);
            seqForegroundColor = getColorValue(seqForegroundColor);
            colForegroundColor = getColorValue(colForegroundColor);

            //SEQ
            if (!"seq_".Equals(sq))
            {
                if (topBounds2 != null)
                {
                    refer.setPropertyValue(sq + "bounds", null);
                }
                // COLLAB
                if (collabBounds2 != null)
                {
                    refer.setPropertyValue(co + "bounds", null);
                }

                // SEQ
                if (valueSeqSize != null)
                {
                    refer.setPropertyValue(sq + "UserSize", null);
                }

                //COLLAB
                if (valueColSize != null)
                {
                    refer.setPropertyValue(co + "UserSize", null);
                }

                //SEQ
                if (seqBackgroundColor != null)
                {
                    refer.setPropertyValue(sq + "background_color", null);
                }

                //COLLAB
                if (colBackgroundColor != null)
                {
                    refer.setPropertyValue(co + "background_color", null);
                }
                //SEQ
                if (seqForegroundColor != null)
                {
                    refer.setPropertyValue(sq + "foreground_color", null);
                }

                //COLLAB
                if (colForegroundColor != null)
                {
                    refer.setPropertyValue(co + "foreground_color", null);
                }
            }

            // SEQ
            if (seq_nleft != null)
            {
                // Left, Top, Width and Height are cleared only on the side whose Left key was
                // found.
                refer.setPropertyValue(sq + "Left", null);
                refer.setPropertyValue(sq + "Top", null);
                refer.setPropertyValue(sq + "Width", null);
                refer.setPropertyValue(sq + "Height", null);
            }
            if (col_nleft != null)
            {
                // COLLAB
                refer.setPropertyValue(co + "Left", null);
                refer.setPropertyValue(co + "Top", null);
                refer.setPropertyValue(co + "Width", null);
                refer.setPropertyValue(co + "Height", null);
            }

            // SEQ
            if (topBounds2 != null)
            {
                // For example, a reference with Seq_Left 5, Seq_Top 0, Seq_Width 60 and Seq_Height
                // 300 ends with seq_bounds "5,0,60,300" and no Seq_ keys.
                refer.setPropertyValue("seq_bounds", topBounds2);
            }
            // COLLAB	
            if (collabBounds2 != null)
            {
                refer.setPropertyValue("col_bounds", collabBounds2);
            }

            if (valueSeqSize != null)
            {
                // SEQ
                refer.setPropertyValue("seq_UserSize", valueSeqSize);
            }
            if (valueColSize != null)
            {
                // COLLAB
                refer.setPropertyValue("col_UserSize", valueColSize);
            }

            if (seqBackgroundColor != null)
            {
                // SEQ
                refer.setPropertyValue("seq_background_color", seqBackgroundColor);
            }
            if (colBackgroundColor != null)
            {
                // COLLAB
                refer.setPropertyValue("col_background_color", colBackgroundColor);
            }

            if (seqForegroundColor != null)
            {
                //SEQ
                refer.setPropertyValue("seq_foreground_color", seqForegroundColor);
            }

            if (colForegroundColor != null)
            {
                //COLLAB
                refer.setPropertyValue("col_foreground_color", colForegroundColor);
            }
        }

        /// <summary>
        /// Null stays null. A value containing a comma is taken as already in numeric form and
        /// returned unchanged. Any other value is looked up by name with Color.FromName and turned
        /// into a string by ColorUtils.getColorString.
        /// </summary>
        private string getColorValue(string colorName)
        {
            if (colorName == null)
            {
                return null;
            }

            if (colorName.IndexOf(',') != -1)
            {
                return colorName;
            }

            var col = System.Drawing.Color.FromName(colorName);
            return Elrevia.Together.OpenAPI3.Utils.ColorUtils.getColorString(col);
        }

        /// <summary>
        /// Lowercase link points on the link take precedence over the capitalized ones. The chosen
        /// values go to the reference, possibly as null, and all four keys are set to null on the
        /// link whether or not a reference exists.
        /// </summary>
        private void comprehendInteractionLink(Entity link, Reference refLink)
        {
            string normalizedseqps = link.getPropertyValue("seq_LinkPoints");
            string normalizedcolps = link.getPropertyValue("col_LinkPoints");

            // if not already taken from normal prop, assign normalized link points
            if (normalizedseqps == null)
            {
                normalizedseqps = link.getPropertyValue("Seq_LinkPoints");
            }
            if (normalizedcolps == null)
            {
                normalizedcolps = link.getPropertyValue("Collab_LinkPoints");
            }


            // assigning link points to references
            if ((object)refLink != null)
            {
                refLink.setPropertyValue("seq_LinkPoints", normalizedseqps);
                refLink.setPropertyValue("col_LinkPoints", normalizedcolps);
            }
            // DELETE INCORRECT PROPERTIES
            link.setPropertyValue("seq_LinkPoints", null);
            link.setPropertyValue("col_LinkPoints", null);
            link.setPropertyValue("Seq_LinkPoints", null);
            link.setPropertyValue("Collab_LinkPoints", null);
        }

        /// <summary>
        /// A chain start has a positive ChainNumber and an OrderNumber of zero. Convert.ToInt32
        /// maps a null string to 0, so a missing OrderNumber counts as zero and a missing
        /// ChainNumber gives false. A non-numeric value throws FormatException.
        /// </summary>
        private bool isStartOfChain(Entity messageLink)
        {
            string chainNr = messageLink.getPropertyValue("ChainNumber");
            string orderNr = messageLink.getPropertyValue("OrderNumber");

            return System.Convert.ToInt32(chainNr) > 0 && System.Convert.ToInt32(orderNr) == 0;
        }
    }
}
