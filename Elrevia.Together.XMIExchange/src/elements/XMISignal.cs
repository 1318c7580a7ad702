/*
 * Represents a UML Signal on both sides of the exchange. The export constructors store the name
 * and take a model ID; when isUnisysExport() is true, they also register the signal with
 * XMI11Export.addSignal. writeXMI11Element writes one self-closed tag with no children. On import,
 * setProperty stores the name and passes it to the current transition as its send clause. The id
 * is kept only when it is non-empty.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;
using com.ms.vjsharp.lang;
using java.lang;

namespace Elrevia.Together.XMIExchange.elements
{
	public class XMISignal : XMIAbstractElement
	{
		public const string SIGNAL = "Signal";
		private string name;

		public XMISignal() : base()
		{
			Diagnostic.print("New XMISignal");
			myName = "Signal";
			// Import starts with an empty name until setProperty receives a name attribute.
			name = "";
		}

		public XMISignal(XMLWriter writer, XMIDiagram diagram, string name) : base(writer)
		{
			myName = "Signal";
			myDiagram = diagram;
			this.name = name;
			myID = XMI11Export.getModelID(this);
			if (XMI11Export.isUnisysExport())
			{
				XMI11Export.addSignal(this);
			}
		}

		public XMISignal(XMLWriter writer, string name) : base(writer)
		{
			myName = "Signal";
			this.name = name;
			myID = XMI11Export.getModelID(this);
			if (XMI11Export.isUnisysExport())
			{
				XMI11Export.addSignal(this);
			}
		}

		public override void writeXMI11Element()
		{
			Diagnostic.print(new StringBuffer().append(new StringBuffer().append(new StringBuffer().append(new StringBuffer().append(new StringBuffer().append("Writing out ").append(myName).ToString()).append(", name = ").ToString()).append(name).ToString()).append(", id = ").ToString()).append(myID)
				.ToString());
			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);
			myWriter.writeAttribute("name", name, true);
			myWriter.writeAttribute("visibility", "public");
			myWriter.writeAttribute("isSpecification", "false");
			myWriter.writeCloseBrasket(true);
		}

		public override Entity setProperty(string name, string value)
		{
			base.setProperty(name, value);
			if (StringImpl.equals("name", name))
			{
				this.name = value;
				XMITransition trans = XMI11Import.getCurrentTransition();
				if (trans != null)
				{
					// With no current transition, the name is stored but not forwarded.
					trans.setSendClause(this.name);
				}
			}
			if (StringImpl.equals("xmi.id", name) && StringImpl.length(value) != 0)
			{
				myID = value;
			}
			// Returns null because no model entity is created for a signal.
			return null;
		}
	}
}
