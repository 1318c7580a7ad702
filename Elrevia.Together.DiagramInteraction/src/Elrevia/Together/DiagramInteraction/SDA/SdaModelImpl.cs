/*
 * Builds and holds an analysis model of one sequence diagram, mapping each diagram element to the
 * model object that stands for it. With initialization on, it first wraps every reference whose
 * metaclass is "Object". It then walks the diagram's chain sequence of top-level messages, wraps
 * each one as a message between its sender and target objects, records it as an initial message
 * and recursively builds its nested messages and control blocks. Every lookup goes through one
 * shared hashtable filled by addCorrespondingPair, so objects must be registered before the
 * messages that refer to them. The factory is created lazily and bound to this model.
 */
using System;
using Elrevia.Together.DiagramInteraction.SDA;
using Elrevia.Together.DiagramInteraction.SDA.Events;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.SDA;
using Elrevia.Together.OpenAPI3.SDA.Events;
using System.Collections;

namespace Elrevia.Together.DiagramInteraction.SDA
{
    /// <summary>
    /// Model implementation whose correspondingTable is the single map from element to wrapper that
    /// backs both getObject and getProcessingEvent.
    /// </summary>
    public class SdaModelImpl : SdaModel
    {
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private SdaFactory sdaFactory = null;

        private ReferenceCollection correspondingDiagram = null;

        /// <summary>
        /// Created by the first addCorrespondingPair call; keys are diagram elements and values
        /// their wrappers.
        /// </summary>
        private Hashtable correspondingTable = null;

        /// <summary>
        /// The events causing the object to be initiated..
        /// </summary>
        private IList initialMessages = new ArrayList();

        /// <summary>
        /// Builds the whole model at once from the diagram.
        /// </summary>
        internal SdaModelImpl( ReferenceCollection diagram )
            : this( diagram, true )
        {
        }

        /// <summary>
        /// With initialize false the model starts empty, and callers fill it through
        /// addCorrespondingPair and addInitialMessage.
        /// </summary>
        internal SdaModelImpl( ReferenceCollection diagram, bool initialize )
        {
            this.correspondingDiagram = diagram;
            if (initialize)
            {
                initializeModel();
            }
        }

        #region Implement SdaModel

        public SdaObject getObject( Elrevia.Together.OpenAPI3.Model.Elements.Entity objectNode )
        {
            // Yields null when the entity has no wrapper or its wrapper is not an SdaObject,
            // because of the as cast.
            if (this.correspondingTable == null || objectNode == null)
            {
                return null;
            }
            return this.correspondingTable[objectNode] as SdaObject;
        }

        public IEnumerator initialProcessingEvents()
        {
            // Messages come back in the order they were added, which during initialization is the
            // order of the diagram's chain sequence.
            return initialMessages.GetEnumerator();
        }

        public SdaProcessingEvent getProcessingEvent( Element element )
        {
            if (this.correspondingTable == null)
            {
                return null;
            }
            // Resolve possibily hidden ActivationSegments
            if ("Activation".Equals( element.getUniqueName().getMetaclass() ))
            {
                // An activation carrying a predecessor UIN is looked up under that predecessor
                // element, so a hidden segment resolves to the same processing event as the
                // activation it continues; if the UIN or its element is missing, the lookup falls
                // back to the element itself.
                String inheritedUin = ((PropertyMap)element).getPropertyValue( "@PredecessorUin" );
                if (inheritedUin != null)
                {
                    Element ielement = ModelAccess.getInstance().findElement( inheritedUin );
                    if (ielement != null)
                    {
                        return this.correspondingTable[ielement] as SdaProcessingEvent;
                    }
                }
            }
            return this.correspondingTable[element] as SdaProcessingEvent;
        }

        public SdaFactory Factory
        {
            get
            {
                // Built on first use and kept, so every caller shares one factory tied to this
                // model.
                if (this.sdaFactory == null)
                {
                    this.sdaFactory = new SdaFactoryImpl( this );
                }
                return this.sdaFactory;
            }
        }

        public ReferenceCollection CorrespondingDiagram
        {
            get
            {
                return this.correspondingDiagram;
            }
        }

        public void addCorrespondingPair( Element element, Object sdaElement )
        {
            if (this.correspondingTable == null)
            {
                this.correspondingTable = new Hashtable();
            }

            // Indexer assignment adds or overwrites, so registering the same element twice keeps
            // only the last wrapper.
            this.correspondingTable[element] = sdaElement;
        }

        public void addInitialMessage( SdaMessage sdaMessage )
        {
            // Duplicates are not filtered, so adding the same message twice lists it twice.
            if (this.initialMessages == null)
            {
                this.initialMessages = new ArrayList();
            }

            this.initialMessages.Add( sdaMessage );
        }

        #endregion Implement SdaModel

        /// <summary>
        /// Two passes in a fixed order: objects are registered first because the message pass finds
        /// sender and target wrappers through getObject.
        /// </summary>
        private void initializeModel()
        {
            // First iterate all objects...
            ReferenceEnumeration diagramReferenceEnum = this.correspondingDiagram.references();
            while (diagramReferenceEnum.hasMoreElements())
            {
                Entity objectNode = diagramReferenceEnum.next().getEntity();
                // Only "Object" references get wrappers here; all other diagram references are
                // skipped.
                if ("Object".Equals( objectNode.getUniqueName().getMetaclass() ))
                {
                    SdaObject sdaObject = new SdaObjectImpl( objectNode );
                    addCorrespondingPair( objectNode, sdaObject );
                }
            }

            //Then add all initial messages.
            IList sequence = InteractionModelUtil.GetChainSequence( this.correspondingDiagram );

            // With no chain sequence the model holds only objects and no initial messages.
            if (sequence != null)
            {
                foreach (Reference reference in sequence)
                {
                    Entity messageNode = reference.getEntity();
                    // A link end may be a nested shape such as an activation, so the search climbs
                    // to the enclosing Object entity before the lookup; an end with no registered
                    // object gives null.
                    Entity sourceNode = InteractionModelUtil.FindParentByMetaclass( ((Link)messageNode).Source as Elrevia.Together.OpenAPI3.Model.Elements.Entity, "Object", false );
                    SdaObjectImpl senderObject = this.getObject( sourceNode ) as SdaObjectImpl;

                    Entity targetNode = InteractionModelUtil.FindParentByMetaclass( ((Link)messageNode).Destination as Elrevia.Together.OpenAPI3.Model.Elements.Entity, "Object", false );
                    SdaObjectImpl targetObject = this.getObject( targetNode ) as SdaObjectImpl;

                    SdaMessage message = new SdaMessageImpl( messageNode, senderObject, targetObject );
                    this.addCorrespondingPair( messageNode, message );

                    //Initialize model...
                    this.addInitialMessage( message );
                    // Nested events are built depth-first, right after their parent message has
                    // been registered.
                    this.resolveSubEvents( reference, message );
                }
            }
        }

        /// <summary>
        /// Wraps every nested event of referenceEvent, makes sdaEvent its parent, registers it and
        /// then descends into it, which builds the whole tree below one initial message.
        /// </summary>
        private void resolveSubEvents( Reference referenceEvent, SdaProcessingEvent sdaEvent )
        {
            IList subEvents = getSubEvents( referenceEvent );

            foreach (Reference subEvent in subEvents)
            {
                Entity subEventNode = subEvent.getEntity();
                SdaProcessingEvent sdaSubEvent = null;

                String uniqueName = subEventNode.getUniqueName().getMetaclass();
                // The sender of a nested message is the enclosing event itself, not an object, so
                // only its target is looked up among the objects.
                if ("Message Link".Equals( uniqueName ))
                {
                    Entity targetNode = InteractionModelUtil.FindParentByMetaclass( ((Link)subEventNode).Destination as Elrevia.Together.OpenAPI3.Model.Elements.Entity, "Object", false );
                    SdaObjectImpl targetObject = this.getObject( targetNode ) as SdaObjectImpl;
                    sdaSubEvent = new SdaMessageImpl( subEventNode, sdaEvent as SdaProcessingEventImpl, targetObject );

                }
                else
                {
                    // Any other entry is a conditional block whose "@StatementType" property
                    // chooses the wrapper class; the four loop kinds share one class and differ
                    // only in event type, so "while_post" gives iteration_post_cond and "for"
                    // gives iteration_simple.
                    string statementType = ((PropertyMap)subEventNode).getPropertyValue( "@StatementType" );
                    switch (statementType)
                    {
                        case "case":
                            sdaSubEvent = new SdaCaseBlockImpl( subEventNode );
                            break;
                        case "catch":
                            sdaSubEvent = new SdaCatchBlockImpl( subEventNode );
                            break;
                        case "default":
                            sdaSubEvent = new SdaDefaultBlockImpl( subEventNode );
                            break;
                        case "while_post":
                            sdaSubEvent = new SdaIterationImpl( subEventNode, SdaEventType.iteration_post_cond );
                            break;
                        case "while":
                            sdaSubEvent = new SdaIterationImpl( subEventNode, SdaEventType.iteration_pre_cond );
                            break;
                        case "for":
                            sdaSubEvent = new SdaIterationImpl( subEventNode, SdaEventType.iteration_simple );
                            break;
                        case "foreach":
                            sdaSubEvent = new SdaIterationImpl( subEventNode, SdaEventType.iteration_collection );
                            break;
                        case "else":
                            sdaSubEvent = new SdaElseEventImpl( subEventNode );
                            break;
                        case "if":
                            sdaSubEvent = new SdaConditionalBranchingImpl( subEventNode );
                            break;
                        case "finally":
                            sdaSubEvent = new SdaFinallyBlockImpl( subEventNode );
                            break;
                        case "switch":
                            sdaSubEvent = new SdaSwitchBlockImpl( subEventNode );
                            break;
                        case "try":
                            sdaSubEvent = new SdaTryBlockImpl( subEventNode );
                            break;
                        default:
                            continue;
                    }
                }

                // The parent is set and the pair registered before recursing, so every level is in
                // the table by the time its children are built.
                sdaSubEvent.ParentProcessingEvent = sdaEvent;
                this.addCorrespondingPair( subEventNode, sdaSubEvent );
                this.resolveSubEvents( subEvent, sdaSubEvent );
            }

        }

        /// <summary>
        /// Collects the direct child messages and conditional blocks of an event, plus those
        /// reached through branched activations, merged into one list.
        /// </summary>
        private IList getSubEvents( Reference subj )
        {
            ArrayList result = new ArrayList();
            String uniqueName = subj.getUniqueName().getMetaclass();

            if ("Message Link".Equals( uniqueName ))
            {
                // For a message the children hang under its destination, the receiving side, so
                // the search moves there first.
                subj = ((Link)subj).Destination as Reference;
            }

            ReferenceEnumeration references = subj.references();
            while (references.hasMoreElements())
            {
                Reference next = references.next();
                String metaclass = next.getUniqueName().getMetaclass();
                if ("Message Link".Equals( metaclass )
                    || "Conditional Block".Equals( metaclass ))
                {
                    result.Add( next );
                }
            }

            // Activations branched off this one count as part of it: each is located on this
            // diagram and its children are gathered recursively and merged in, and an activation
            // with no reference on the diagram is skipped.
            IList activations = subj.getEntity().getObjectPropertyValue( "Branched_Activations" ) as IList;
            if (activations != null)
            {
                foreach (Elrevia.Together.OpenAPI3.Model.Elements.Entity activation in activations)
                {
                    Reference subEvent = this.correspondingDiagram.FindReferenceForOrigin( activation );
                    if (subEvent != null)
                    {
                        result.AddRange( this.getSubEvents( subEvent ) );
                    }
                }
            }

            // Children merged from several activations are put into one order by RefOrderSorter; a
            // list of zero or one entries is left as it is.
            if (result.Count > 1)
            {
                result.Sort( new RefOrderSorter());
            }
            return result;
        }

    }
}
