/*
 * Builds an XMIEvent for the named tag and reads its attributes in two modes. Mode 0 forwards
 * attributes to the base handler and records an xmi.idref as the event's reference; in mode 1 only
 * a name attribute is used, and only while a parameter is open.
 */
using System;
using System.Windows.Forms;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.XMIExchange.handlers{	
	public class XMIEventHandler : XMIHandler {
		/// <summary>
		/// 0 for the event's own tag, 1 while inside a Parameter tag.
		/// </summary>
		private int m_xmiMode;
		private XMIParameter currentParameter;

		/// <exception cref="XMIException" />
		public XMIEventHandler(System.String name):base() {
			myXMIElement = new XMIEvent(name);
			m_xmiMode = 0;
		}

		/// <exception cref="XMIException" />
		public XMIEventHandler(Entity parent,System.String name):base(parent) {
			myXMIElement = new XMIEvent(name);
			m_xmiMode = 0;
		}

		/// <summary>
		/// A parameter of the event switches to mode 1 until it ends; its name is the argument.
		/// </summary>
		public override XMLParserHandler startElement(System.String uri,System.String localName,System.String qName) {
			if ("Parameter".Equals(localName)) {
				myCurrentElement = localName;
				m_xmiMode = 1;
				currentParameter = new XMIParameter(myRwiElement);
				// Returning this keeps the Parameter's attributes on this handler instead of a
				// child handler from createHandler.
				return this;
			}
			return base.startElement(uri,localName,qName);
		}

		public override void endElement(System.String uri,System.String localName,System.String qName) {
			// The base is not called, so no role reset happens here for dotted tag names.
			if ("Parameter".Equals(localName)) {
				m_xmiMode = 0;
				currentParameter = null;
			}
		}

		#region setAttribute

		public override void setAttribute(System.String url,System.String localName,System.String value) {
			try {
				if (m_xmiMode == 1) {
					if ("name".Equals(localName) && currentParameter != null) {
						((XMIEvent) myXMIElement).setArgument(value);
					}
				} else {
					base.setAttribute(url,localName,value);
					if ("xmi.idref".Equals(localName)) {
						((XMIEvent) myXMIElement).setReference(value);
					}
				}
			}
			catch (XMIException ex) {
				Diagnostic.printError(ex);
				error(ex);
			}
		}

		#endregion
	}
}
