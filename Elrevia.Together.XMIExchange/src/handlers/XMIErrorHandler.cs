/*
 * Extends XMLParserErrorHandler with callbacks that all do nothing: warnings, errors and fatal
 * errors passed here have no effect, isCritical reports false for any error, and ToString gives an
 * empty string.
 */
using System;
using System.Windows.Forms;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.XMIExchange.handlers{	
	public class XMIErrorHandler : XMLParserErrorHandler 
	{
		public XMIErrorHandler():base() 
		{
		}

		public virtual void warning(XMIException exc) 
		{
		}

		public virtual void error(XMIException exc) 
		{
		}

		public virtual void fatalError(XMIException exc) 
		{
		}

		public virtual bool isCritical(XMLParserError error) 
		{
			bool isCritical1 = false;
			return isCritical1;
		}

		public override System.String ToString() 
		{
			System.String str = "";
			return str;
		}
	}
}
