using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
	/// <summary>
	/// A wrapper class of the activity graph and/or statechart.
	/// </summary>
	public class XMIStateMachine : XMIAbstractElement
	{
		public const String STATEMACHINE          = "StateMachine";
		public const String STATEMACHINE_CONTEXT  = STATEMACHINE + ".context";
		public const String STATEMACHINE_TOP      = STATEMACHINE + ".top";
		public const String STATEMACHINE_TRANSITIONS = STATEMACHINE + ".transitions";

		public const String ACTIVITYGRAPH            = "ActivityGraph";
		public const String ACTIVITYGRAPH_PARTITION  = ACTIVITYGRAPH + ".partition";

		private ArrayList       _foundFlow     = null;
		private ArrayList       _foundState    = null;
		private ArrayList       _names         = null;
		private String          _contextID    = null;
		// Collectors for different types of elements.
		private XMIElementCollector _xmiTransitions   = null;			// xmi Transitions
		private XMIElementCollector _xmiPartitions    = null;			// xmi Partitions
		private XMIElementCollector _xmiStates        = null;			// xmi States
		private XMIElementCollector _xmiObjects       = null;			// xmi Objects
		private XMIElementCollector _xmiFlows        = null;			// xmi Flows
		
		/// <summary>
		/// The constructor of this class.
		/// </summary>
		/// <param name="parent">The parent of the StateChart node or an ActivityGraph(?) node.</param>
		public XMIStateMachine(Entity parent)
		{
			this.myParent = parent;
		}//end XMIStateMachine()

		/// <summary>
		/// The constructor of this class.
		/// </summary>
		/// <param name="writer">This parameter is the XMLWriter used to write XMI.</param>
		/// <param name="contextID">contextID - the XMI id of the XMIElement for the context
		///                     to which the state machine belongs</param>
		public XMIStateMachine(XMLWriter writer, String contextID) : 
		  			base(writer)
		{
			this.myName = XMIStateMachine.STATEMACHINE;
			this.myID = XMI11Export.getElementID(this);
			_contextID = contextID;

			// Initialize all collectors.
			_xmiTransitions = new XMIElementCollector(true);
			_xmiPartitions  = new XMIElementCollector(true);
			_xmiStates      = new XMIElementCollector(true);
			_xmiObjects     = new XMIElementCollector(true);
			_xmiFlows       = new XMIElementCollector(true);
		
			// _foundFlow holds every element added through any add method, so an element seen once
			// is rejected by all collectors, not just the same kind.
			_foundState = new ArrayList();
			_foundFlow = new ArrayList();
			_names = new ArrayList();
		}//end XMIStateMachine()

		/// <summary>
		/// Add an Flow belonging to this StateMachine/ActivityGraph.
		/// </summary>
		/// <param name="xmiFlow">An XMIFlow to be transformed to XMI.</param>
		public virtual void addFlow(XMIFlow xmiFlow)
		{
			// Rejects a flow whose underlying element was already added through any of the add
			// methods.
			if(this._isDuplicate(xmiFlow))
				return;

			this._xmiFlows.addXMIElement(xmiFlow);

		}//end addFlow

		/// <summary>
		/// Writes out an 'UML' tagged element to the output file.
		/// </summary>
		public override void writeXMI11Element()
		{
			// A machine with no states, objects, transitions or partitions writes nothing at all;
			// flows alone do not count as members.
			if(this._noMembers())
				return;

			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);
			String name = "State/Activity Model";
			myWriter.writeAttribute("name", name, true);
			myWriter.writeAttribute("visibility", "public");
			myWriter.writeAttribute("isSpecification", "true");
			myWriter.writeCloseBrasket();
			
			// The context reference is written only for the Unisys flavour of export.
			if( XMI11Export.isUnisysExport() )
			{
				// The context idref is written as given, even when it is null.
				myWriter.writeStartTag("UML", XMIStateMachine.STATEMACHINE_CONTEXT, true);
				myWriter.writeStartTag("Foundation.Core.ModelElement");
				myWriter.writeAttribute("xmi.idref", _contextID);
				myWriter.writeCloseBrasket(true);
				myWriter.writeEndTag("UML", XMIStateMachine.STATEMACHINE_CONTEXT);
			}
			this.writeXMI11Content();
			// Extra properties are written after the content, so they land inside the element just
			// before its end tag.
			myWriter.write(new Entity2DOM(this).ToString());

			myWriter.writeEndTag("UML", myName);
		}//end writeXMI11Element

		/// <summary>
		/// Sets the value to the property with the name specified.
		/// </summary>
		/// <param name="name">The name of the property to set.</param>
		/// <param name="value">The value of the property to be set.</param>
		/// <returns>the Entity the property is set for</returns>
		public override Entity setProperty(String name, String value) 
		{

		 	// Only xmi.id is stored; other property names are accepted and ignored, but a null or
		 	// empty name or a null value is rejected.
		 	if(name == null || name.Length == 0 || value == null) 
			{
				throw new XMIException("xmi.import.error.cannot.set.property2", name, value);
			}

			// An empty id is ignored, so the element is not registered for import lookups.
			if("xmi.id".Equals(name) &&  value.Length != 0 )
			{
				this.myID = value;
				XMI11Import.addXMIElement(value, this);
			}

			return null;
		}//end setProperty

		/// <summary>
		/// Add an Transition belonging to this StateMachine/ActivityGraph.
		/// </summary>
		/// <param name="xmiTransition">An XMITransition to be transformed to XMI.</param>
		public virtual void addTransition(XMITransition xmiTransition)
		{
			if(this._isDuplicate(xmiTransition))
				return;

			this._xmiTransitions.addXMIElement(xmiTransition);
		}//end addTransition

		/// <summary>
		/// Add a Partition belonging to this StateMachine/ActivityGraph.
		/// </summary>
		/// <param name="xmiPartition">An XMIPartition to be transformed to XMI.</param>
		public virtual void addPartition(XMIPartition xmiPartition)
		{
			if(this._isDuplicate(xmiPartition))
				return;

			this._xmiPartitions.addXMIElement(xmiPartition);
		    _foundState.Add(xmiPartition);
			// Any partition turns the whole machine into an ActivityGraph, and the switch is never
			// undone by later adds.
			myName = XMIStateMachine.ACTIVITYGRAPH;
		}//end addPartition

		/// <summary>
		/// Add a State belonging to this StateMachine.
		/// </summary>
		/// <param name="xmiState">An XMIState to be transformed to XMI.</param>
		public virtual void addState(XMIState xmiState)
		{
			if(this._isDuplicate(xmiState))
				return;

			// An ActionState also marks the machine as an ActivityGraph; other state kinds leave
			// the name as it is.
			if(xmiState != null && xmiState.getName().Equals("ActionState"))
			  	 myName = ACTIVITYGRAPH;

			this._xmiStates.addXMIElement(xmiState);
		}//end addState

		/// <summary>
		/// Add an Object belonging to this StateMachine/ActivityGraph.
		/// </summary>
		/// <param name="xmiObject">An XMIObject to be transformed to XMI.</param>
		public virtual void addObject(XMIClassifierRole xmiObject)
		{
			if(this._isDuplicate(xmiObject))
				return;
			this._xmiObjects.addXMIElement(xmiObject);
		}//end addObject

		/// <summary>
		/// Writes out the states, transitions, etc. to the output file.
		/// </summary>
		public virtual void writeXMI11Content()
		{
			myWriter.writeStartTag("UML", XMIStateMachine.STATEMACHINE_TOP, true);
			myWriter.writeStartTag("UML", "CompositeState");
			myWriter.writeAttribute("xmi.id", XMI11Export.getDiagramElementID(this));
			myWriter.writeAttribute("name", "{top}", true);
			myWriter.writeAttribute("visibility", "public");
			myWriter.writeAttribute("isSpecification", "false");
			myWriter.writeCloseBrasket();
			myWriter.writeStartTag("UML", "CompositeState.subvertex", true);

			// _foundState only ever holds partitions, so partition contents are written inside the
			// top state before the plain states.
			for(int i=0; i<_foundState.Count; i++)
			{
				if(_foundState[i] is XMIPartition)
				{
					((XMIPartition)_foundState[i]).writeXMI11Content();
				}
			}

			if(this._xmiStates != null && !this._xmiStates.isEmpty())
			{
				this._xmiStates.write(myWriter);
			}

			myWriter.writeEndTag("UML", "CompositeState.subvertex");
			myWriter.writeEndTag("UML", "CompositeState");
			myWriter.writeEndTag("UML", XMIStateMachine.STATEMACHINE_TOP);

			// Objects and flows share one ownedElement block, objects first, and the block is
			// omitted when both are empty.
			if(!this._xmiObjects.isEmpty() || !this._xmiFlows.isEmpty())
			{
				myWriter.writeStartTag("UML", "Namespace.ownedElement", true);

				this._xmiObjects.write(myWriter);

				this._xmiFlows.write(myWriter);

				myWriter.writeEndTag("UML", "Namespace.ownedElement");

			}

			if(this._xmiPartitions != null && !this._xmiPartitions.isEmpty())
			{
				myWriter.writeStartTag("UML", XMIStateMachine.ACTIVITYGRAPH_PARTITION, true);

				this._xmiPartitions.write(myWriter);

				myWriter.writeEndTag("UML", XMIStateMachine.ACTIVITYGRAPH_PARTITION);
			}

			// Transitions come last; an empty collector only logs a diagnostic and writes no tag.
			if(this._xmiTransitions != null && !this._xmiTransitions.isEmpty())
			{
				myWriter.writeStartTag("UML", XMIStateMachine.STATEMACHINE_TRANSITIONS,true);

				this._xmiTransitions.write(myWriter);

				myWriter.writeEndTag("UML", XMIStateMachine.STATEMACHINE_TRANSITIONS);
			}
			else
            {
				Diagnostic.print("TransitionCollector is Empty!");
            }
		}//end writeXMI11Content

		/// <summary>
		/// Checks the attributes to see if this StateMachine/ActivityGraph is valid.
		/// </summary>
		/// <returns>True - if this StateMachine/ActivityGraph is not valid,
		///          False - otherwise.</returns>
		private bool _noMembers()
		{
			if(!this._xmiStates.isEmpty() || !this._xmiObjects.isEmpty()
				|| !this._xmiTransitions.isEmpty() || !this._xmiPartitions.isEmpty())
			{
				return false;
			}
			return true;
		}//end noMembers

		/// <summary>
		/// Checks the RwiElement and the name of this XMIActivity to see if this element 
		/// duplicates any of activities.
		/// </summary>
		/// <param name="xmiAcivity">An XMIActivity element to check for duplicates</param>
		/// <returns>True - if it is a duplicated activity,
		///          False - otherwise</returns>
		private bool _isDuplicate(XMIElementImpl xmiAcivity) 
		{
			// Duplicates are judged by the underlying model element, so two wrappers of the same
			// element count as one.
			Entity element = xmiAcivity.getRwiElement();
			if(this._foundFlow.Contains(element)) 
				return true;

			// The element is recorded before the name check, so even a renamed state is never
			// added again.
			this._foundFlow.Add(element);

			if( xmiAcivity is XMIState) 
			{
				String sName = ((XMIState)xmiAcivity).getStateName();
				// A state name already used is made unique by appending a counter, e.g. a second
				// "Idle" becomes "Idle0" and a third "Idle1"; a null name starts from "".
				if(_names.Contains(sName)) 
				{
					String sNewName = null;
					sNewName = (sName == null) ? 
						"" : 
						sName;
					// After 1000 attempts without a free name the state keeps its clashing name,
					// which is then not recorded in _names.
					for(int i = 0; i < 1000; i++) 
					{
						if(_names.Contains(sNewName)) 
						{
							sNewName = (sName == null) ? 
								"" : 
								sName;
							sNewName = sNewName+i;
						}
						else 
						{
							((XMIState)xmiAcivity).setStateName(sNewName);
							this._names.Add(sNewName);
							break;
						}
					}
				}
				else 
				{
					this._names.Add(sName);
				}
			}
			return false;            
		}//end isDuplicate
	}

}
