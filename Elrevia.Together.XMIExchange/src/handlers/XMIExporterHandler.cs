/*
 * Takes the text of the exporter tag, trims it and passes it to XMI11Import.setExporterName; a
 * null value is passed on untrimmed.
 */
using System;
using System.Windows.Forms;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.XMIExchange.handlers{	
	public class XMIExporterHandler : XMIHandler {
		#region setValue

		public override void setValue(System.String value) {
			if (value != null) {
				value = value.Trim();
			}
			XMI11Import.setExporterName(value);
		}

		#endregion

		public XMIExporterHandler():base() {
		}
	}
}
