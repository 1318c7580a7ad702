/*
 * Carries a UML transition in both directions through XMI 1.1. On export, the writer-based
 * constructor takes the model ID and writes tagged values, and writeXMI11Element then writes one
 * UML:Transition tag that names its source and target by model ID. On import, setProperty and
 * setReference collect the label, source, target and trigger IDs as plain strings.
 * createRwiElement later resolves those IDs through XMI11Import and creates the link, so the two
 * vertices and the trigger event must already be registered by then.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
	/// <summary>
	/// UML Transition between two state vertices, with its trigger, guard and actions.
	/// </summary>
	public class XMITransition : XMIElementImpl
	{
		public const string TRANSITION = "Transition";
		/// <summary>
		/// These are the role numbers setReference matches; any other role number is taken as the
		/// trigger.
		/// </summary>
		public const int ROLE_SOURCE = 0;
		public const int ROLE_TARGET = 1;

		private string sourceID;
		private string targetID;
		private string triggerID;
		private string label;
		private string sendClause;
		private Entity transitionParent;
		private java.util.Vector myActions = new java.util.Vector();

		public XMITransition(Entity parent, string type) : base(type)
		{
			transitionParent = parent;
		}

		public XMITransition(XMLWriter writer, Entity element, XMIDiagram diagram) : base(writer, element, diagram)
		{
			myName = TRANSITION;
			myID = XMI11Export.getModelID(myElement);
			writeTaggedValues();
		}

		public override void writeXMI11Element()
		{
			// Marking the element as exported before any output means a later call for the same
			// element returns at once, so each transition is written only once.
			if (myElement == null || XMI11Export.isExported(myElement))
			{
				return;
			}
			XMI11Export.addExportedElement(myElement, myID);
			// An internal transition (or deferred event) is no link: it goes from its state to it.
			Link link = myElement as Link;
			Entity source = link == null ? ((Element)myElement).getParent() : link.Source;
			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);
			myWriter.writeAttribute("name", myElement.getPropertyValue("@label"), true);
			myWriter.writeAttribute("visibility", visibilityValue());
			myWriter.writeAttribute("isSpecification", isSpecificationValue());
			myWriter.writeAttribute("source", XMI11Export.getModelID(source));
			myWriter.writeAttribute("target", XMI11Export.getModelID(link == null ? source : link.Destination));
			writeStereotype();
			myWriter.writeCloseBrasket(true);
		}

		public override Entity setProperty(string name, string value)
		{
			if (name == null || value == null)
			{
				throw new XMIException("xmi.import.error.cannot.set.property2", name, value);
			}
			// An empty xmi.id is ignored, so the transition keeps its previous ID and is not
			// registered under it.
			if ("xmi.id".Equals(name) && value.Length != 0)
			{
				myID = value;
				XMI11Import.addTransition(myID, this);
			}
			else if ("name".Equals(name))
			{
				label = value;
			}
			else if ("source".Equals(name))
			{
				sourceID = value;
			}
			else if ("target".Equals(name))
			{
				targetID = value;
			}
			else if ("trigger".Equals(name))
			{
				triggerID = value;
			}
			// Unknown attribute names are dropped without an error. Before createRwiElement runs,
			// the returned element is still null, so setAttribute in the handler leaves its model
			// element unset.
			return myElement;
		}

		/// <summary>
		/// Role 0 is the source, 1 the target; the next roles name the trigger event.
		/// </summary>
		public override void setReference(int role, string idref)
		{
			if (role == ROLE_SOURCE)
			{
				sourceID = idref;
			}
			else if (role == ROLE_TARGET)
			{
				targetID = idref;
			}
			else
			{
				// Every role other than 0 and 1, negative ones included, is stored as the trigger
				// ID, and a later call overwrites the earlier one.
				triggerID = idref;
			}
		}

		public virtual void addAction(XMIAction action)
		{
			myActions.addElement(action);
		}

		public virtual void setSendClause(string clause)
		{
			sendClause = clause;
		}

		public virtual Entity getTransitionParent()
		{
			return transitionParent;
		}

		public virtual void setTransitionParent(Entity parent)
		{
			transitionParent = parent;
		}

		public override Entity createRwiElement()
		{
			// Both ends are looked up by ID among elements that were already created, so states
			// must be made before their transitions. A missing or unknown ID throws, and no link
			// is made.
			Entity source = XMI11Import.getElement(sourceID);
			Entity target = XMI11Import.getElement(targetID);
			if (source == null || target == null)
			{
				throw new XMIException("xmi.import.error.cannot.create.null", TRANSITION + " " + myID);
			}
			myElement = createLink(source, target, TRANSITION);
			setIfAllowed("@label", label);
			setIfAllowed("$send_clause", sendClause);
			// A trigger ID that names no event leaves the event name unset; only the event's name
			// is copied onto the link.
			XMIEvent trigger = XMI11Import.getEvent(triggerID);
			if (trigger != null)
			{
				setIfAllowed("$event_name", trigger.getName());
			}
			// Registering the link under the XMI ID lets later references to this transition find
			// it.
			XMI11Import.addElement(myID, myElement);
			return myElement;
		}

		private void setIfAllowed(string property, string value)
		{
			// Null and empty values are skipped, and a value the element refuses is dropped
			// without raising an error.
			if (value != null && value.Length > 0 && myElement.canSetPropertyValue(property, value))
			{
				myElement.setPropertyValue(property, value);
			}
		}
	}
}
