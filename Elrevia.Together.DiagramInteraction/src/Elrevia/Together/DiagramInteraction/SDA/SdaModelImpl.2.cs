/*
 * Builds an SDA model that mirrors a sequence diagram, and fills it entirely inside the
 * constructor. initSdaModel first wraps each "Object" entity in an SdaObjectImpl. It then turns
 * each message chain into an initial message and walks downward through addReferences and
 * getReferredEntities to create nested messages and statement blocks. Every created element is
 * stored in correspondingPairs against its diagram element, and getObject and getProcessingEvent
 * read from that map. Objects must be registered before messages are built, because message
 * construction looks up its sender and receiver objects through getObject.
 */
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.SCI;
using Elrevia.Together.OpenAPI3.SDA.Events;
using Elrevia.Together.OpenAPI3.SDA;
using Elrevia.Together.DiagramInteraction.SDA.Events;

namespace Elrevia.Together.DiagramInteraction.SDA
{
	/// <summary>
	/// SDA model implementation.
	/// </summary>
	public class SdaModelImpl:Elrevia.Together.OpenAPI3.SDA.SdaModel
	{
		#region Properties

		/// <summary>
		/// Created on first read of Factory and then reused.
		/// </summary>
		private Elrevia.Together.OpenAPI3.SDA.SdaFactory factory=null;

		private ReferenceCollection diagram=null;

		/// <summary>
		/// Maps each diagram element to the SDA element built for it. It starts empty, so lookups
		/// without a pair return null.
		/// </summary>
		private System.Collections.Hashtable correspondingPairs=new System.Collections.Hashtable();
		
		/// <summary>
		/// Holds the initial messages in the order the chains are processed; it is read through
		/// initialProcessingEvents.
		/// </summary>
		private IList initialEventList = new System.Collections.ArrayList();
		
		#endregion //Properties
		
		public SdaModelImpl(Elrevia.Together.OpenAPI3.Model.Elements.ReferenceCollection diagram)
		{
			this.diagram=diagram;
			// The model is fully built once the constructor returns, so no later setup call is
			// needed.
			initSdaModel();
		}

		#region Access methods
		
		public Elrevia.Together.OpenAPI3.SDA.SdaObject getObject(Entity objectNode)
		{
			// Hashtable indexing with a null key throws, so a null node returns null before the
			// lookup.
			if (objectNode == null)
			{
				return null;
			}
			// If the mapped value is not an SdaObject, for example a message, `as` yields null.
			return correspondingPairs[objectNode] as Elrevia.Together.OpenAPI3.SDA.SdaObject;
		}
		
		public System.Collections.IEnumerator initialProcessingEvents()
		{
			return initialEventList.GetEnumerator();
		}
		
		public Elrevia.Together.OpenAPI3.SDA.SdaProcessingEvent getProcessingEvent(Element element)
		{
			// An Activation is resolved through its PredecessorUin. When that names an element
			// that findElement can locate, the event mapped to that predecessor is returned.
			// Otherwise the lookup falls through to the element itself.
			if("Activation".Equals(element.getUniqueName().getMetaclass()))
			{
				string predecessorUin = ((PropertyMap) element).getPropertyValue("PredecessorUin");
				if (predecessorUin != null)
				{
					Element predecessorEl = ModelAccess.getInstance().findElement(predecessorUin);
					if (predecessorEl != null) 
					{ 
						return correspondingPairs[predecessorEl] as Elrevia.Together.OpenAPI3.SDA.SdaProcessingEvent;
					}
				}
			}
			return correspondingPairs[element] as Elrevia.Together.OpenAPI3.SDA.SdaProcessingEvent;			
		}
        
        #endregion // Access methods

		#region Properties

		public Elrevia.Together.OpenAPI3.SDA.SdaFactory Factory
		{
			get
			{
				// Each later read returns the same SdaFactoryImpl, which is bound to this model.
				if (factory==null)
				{
					factory=new SdaFactoryImpl(this);		
				}
				return factory;
			}
		}

		/// <summary>
		/// Diagram this SDA model corresponds to.
		/// </summary>
		public Elrevia.Together.OpenAPI3.Model.Elements.ReferenceCollection CorrespondingDiagram
		{
			get
			{
				return diagram;
			}
		}
		
		/// <summary>
		/// Adds pair of referenced diagram element to corresponding SDA element.
		/// </summary>
		/// <param name="element">diagram element</param>
		/// <param name="sdaElement">SDA element</param>
		public void addCorrespondingPair(Element element, object sdaElement)
		{
			if(correspondingPairs==null)
			{
				correspondingPairs=new System.Collections.Hashtable();
			}
			// Assigning through the indexer replaces any earlier pair for the same element, so the
			// last element registered wins.
			correspondingPairs[element]=sdaElement;	
		}
		
		/// <summary>
		/// Adds sda message to the initial messages list.
		/// </summary>
		public void addInitialMessage(SdaMessage sdaMessage)
		{
			if(initialEventList==null)
			{
				initialEventList=new System.Collections.ArrayList();
			}
			// No duplicate check is made, so adding the same message twice lists it twice.
			initialEventList.Add(sdaMessage);
		}
		
        #endregion // Properties

		#region Initialize SDA model

		/// <summary>
		/// Initialises SDA model. Creates representation of SDA model elements for corrensponding diagram elements
		/// Walking through model tree with using recursion.
		/// </summary>
		private void initSdaModel()
		{
			// This first pass registers only objects, so the message pass below can find senders
			// and receivers.
			ReferenceEnumeration diagramReferences = diagram.references();
			Entity diagramElement = null;
			SdaObject sdaObject = null;
        
			//Objects processing
			while (diagramReferences.hasMoreElements()) 
			{
				diagramElement = diagramReferences.next().getEntity();
				// Entities with any other metaclass are skipped in this pass.
				if ("Object".Equals(diagramElement.getUniqueName().getMetaclass())) 
				{
					sdaObject = new SdaObjectImpl(diagramElement);
					addCorrespondingPair(diagramElement, sdaObject);					
	   	   	 	}
			}
		
			//Find all message chains and starting processing from them
			IList messageChains = Elrevia.Together.DiagramInteraction.Util.InteractionModelUtil.GetChainSequence(diagram) ?? new ArrayList();
            
			
			// A null result from GetChainSequence is replaced by an empty list, so this loop
			// simply does not run.
			foreach (Reference msgReference in messageChains)
			{
    			Link mesgLink=msgReference.getEntity() as Link;
				// Each end of the link is lifted to its enclosing "Object" entity and mapped to
				// the SdaObjectImpl from the first pass. If no object is found, from or to stays
				// null.
				Entity fromObj = Elrevia.Together.DiagramInteraction.Util.InteractionModelUtil.FindParentByMetaclass(mesgLink.Source as Entity, "Object", false);
				SdaObjectImpl from = getObject(fromObj) as SdaObjectImpl;
				Entity toObj = Elrevia.Together.DiagramInteraction.Util.InteractionModelUtil.FindParentByMetaclass(mesgLink.Destination as Entity, "Object", false);
				SdaObjectImpl to = getObject(toObj) as SdaObjectImpl;
				SdaMessageImpl initialMsg = new SdaMessageImpl(mesgLink, from, to);
				// The message is registered and listed as initial before recursion, so nested
				// events can already find it as their parent.
				addCorrespondingPair(mesgLink, initialMsg);
				addInitialMessage(initialMsg);
				addReferences(msgReference, initialMsg);
			}
		}
	
		/// <summary>
		/// Recursively adds all inner reference - events - to corrensponding SDA element - event.
		/// </summary>
		/// <param name="refer">Reference whose inner references are added</param>
		/// <param name="sdaProcessingEvent">SDA element to be corresponded</param>
		private void addReferences(Reference refer, SdaProcessingEvent sdaProcessingEvent)
		{

			//Adding statement events and messages
			IList referredEntities = getReferredEntities(refer);
			// Entries are only Message Links or Conditional Blocks, because getReferredEntities
			// filters to those two metaclasses.
			foreach (Reference reference in referredEntities)
			{
				Entity el = reference.getEntity();
				SdaProcessingEvent processingEvent = null;
				string metaclass = el.getUniqueName().getMetaclass();
				// A nested message is sent by the enclosing processing event, not by an object.
				// Its receiver is resolved the same way as for initial messages.
				if ("Message Link".Equals(metaclass)) 
				{					
					Entity toObj = Elrevia.Together.DiagramInteraction.Util.InteractionModelUtil.FindParentByMetaclass(((Link) el).Destination as Entity, "Object", false);
					SdaObjectImpl to = getObject(toObj) as SdaObjectImpl;
					processingEvent = new SdaMessageImpl(el, sdaProcessingEvent as SdaProcessingEventImpl, to);
				}
				else 
				{
					// Any StatementType not listed leaves processingEvent null, and such a block
					// is skipped after the switch.
					string type = ((PropertyMap) el).getPropertyValue("StatementType");
					// The four loop kinds share SdaIterationImpl and differ only by their
					// IterationType. A null type matches no case.
					switch (type) 
					{
						case "case" :
							processingEvent = new SdaCaseBlockImpl(el);
							break;
						case "catch":
							processingEvent = new SdaCatchBlockImpl(el);
							break;
						case "default":
							processingEvent = new SdaDefaultBlockImpl(el);
							break;
						case "do_while":
							processingEvent = new SdaIterationImpl(el, IterationType.DO_WHILE);
							break;
						case "while":
							processingEvent = new SdaIterationImpl(el, IterationType.WHILE);
							break;
						case "for":
							processingEvent = new SdaIterationImpl(el, IterationType.FORLOOP);
							break;
						case "foreach":
							processingEvent = new SdaIterationImpl(el, IterationType.FOREACH);
							break;
						case "else":
							processingEvent = new SdaElseEventImpl(el);							
							break;
						case "if":
							processingEvent = new SdaConditionalBranchingImpl(el);
							break;
						case "finally":
							processingEvent = new SdaFinallyBlockImpl(el);
							break;
						case "switch":
							processingEvent = new SdaSwitchBlockImpl(el);
							break;
						case "try":
							processingEvent = new SdaTryBlockImpl(el);
							break;
					}
				}
				// A skipped block also cuts off its nested references, because no recursion
				// happens for it.
				if (processingEvent == null)
				{
					continue;
				}
				// The parent is set, the pair is registered, and only then does recursion go
				// depth-first. Recursion stops where no referred entities remain.
				processingEvent.ParentProcessingEvent = sdaProcessingEvent;
				addCorrespondingPair(el, processingEvent);
				addReferences(reference, processingEvent);
			}
		}
		
		/// <summary>
		/// Collects the child references of a reference, then those of its branched activations,
		/// and returns them sorted by shape order.
		/// </summary>
		private IList getReferredEntities(Reference reference)
		{
			ArrayList references = new ArrayList();
			string metaclass = ((Element) reference).getUniqueName().getMetaclass();
			if("Message Link".Equals(metaclass))
			{
				// For a message, children are read from the element it leads to, so the nested
				// events are those that sit on the receiving side.
				reference = (reference).Destination as Reference;
			}
			ReferenceEnumeration referenceEnumeration = reference.references();
			while (referenceEnumeration.hasMoreElements()) 
			{
				Reference refObj = referenceEnumeration.next();
				string refMetaclass = ((Element) refObj).getUniqueName().getMetaclass();
				// Child references with any other metaclass are ignored.
				if ("Message Link".Equals(refMetaclass) || "Conditional Block".Equals(refMetaclass))
				{
					references.Add(refObj);
				}
			}
			// Each branched activation is matched to its reference in this diagram. Activations
			// with no reference are skipped, and the children of the others are merged into the
			// same list recursively.
			IList branchedActivations = reference.getEntity().getObjectPropertyValue("Branched_Activations") as IList;
			if (branchedActivations != null)
			{
				foreach (Entity branchedActivation in branchedActivations)
				{
					Reference r = ((ReferenceCollection) diagram).FindReferenceForOrigin(branchedActivation);
					if (r != null)
					{						
						references.AddRange(getReferredEntities(r));
					}
				}
			}

			//for correct generation of sequence messages - it's neccesary to sort references list from shape order point of view:
			if (references.Count > 1)
			{
				// The sort runs after branched entries are merged, so they end up interleaved by
				// shape order. Lists with 0 or 1 entries are left as they are.
				references.Sort(new Elrevia.Together.DiagramInteraction.Util.RefOrderSorter());
			}
			return references;
		}
					
		#endregion //Initialize SDA model

	}

}
