/*
 * Wraps a modeling-tool state entity for XMI 1.1 export, and maps XMI state elements back to tool
 * entities on import. On export, the three-argument constructor first gathers the entity's
 * children into collectors. It then classifies the entity by its metaclass into SimpleState,
 * CompositeState, Pseudostate with a kind, FinalState or plain State. writeXMI11Element later
 * writes the start tag and attributes, the nested content from writeXMI11Content, the extensions
 * and the end tag, queuing tagged values and start-state super states on XMI11Export. On import,
 * setProperty records the kind on pass 1, and createRwiElement and getMetaclass turn myName and
 * _kind into a tool shape type.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{

	using String = System.String;
	using Vector = java.util.Vector;

	public class XMIState : XMIElementImpl
	{

		/// <summary>
		/// Raw Transition entities (not wrappers) found among the children; writeXMI11Content
		/// writes each one only as an xmi.idref under StateVertex.outgoing, while its XMITransition
		/// wrapper is handed to XMI11Export.
		/// </summary>
		private Vector _internalTransitions;

		/// <summary>
		/// XMITransition wrappers for "Internal Transition" children, written in full under
		/// State.internalTransition.
		/// </summary>
		private XMIElementCollector _innerTransitions;

		/// <summary>
		/// "Deferred Event" children, also wrapped as XMITransition, written under
		/// State.deferrableEvent.
		/// </summary>
		private XMIElementCollector _deferredEvents;

		/// <summary>
		/// Nested state-like children wrapped as XMIState or XMIActionState; when this is
		/// non-empty, a "State" entity is exported as CompositeState.
		/// </summary>
		private XMIElementCollector _innerStates;

		/// <summary>
		/// XMIClassifierRole wrappers for "Object" children; a non-empty collector also makes a
		/// "State" composite and adds a namespace block on output.
		/// </summary>
		private XMIElementCollector _innerObjects;
		
		/// <summary>
		/// XMIPartition wrappers for Swimlane children; only entries that are XMIPartition get
		/// written.
		/// </summary>
		private Vector _innerPartitions;

		/// <summary>
		/// Written as the name attribute; the export constructor fills it from $name, and setName
		/// and setStateName both overwrite it.
		/// </summary>
		private String _nameStr;
		/// <summary>
		/// Pseudostate kind such as initial or branch; it is written as the kind attribute only for
		/// Pseudostate and selects the shape type on import.
		/// </summary>
		private String _kind;

        /// <summary>
        /// myName holds one of these metaclass names after classification or construction, and
        /// _kind holds one of the KIND_ values.
        /// </summary>
        public const String STATE = "State";
		public const String STATE_ENTRY = "State.entry";
		public const String STATE_EXIT = "State.exit";
		public const String STATE_DEFERRABLEEVENT = "State.deferrableEvent";
		public const String STATE_INTERNALTRANSITION = "State.internalTransition";
		public const String STATE_DOACTIVITY = "State.doActivity";
		public const String STATE_STATEMACHINE = "State.stateMachine";
		public const String STATEVERTEX_INCOMING = "StateVertex.incoming";
		public const String STATEVERTEX_OUTGOING = "StateVertex.outgoing";
		public const String SIMPLESTATE = "SimpleState";
		public const String PSEUDOSTATE = "Pseudostate";
		public const String FINALSTATE = "FinalState";
		public const String COMPOSITESTATE = "CompositeState";
		public const String SUBMACHINESTATE = "SubmachineState";
		public const String SUBACTIVITYSTATE = "SubactivityState";
		public const String OBJECTFLOWSTATE = "ObjectFlowState";
		public const String CALLSTATE = "CallState";
		public const String STUBSTATE = "StubState";
		public const String SYNCHSTATE = "SynchState";
		public const String STATEVERTEX = "StateVertex";
		public const String COMPOSITESTATE_SUBVERTEX = "CompositeState.subvertex";
		public const String KIND = "kind";
		public const String KIND_INITIAL = "initial";
		public const String KIND_JOIN = "join";
		public const String KIND_FORK = "fork";
		public const String KIND_BRANCH = "branch";
		public const String KIND_CHOICE = "choice";
		public const String KIND_SHALLOWHISTORY = "shallowHistory";
		public const String KIND_DEEPHISTORY = "deepHistory";
		public const String KIND_JUNCTION = "junction";
		public const String TYPE_STATE = "State";

		/// <summary>
		/// _isCompositeState gates the whole subvertex section of writeXMI11Content.
		/// </summary>
		private bool _isCompositeState = false, _isSubmachineState = false;

		/// <summary>
		/// For synchronization bars this holds a SyncItem string whose Horizontal flag is 0 for
		/// vertical orientation and 1 for anything else, including a missing orientation.
		/// </summary>
		private String _taggedValue;

		/// <summary>
		/// When false, writeXMI11Element writes only what the base class writes; both constructors
		/// set it to true.
		/// </summary>
		public bool needWrite;

		/// <summary>
		/// Import-side constructor: it records only the XMI tag name, so the collectors stay null
		/// until collectElements runs and writeXMI11Content cannot be used on such an instance.
		/// </summary>
		public XMIState(String name)
		{
			needWrite = true;
			myName = name;
		}

		/// <summary>
		/// Export constructor: the base stores writer, entity and diagram, and then the full child
		/// collection and classification run immediately, recursively for nested states.
		/// </summary>
		public XMIState(Elrevia.Together.XMIExchange.util.XMLWriter writer , Elrevia.Together.OpenAPI3.Model.Elements.Entity element , XMIDiagram diagram)
			: base(writer , element , diagram)
		{
            needWrite = true;
			checkIfCompositeAndCollectElements();		
		}

		public override void writeXMI11Element()
		{
			//Write out this elements information.
			base.writeXMI11Element();
			// Nothing of this state is written when needWrite is false or when isRoseCompatible
			// returns false.
			if (needWrite == false)
			{
			}
			else if (isRoseCompatible())
			{
				// The entity is registered with its ID before any output, so the export can
				// resolve references to it.
				XMI11Export.addExportedElement(myElement,myID);
				Diagnostic.print("Writing out XMIState " + myElement.getPropertyValue("$name"));
				myWriter.writeStartTag("UML", myName );
				myWriter.writeAttribute("xmi.id", myID);
				myWriter.writeAttribute("name",_nameStr,true);
				myWriter.writeAttribute("visibility", visibilityValue());
				myWriter.writeAttribute("isSpecification", isSpecificationValue());
				// For example, a Decision entity was classified as Pseudostate with kind branch,
				// so it gets kind="branch"; SimpleState and the others get no kind attribute.
				if (PSEUDOSTATE.Equals(myName))
				{
					myWriter.writeAttribute(KIND,_kind); 
				}
				if ( (PSEUDOSTATE.Equals(myName) || FINALSTATE.Equals(myName))
					&& XMI11Export.isRoseSpecificExport())
				{
					//Don't write Stereotype.  Doesn't seem required to import
					//into Rose and the import is buggy.  It will give a Cyclic
					//refernce error.
				}
				else
				{
                    //Write stereotype
                    writeStereotype();
				}

				// Closing the start tag here lets the content and extensions below nest inside
				// this element.
				myWriter.writeCloseBrasket();
				
				writeXMI11Content();

				//Write out your Java, Cpp, and Delphi extensions
				myWriter.write((new Entity2DOM(this)).ToString());

				//Finish writting this tag
				myWriter.writeEndTag("UML", myName );

				//Write Tagged Value to inidicate orientation for History
				//Pseudo State and Synchronization bar items.
				String orientationVal = myElement.getPropertyValue("$orientation");
				// A vertical orientation is not written inline; a tagged value with this state's
				// ID is queued on XMI11Export instead.
				if (orientationVal != null && "vertical".Equals(orientationVal))
				{
					XMITaggedValue tagValue = new XMITaggedValue(myWriter,myID, "vertical", "");
					XMI11Export.addTaggedValue(tagValue);
				}

				// A start state is detected either by the tool shape "Start State" or by a
				// Pseudostate shape whose $kind is initial.
				bool isStartState = false;
				String shapeType = ((Element)myElement).getUniqueName().getMetaclass();
				if ("Start State".Equals(shapeType))
				{
					isStartState = true;
				}
				else if ("Pseudostate".Equals(shapeType))
				{
					String peudostatetype = myElement.getPropertyValue("$kind");
					if ("initial".Equals(peudostatetype))
						isStartState = true;
				}
				if (isStartState)
				{
					//This is the top state machine.  Need to iterator over
					//the stateMachine to find its top Composite State.
					//Need to set the top Composite State ID in the StateMachine
					EntityEnumeration children = ((Container)myElement).childEntities();
					// Reference children are resolved to their target entity before the $class
					// check.
					while (children.hasMoreElements())
					{
						Object obj = children.nextElement();
						if (obj is Reference) 
						{
                            obj = ((Reference)obj).getEntity();
                        }
                        Entity o = (Entity)obj;
						// Each child carrying a $class property adds one (state ID, child ID)
						// pair, so several super states can be registered for one start state.
						if (o.getPropertyValue("$class") != null)
						{
							String stateID = XMI11Export.getModelID(myElement);
							String superStateID = XMI11Export.getModelID(o);
							XMI11Export.addStateMachineSuperState(stateID,superStateID);
						}
					}
				}
			}
		}

		/// <summary>
		/// Same effect as setStateName.
		/// </summary>
		public virtual void setName(String str)
		{
			_nameStr = str;
		}

		/// <summary>
		/// creates an element in RWI represented by the XMI element
		/// </summary>
		/// 
		/// <param name="parent">
		/// the element in the XMI file that is the parent
		/// for the element that should be created
		/// </param>
		/// 
		/// <returns> 
		/// the newly created Entity
		/// </returns>
		/// <exception cref="XMIException">
		/// created exception if the element cannot be created in the
		/// current metamodel
		/// </exception>
		/// 
		public override Entity createRwiElement(Entity parent)
		{
			// A null parent, an unmapped myName or kind, and a parent that refuses the shape type
			// all throw the same exception.
			if (parent == null)
				throw new XMIException("xmi.import.error.cannot.create", myName);
			String type = null;
            // SimpleState, CompositeState and State map to "State", and FinalState maps to "End
            // State"; a Pseudostate is mapped by _kind. For example, kind fork gives
            // "Synchronization Bar", while a null _kind (setProperty not yet run on pass 1) leaves
            // type null and throws.
            if (SIMPLESTATE.Equals(myName)
                || COMPOSITESTATE.Equals(myName)
                || STATE.Equals(myName))
                type = "State";
            else if (PSEUDOSTATE.Equals(myName))
            {
                Diagnostic.print("XMIState, createRwi parent: " + ((Element)parent).getUniqueName().getMetaclass() + " " + ((Element)parent).getUniqueName().getName());
                Diagnostic.print("XMIState, createRwi kind " + _kind + " Pass=" + XMI11Import.getPass());

                // Join and fork both become a Synchronization Bar, and shallow and deep history
                // both become History; setProperty later sets $deep to tell them apart.
                if (KIND_JOIN.Equals(_kind) || KIND_FORK.Equals(_kind))
                {
                    type = "Synchronization Bar";
                }
                else if (KIND_INITIAL.Equals(_kind))
                {
                    type = "Start State";
                }
                else if (KIND_BRANCH.Equals(_kind)
                    || KIND_CHOICE.Equals(_kind)
                    || KIND_JUNCTION.Equals(_kind))
                {
                    type = "Decision";
                }
                else if (KIND_SHALLOWHISTORY.Equals(_kind))
                {
                    type = "History";
                }
                else if (KIND_DEEPHISTORY.Equals(_kind))
                {
                    type = "History";
                }
            }
            else if (FINALSTATE.Equals(myName))
            {
                type = "End State";
            }
            if (type == null)
            {
                throw new XMIException("xmi.import.error.cannot.create", myName);
            }
            // Creation is checked first, so a refused type throws instead of returning null.
            if (((Container)parent).canCreateChildEntity(type, null))
            {
                myElement = ((Container)parent).createChildEntity(type, null);
            }
            else
            {
                throw new XMIException("xmi.import.error.cannot.create", myName);
            }

            // If createChildEntity yields null, only a diagnostic is printed and null is returned.
            if (myElement != null)
            {
                Diagnostic.print(((Element)myElement).getUniqueName().getMetaclass() + " '" + myElement.getPropertyValue("$name") + "' created successfully");
            }
            else
            {
                Diagnostic.print("Failed to create RwiElement");
            }

		return myElement;
    
		}

		/// <summary>Answers a string representation of an Uml metaclass name.</summary>
		/// <returns> String An Uml metaclass name</returns>
		public override String getMetaclass()
		{
			String retStr = "State";
            if (SIMPLESTATE.Equals(myName)
                || COMPOSITESTATE.Equals(myName)
                || STATE.Equals(myName))
                retStr = "State";
            else if (PSEUDOSTATE.Equals(myName))
            {
                if (KIND_JOIN.Equals(_kind) || KIND_FORK.Equals(_kind))
                {
                    return "Synchronization Bar";
                }
                else if (KIND_INITIAL.Equals(_kind))
                {
                    return "Start State";
                }
                else if (KIND_BRANCH.Equals(_kind)
                    || KIND_CHOICE.Equals(_kind)
                    || KIND_JUNCTION.Equals(_kind))
                {
                    return "Decision";
                }
                else if (KIND_SHALLOWHISTORY.Equals(_kind))
                {
                    return "History";
                }
                else if (KIND_DEEPHISTORY.Equals(_kind))
                {
                    return "History";
                }
            }
            else if (FINALSTATE.Equals(myName))
            {
                retStr = "End State";
            }
            return retStr;
		}

		/// <summary>
		/// Only the kind property does extra work here. _kind is stored only on pass 1, but the
		/// entity is adjusted on any pass once it exists. Fork and join set horizontal orientation
		/// and deep history sets $deep to True; the other kinds only log, so the shape chosen by
		/// createRwiElement must already be right.
		/// </summary>
		public override Entity setProperty( String name, String value )
		{
			base.setProperty(name, value);
			if (KIND.Equals(name))
			{
				Diagnostic.print("XMIState, setting kind " + value + " Pass=" + XMI11Import.getPass());
                if (XMI11Import.getPass() == 1)
					_kind = value;

				if (myElement != null)
				{

					Diagnostic.print("XMIState, setting kind, " + value + " element!=null");
					if (PSEUDOSTATE.Equals(myName))
					{
                        if (KIND_FORK.Equals(value) ||
                            KIND_JOIN.Equals(value))
                        {
                            Diagnostic.print("XMIState, setting shapeType " + "Synchronization Bar");
                            myElement.setPropertyValue("$orientation", "horizontal");
                            Diagnostic.print("New shapeType = " + ((Element)myElement).getUniqueName().getMetaclass());
                        }

                        if (KIND_INITIAL.Equals(value))
                        {
                            Diagnostic.print("XMIState, setting shapeType " + "Start State");
                            Diagnostic.print("New shapeType = " + ((Element)myElement).getUniqueName().getMetaclass());
                        }

                        if (KIND_BRANCH.Equals(value)
                            || KIND_CHOICE.Equals(value)
                            || KIND_JUNCTION.Equals(value))
                        {
                            Diagnostic.print("XMIState, setting shapeType " + "Decision");
                            Diagnostic.print("New shapeType = " + ((Element)myElement).getUniqueName().getMetaclass());
                        }

                        if (KIND_SHALLOWHISTORY.Equals(value))
                        {
                            Diagnostic.print("XMIState, setting shapeType " + "History");
                            Diagnostic.print("New shapeType = " + ((Element)myElement).getUniqueName().getMetaclass());
                        }

                        if (KIND_DEEPHISTORY.Equals(value))
                        {
                            Diagnostic.print("XMIState, setting shapeType " + "History");
                            myElement.setPropertyValue("$deep", "True");
                            Diagnostic.print("New shapeType = " + ((Element)myElement).getUniqueName().getMetaclass());
                        }
                    }
				}

			}
			
			// Returns null when called before createRwiElement has created the entity.
			return myElement;
   
		}

		/// <summary>
		/// Returns the variable name.
		/// </summary>
		/// 
		/// <returns> 
		/// the variable name
		/// </returns>
		/// 
		public virtual String getStateName()
		{
            // Returns the same field that setName and setStateName write.
            String _returns = _nameStr;
			return _returns;
		}

		/// <summary>
		/// Sets the variable name.
		/// </summary>
		/// 
		/// <param name="name">the variable name</param>
		/// 
		public virtual void setStateName( String name )
		{
			_nameStr = name;
		}


		/// <summary>
		/// Output order: the subvertex block (composite only), then the namespace block for
		/// objects, then outgoing transition references, deferrable events and internal
		/// transitions. It relies on collectElements having filled every collection.
		/// </summary>
		public virtual void writeXMI11Content()
		{
			if (_isCompositeState)
			{
				//Writes Contents Only when he CompositeState
				Diagnostic.print("STATE: is Composite State, name = " + myName);
				myWriter.writeStartTag("UML", COMPOSITESTATE_SUBVERTEX, true);
				_innerStates.write(myWriter);
				_innerObjects.write(myWriter);
				// Partitions write only their content here, inside the subvertex, not a partition
				// element of their own.
				for (int i = 0; i < _innerPartitions.size(); i++)
				{
					if (_innerPartitions.elementAt(i) is XMIPartition)
					{
						( (XMIPartition)_innerPartitions.elementAt(i) ).writeXMI11Content();
					}
				}
				myWriter.writeEndTag("UML", COMPOSITESTATE_SUBVERTEX);
				// Objects are written a second time, inside a namespace whose ID comes from the
				// object collector itself.
				if (!_innerObjects.isEmpty())
				{
					//only add ModelElement.namespace if we have any Objects
					myWriter.writeStartTag("UML", "ModelElement.namespace", true);
					myWriter.writeStartTag("UML", "Namespace");
					myWriter.writeAttribute("xmi.id", XMI11Export.getDiagramElementID(_innerObjects));
					myWriter.writeAttribute("name","");
					myWriter.writeCloseBrasket();
					myWriter.writeStartTag("UML", "Namespace.ownedElement", true);
					_innerObjects.write(myWriter);
					myWriter.writeEndTag("UML", "Namespace.ownedElement");
					myWriter.writeEndTag("UML", "Namespace");
					myWriter.writeEndTag("UML", "ModelElement.namespace");
				}
			}
			else
				Diagnostic.print("STATE: is NOT Composite State, name = " + myName);

			if (!_internalTransitions.isEmpty())
			{
				myWriter.writeStartTag("UML", STATEVERTEX_OUTGOING, true);
				for (int x = 0; x < _internalTransitions.size(); x++)
				{
					// Each reference uses the fully qualified Transition tag for Unisys exports
					// and the UML prefix otherwise.
					if (XMI11Export.isUnisysExport())
					{
						myWriter.writeStartTag("Behavioral_Elements.State_Machines.Transition");
						myWriter.writeAttribute("xmi.idref", XMI11Export.getModelID(_internalTransitions.elementAt(x)));
						myWriter.writeCloseBrasket(true);
					}
					else
					{
						myWriter.writeStartTag("UML", "Transition");
						myWriter.writeAttribute("xmi.idref", XMI11Export.getModelID(_internalTransitions.elementAt(x)));
						myWriter.writeCloseBrasket(true);
					}
				}
				myWriter.writeEndTag("UML", STATEVERTEX_OUTGOING);
			}
			if (!_deferredEvents.isEmpty())
			{
				myWriter.writeStartTag("UML", STATE_DEFERRABLEEVENT, true);
				_deferredEvents.write(myWriter);
				myWriter.writeEndTag("UML", STATE_DEFERRABLEEVENT);
			}
			if (!_innerTransitions.isEmpty())
			{
				myWriter.writeStartTag("UML", STATE_INTERNALTRANSITION, true);
				_innerTransitions.write(myWriter);
				myWriter.writeEndTag("UML", STATE_INTERNALTRANSITION);
			}
		}

		/// <summary>
		/// Replaces every collection with a new one, so a second call discards earlier results
		/// rather than appending. Each child is resolved through Reference and sorted by metaclass,
		/// skipping any child for which botchedImport returns true. TCC-specific exports keep
		/// signals and object flows, which are otherwise reported as incompatible, and
		/// Rose-specific exports report internal transitions and deferred events as incompatible.
		/// Unknown types are only logged.
		/// </summary>
		public virtual void collectElements()
		{
			Diagnostic.print("STATE " + _nameStr + ": collecting Elements");
			_internalTransitions = new Vector();
			_innerTransitions = new XMIElementCollector(true);
			_deferredEvents = new XMIElementCollector(true);
			_innerStates = new XMIElementCollector(true);
			_innerObjects = new XMIElementCollector(true);
			_innerPartitions = new Vector();


			EntityEnumeration children = ((Container)myElement).childEntities();
			while (children.hasMoreElements())
			{

				String shapeType;
				Object obj = children.nextElement();
				Entity nextEntity;
				if (obj is Reference) 
				{
                    nextEntity = ((Reference)obj).getEntity();
                }
                else
					nextEntity = (Entity)obj;
				shapeType = ((Element)nextEntity).getUniqueName().getMetaclass();

				Diagnostic.print("STATE " + _nameStr + ": collecting Elements, next Entity " + shapeType);
				
				// Wrapping each nested state as XMIState runs its own constructor, so the entire
				// nested tree is collected and classified at this point.
				if ("State".Equals(shapeType) || 
				"Start State".Equals(shapeType) || 
                "End State".Equals(shapeType)||
                "Decision".Equals(shapeType) ||
                "Synchronization Bar".Equals(shapeType) ||
                "History".Equals(shapeType)||
                "Composite State".Equals(shapeType) ||
                "Submachine State".Equals(shapeType))
				{
					Diagnostic.print("STATE " + _nameStr + ": collecting Elements, inner State found " + nextEntity.getPropertyValue("$name"));
					if (!XMI11Import.botchedImport(nextEntity,myElement,true))
					{
						_innerStates.addXMIElement(new XMIState(myWriter, nextEntity, myDiagram));
					}
				}
				else if ("Activity".Equals(shapeType))
				{
					Diagnostic.print("STATE " + _nameStr + ": collecting Elements, inner Action State found " + nextEntity.getPropertyValue("$name"));
					if (!XMI11Import.botchedImport(nextEntity,myElement,true))
					{
						_innerStates.addXMIElement(new XMIActionState(myWriter,nextEntity,myDiagram));
					}
				}
				else if ("Signal Receipt".Equals(shapeType) || "Signal Sending".Equals(shapeType))
				{
					// Signal receipt and sending shapes are exported as action states only for
					// TCC-specific exports.
					if (XMI11Export.isTCCSpecificExport())
					{
						Diagnostic.print("STATE " + _nameStr + ": collecting Elements, inner Action State found " + nextEntity.getPropertyValue("$name"));
						if (!XMI11Import.botchedImport(nextEntity,myElement,true))
						{
							_innerStates.addXMIElement(new XMIActionState(myWriter,nextEntity,myDiagram));
						}
					}
					else
					{
						XMI11Export.addIncompatibleElement(nextEntity,myElement);
					}
				}
				else if ("Swimlane".Equals(shapeType))
				{
					if (!XMI11Import.botchedImport(nextEntity,myElement,true))
					{
						_innerPartitions.addElement(new XMIPartition(myWriter, nextEntity, myDiagram));
					}
				}
				else if ("Object".Equals(shapeType))
				{
					Diagnostic.print("STATE " + _nameStr + ": collecting Elements, inner Object found " + nextEntity.getPropertyValue("$name"));
					if (!XMI11Import.botchedImport(nextEntity,myElement,true))
					{
						_innerObjects.addXMIElement(new XMIClassifierRole(myWriter,nextEntity,myDiagram));
					}
				}
				else if ("Transition".Equals(shapeType))
				{
					Diagnostic.print("STATE " + _nameStr + ": collecting Elements, Transition found " + nextEntity.getPropertyValue("$name"));
					if (!XMI11Import.botchedImport(nextEntity,myElement,true))
					{
						// The wrapper goes to the global export list, while the entity stays local
						// for the outgoing idref written in writeXMI11Content.
						XMI11Export.addTransition(new XMITransition(myWriter,nextEntity,myDiagram));
						_internalTransitions.addElement(nextEntity);
					}
				}
				else if ("Object Flow".Equals(shapeType))
				{
					if (XMI11Export.isTCCSpecificExport())
					{
						if (!XMI11Import.botchedImport(nextEntity,myElement,true))
						{
							// Object flows are handed to XMI11Export only and never kept locally.
							XMI11Export.addFlow(new XMIFlow(myWriter, nextEntity, myDiagram));
						}
					}
					else
					{
						XMI11Export.addIncompatibleElement(nextEntity,myElement);
					}
				}
				else if ("Internal Transition".Equals(shapeType))
				{
					if (XMI11Export.isRoseSpecificExport())
					{
						XMI11Export.addIncompatibleElement(nextEntity,myElement);
					}
					else
					{
						Diagnostic.print("STATE " + _nameStr + ": collecting Elements, internal transition found " + nextEntity.getPropertyValue("$name"));
						if (!XMI11Import.botchedImport(nextEntity,myElement,true))
						{
							_innerTransitions.addXMIElement(new XMITransition(myWriter,nextEntity,myDiagram));
						}
					}
				}
				else if ("Deferred Event".Equals(shapeType))
				{
					if (XMI11Export.isRoseSpecificExport())
					{
						XMI11Export.addIncompatibleElement(nextEntity,myElement);
					}
					else
					{
						Diagnostic.print("STATE " + _nameStr + ": collecting Elements, deferred event found " + nextEntity.getPropertyValue("$name"));
						if (!XMI11Import.botchedImport(nextEntity,myElement,true))
						{
							// Deferred events reuse the transition wrapper.
							_deferredEvents.addXMIElement(new XMITransition(myWriter,nextEntity,myDiagram));							
						}
					}
				}
				else
				{
					Diagnostic.print("STATE " + _nameStr + ": collecting Elements, UNKNOWN found " + nextEntity.getPropertyValue("$name"));
				}
			}
		}

		private void checkIfCompositeAndCollectElements()
		{
			// collectElements must run before the classification below, because composite status
			// depends on the inner states and objects it finds.
			String shapeType = ((Element)myElement).getUniqueName().getMetaclass();
			_isCompositeState = false;
			_isSubmachineState = false;
			myID = XMI11Export.getModelID(myElement);
			_nameStr = myElement.getPropertyValue("$name");
			collectElements();

			Diagnostic.print("STATE " + _nameStr + ": type " + shapeType);

			// Only the exact metaclass "State" can become composite. For example, one nested
			// Object child gives CompositeState and no state or object children gives SimpleState;
			// a "Composite State" or "Submachine State" shape falls to the final else and is
			// exported as plain State.
			if ("State".Equals(shapeType))
			{
				Diagnostic.print("STATE " + _nameStr + ": type State ");
				if (!_innerStates.isEmpty() || !_innerObjects.isEmpty() )
				{
					Diagnostic.print("STATE " + _nameStr + ": has inner States of Objects ");
					myName = COMPOSITESTATE;
					_isCompositeState = true;
				}
				else
				{
					myName = SIMPLESTATE;
				}
			}
			else if ("Start State".Equals(shapeType))
			{
				myName = PSEUDOSTATE;
				_kind = KIND_INITIAL;
			}
			else if ("Decision".Equals(shapeType))
			{
				myName = PSEUDOSTATE;
				_kind = KIND_BRANCH;
			}
			else if ("History".Equals(shapeType))
			{
				myName = PSEUDOSTATE;
				// Deep history is recognized only by $deep being exactly "True"; anything else
				// exports as shallowHistory.
				if (myElement.hasPropertyValue("$deep", "True"))
				{
					_kind = KIND_DEEPHISTORY;
				}
				else
				{
					_kind = KIND_SHALLOWHISTORY;
				}
			}
			else if ("End State".Equals(shapeType))
			{
				myName = FINALSTATE;
			}
			else if ("Synchronization Bar".Equals(shapeType))
			{
                // Synchronization bars always export as join, never fork; orientation only affects
                // the tagged value string.
                myName = PSEUDOSTATE;
                _kind = KIND_JOIN;

				String orientation = myElement.getPropertyValue("$orientation");
				if (orientation != null && "vertical".Equals(orientation))
				{
					this._taggedValue = "SyncItem, Horizontal=0,";
				}
				else //"horizontal"
				{
					this._taggedValue = "SyncItem, Horizontal=1,";
				}
			}
			else
				myName = "State";
            
			if (_isCompositeState)
				myID = XMI11Export.getModelID(myElement);
			else
				myID = XMI11Export.getModelID(myElement);

			// Called last, after myName, _kind, myID and _taggedValue have all been set.
			writeTaggedValues();

			Diagnostic.print("STATE: name " + myName);
		}
	}
}
