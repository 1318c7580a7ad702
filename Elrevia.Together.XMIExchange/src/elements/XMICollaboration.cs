/*
 * Gathers a collaboration's roles, messages, actions and interactions and writes them as one UML
 * Collaboration element in XMI 1.1. Callers fill the collectors through the add and create methods
 * before writeXMI11Element runs. Each collector then writes its own elements inside the wrapper
 * tag that owns it. Messages are not written here directly, and getMessages hands out their
 * collector.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
	/// <summary>
	/// UML Collaboration of a package: its classifier roles (objects), the interactions of its
	/// diagrams with their messages, and the actions of those messages.
	/// </summary>
	public class XMICollaboration : XMIAbstractElement
	{
		public const string COLLABORATION = "Collaboration";
		public const string COLLABORATION_INTERACTION = "Collaboration.interaction";

		private XMIElementCollector myRoles = new XMIElementCollector();
		private XMIElementCollector myMessages = new XMIElementCollector();
		private XMIElementCollector myActions = new XMIElementCollector();
		private XMIElementCollector myInteractions = new XMIElementCollector();

		public XMICollaboration()
		{
		}

		public XMICollaboration(XMLWriter writer) : base(writer)
		{
			myName = COLLABORATION;
			// The ID is taken from the exporter for this object, so it is fixed once the
			// collaboration is built.
			myID = XMI11Export.getElementID(this);
		}

		public virtual void addClassifierRole(XMIClassifierRole role)
		{
			myRoles.addXMIElement(role);
		}

		public virtual void addMessage(XMIMessage message)
		{
			myMessages.addXMIElement(message);
		}

		public virtual void addAction(XMIAction action)
		{
			myActions.addXMIElement(action);
		}

		public virtual ElementCollector getMessages()
		{
			return myMessages;
		}

		/// <summary>
		/// Each call adds a new interaction, so calling it twice for one diagram yields two
		/// interactions with different IDs.
		/// </summary>
		public virtual string createInteraction(XMLWriter writer, XMIDiagram diagram)
		{
			XMIInteraction interaction = new XMIInteraction(writer, diagram);
			myInteractions.addXMIElement(interaction);
			return interaction.getId();
		}

		public virtual string createInteraction(XMLWriter writer)
		{
			XMIInteraction interaction = new XMIInteraction(writer);
			myInteractions.addXMIElement(interaction);
			return interaction.getId();
		}

		/// <summary>
		/// Written only when it holds roles or messages; the interactions then carry the messages.
		/// </summary>
		public override void writeXMI11Element()
		{
			// Actions or interactions alone never cause output, so a collaboration with neither
			// roles nor messages writes nothing.
			if (myWriter == null || (myRoles.isEmpty() && myMessages.isEmpty()))
			{
				return;
			}
			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);
			// The name is always "{Logical View}", whatever package owns the collaboration.
			myWriter.writeAttribute("name", "{Logical View}", true);
			myWriter.writeAttribute("visibility", "public");
			myWriter.writeAttribute("isSpecification", "false");
			// The start tag stays open because the owned elements and interactions are nested
			// inside it.
			myWriter.writeCloseBrasket();
			myWriter.writeStartTag("UML", "Namespace.ownedElement", true);
			myRoles.write(myWriter);
			myActions.write(myWriter);
			myWriter.writeEndTag("UML", "Namespace.ownedElement");
			myWriter.writeStartTag("UML", COLLABORATION_INTERACTION, true);
			myInteractions.write(myWriter);
			myWriter.writeEndTag("UML", COLLABORATION_INTERACTION);
			myWriter.writeEndTag("UML", myName);
		}
	}
}
