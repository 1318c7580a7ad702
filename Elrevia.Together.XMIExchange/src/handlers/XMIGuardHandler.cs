/*
 * Creates a fresh XMIGuard on construction, with or without a parent entity; setAttribute is
 * empty, so the guard gets no attributes and only the inherited setValue passes tag text to it.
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
	public class XMIGuardHandler : XMIHandler {
		/// <exception cref="XMIException" />
		public XMIGuardHandler():base() {
			myXMIElement = new XMIGuard();
		}

		/// <exception cref="XMIException" />
		public XMIGuardHandler(Entity parent):base(parent) {
			myXMIElement = new XMIGuard();
		}

		#region setAttribute

		public override void setAttribute(System.String url,System.String localName,System.String value) {
		}

		#endregion
	}
}
