/*
 * Writes and reads a UML signal event in XMI 1.1: writeXMI11Element emits the event with its name,
 * the signal named after the event and an optional string parameter, and setProperty takes values
 * back during import. The writer-based constructors always set the SignalEvent tag, and the
 * four-argument one also assigns a model ID and registers the event with XMI11Export.
 */
using com.ms.vjsharp.lang;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
	public class XMIEvent : XMIAbstractElement
	{
		public const string EVENT = "Event";
		public const string TIMEEVENT = "TimeEvent";
		public const string CALLEVENT = "CallEvent";
		public const string SIGNALEVENT = "SignalEvent";
		public const string CHANGEEVENT = "ChangeEven";
		public const string EVENT_PARAMETER = "Event.parameter";
		public const string SIGNALEVENT_SIGNAL = "SignalEvent.signal";

		/// <summary>
		/// Event name written as the name attribute and returned by getName; myName holds the tag
		/// instead.
		/// </summary>
		private string myEventName ;
		private string myParameter ;
		private string myReference ;

		public XMIEvent(string name)
		{
			myName = name;
		}

		/// <summary>
		/// Unlike the four-argument constructor, this one neither assigns myID nor registers the
		/// event with XMI11Export.
		/// </summary>
		public XMIEvent(XMLWriter writer, XMIDiagram diagram, string name) : base(writer)
		{
			myName = SIGNALEVENT;
			myDiagram = diagram;
			this.myEventName = name;
		}

		public XMIEvent(XMLWriter writer, string type, string name) : this(writer, type, name, null)
		{
		}


		public XMIEvent(XMLWriter writer, string type, string name, string parameter) : base(writer)
		{
			myName = SIGNALEVENT;
			this.myEventName = name;
			this.myParameter = parameter;
			myID = XMI11Export.getModelID(this);
			XMI11Export.addEvent(this);
		}

		public override void writeXMI11Element()
		{
			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);
			myWriter.writeAttribute("name", myEventName, true);
			myWriter.writeAttribute("visibility", "public");
			myWriter.writeAttribute("isSpecification", "false");
			myWriter.writeCloseBrasket();
			XMISignal xMISignal = null;
			// The signal is built from the event name and myDiagram and is then written inline or
			// referenced by idref.
			if (com.ms.vjsharp.lang.StringImpl.equals(SIGNALEVENT, myName))
			{
				xMISignal = new XMISignal(myWriter, myDiagram, myEventName);
				myWriter.writeStartTag("UML", SIGNALEVENT_SIGNAL, true);
				if (XMI11Export.isUnisysExport())
				{
					// The Unisys dialect writes an idref to the signal, which the export writes
					// among its signals, instead of an inline Signal element.
					myWriter.writeStartTag("Behavioral_Elements.Common_Behavior.Signal");
					myWriter.writeAttribute("xmi.idref", xMISignal.getId());
					myWriter.writeCloseBrasket(true);
				}
				else
				{
					xMISignal.writeXMI11Element();
				}
				myWriter.writeEndTag("UML", SIGNALEVENT_SIGNAL);
			}
			// A parameter is written as an XMIParameter of type "String" with direction "in".
			if (myParameter != null)
			{
				myWriter.writeStartTag("UML", EVENT_PARAMETER, true);
				new XMIParameter(myWriter, myParameter, "String", "in").writeXMI11Element();
				myWriter.writeEndTag("UML", EVENT_PARAMETER);
			}
			((java.io.Writer)myWriter).write(new Entity2DOM(this).ToString());
			myWriter.writeEndTag("UML", myName);
		}

		/// <summary>
		/// Null or empty names and null values throw. "xmi.id" also registers the event with
		/// XMI11Import under that ID, "name" sets the event name, and any other name is ignored
		/// rather than rejected; the result is always null.
		/// </summary>
		public override Entity setProperty(string name, string value)
		{
			if (name == null || StringImpl.length(name) == 0 || value == null)
			{
				throw new XMIException("xmi.import.error.cannot.set.property", name);
			}
			if (com.ms.vjsharp.lang.StringImpl.equals("xmi.id", name))
			{
				myID = value;
				XMI11Import.addEvent(myID, this);
			}
			else
			{
				if (com.ms.vjsharp.lang.StringImpl.equals("name", name))
				{
					this.myEventName = value;
				}
			}
			Entity result = null;
			return result;
		}

		public override string getName()
		{
			string result = myEventName;
			return result;
		}

		public virtual string getArgument()
		{
			string result = myParameter;
			return result;
		}

		public virtual void setArgument(string arg)
		{
			this.myParameter = arg;
		}

		public override void setReference(string idref)
		{
			this.myReference = idref;
		}
	}
}
