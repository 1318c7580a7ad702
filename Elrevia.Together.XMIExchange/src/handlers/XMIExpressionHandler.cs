/*
 * Wraps an XMIExpression named by the tag and keeps every nested tag on itself: startElement
 * returns this and endElement does nothing, so no child handler is created and text reaches the
 * expression through the base setValue. The getters read language and body back from the
 * expression.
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
	public class XMIExpressionHandler : XMIHandler {
		/// <exception cref="XMIException" / >
		public XMIExpressionHandler(System.String name):base() {
			myXMIElement = new XMIExpression(name);
		}

		#region startElement

		public override XMLParserHandler startElement(System.String uri,System.String localName,System.String qName) {
			XMLParserHandler obj = null;
			obj = this;
			return obj;
		}

		#endregion

		#region endElement

		public override void endElement(System.String uri,System.String localName,System.String qName) {
		}

		#endregion

		#region Profile methods

		#region getXMIExpression

		public virtual XMIExpression getXMIExpression() {
			XMIExpression xmiExpression = null;
			// The constructor sets the field only to an XMIExpression, so this cast holds unless
			// another caller replaces the public field.
			xmiExpression = (XMIExpression) myXMIElement;
			return xmiExpression;
		}

		#endregion

		public virtual System.String getLanguage() {
			System.String obj;
			// A null element yields null instead of a NullReferenceException.
			if (myXMIElement != null) {
				obj = ((XMIExpression) myXMIElement).getLanguage();
			} else {
				obj = null;
			}
			return obj;
		}

		public virtual System.String getBody() {
			System.String obj;
			if (myXMIElement != null) {
				obj = ((XMIExpression) myXMIElement).getBody();
			} else {
				obj = null;
			}
			return obj;
		}

		#endregion
	}
}
