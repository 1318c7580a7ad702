namespace Elrevia.Together.XMIExchange.handlers
{
	using System;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.ms.vjsharp.util;
	using Entity = Elrevia.Together.OpenAPI3.Model.Elements.Entity;

	using XMIElement = Elrevia.Together.XMIExchange.elements.XMIElement;
	using XMIParameter = Elrevia.Together.XMIExchange.elements.XMIParameter;
	using XMIOperation = Elrevia.Together.XMIExchange.elements.XMIOperation;
	using XMIException = Elrevia.Together.XMIExchange.util.XMIException;
	using Diagnostic = Elrevia.Together.XMIExchange.util.Diagnostic;
	using XMI11Import = Elrevia.Together.XMIExchange.util.XMI11Import;


	/// <summary>
	/// Each parameter is registered with the importer together with its owner as soon as it is
	/// created.
	/// </summary>
	public class XMIParameterHandler : XMIHandler
	{
        public XMIParameterHandler(Entity parent):base(parent)
		{
			myXMIElement = new XMIParameter(parent);
			XMI11Import.addParameter((XMIParameter) myXMIElement, myRwiElement);
		}

		public XMIParameterHandler(XMIOperation xmiOperation) : base(xmiOperation.getRwiElement())
		{
			myXMIElement = new XMIParameter(xmiOperation);
			XMI11Import.addParameter((XMIParameter) myXMIElement, myRwiElement);
		}

		public override void setAttribute(System.String name, System.String value)
		{
			try
			{
				myXMIElement.setProperty(name, value);
			}
			catch (XMIException e)
			{
				Diagnostic.printError(e, null);
				error(e);
			}
		}

		/// <summary>
		/// The parameter goes to its operation when its tag ends in pass 2, which has made the operation:
		/// its type, given after its kind (an attribute or the idref in Parameter.type), is read by then.
		/// </summary>
		public override void endElement(System.String uri, System.String localName, System.String qName)
		{
			try
			{
				if (StringImpl.equals("Parameter", localName) && ((XMIParameter)myXMIElement).getKind() != null && XMI11Import.getPass() == 2)
					((XMIParameter)myXMIElement).addParameter();
			}
			catch (XMIException e)
			{
				Diagnostic.printError(e, null);
				error(e);
			}
		}

        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;"), JavaFlags(0x4)]
		public override bool storeElement(System.String localName, System.String value)
		{
			// A parameter of type Void and kind return marks the owning operation as a subroutine.
			// Either fact may already be stored or arrive in the current element, so both sources
			// are checked.
			if (StringImpl.equals("Void", ((XMIParameter)myXMIElement).getType()) || (StringImpl.equals("Void", value) && StringImpl.equals("type", localName)))
				if (StringImpl.equals("return", ((XMIParameter)myXMIElement).getKind()) || (StringImpl.equals("return", value) && StringImpl.equals("kind", localName)))
				{
					((XMIParameter)myXMIElement).getParentOperation().setSubroutine(true);
				}
				// Storing always happens; the subroutine check only adds a side effect. The name, kind
				// and type (an attribute or the idref in Parameter.type) are kept in pass 1 too, for a constructor is created with its parameters.
				bool res = base.storeElement(localName, value) && !(XMI11Import.getPass() == 1 && (StringImpl.equals("name", localName) || StringImpl.equals("kind", localName) || StringImpl.equals("type", localName) || StringImpl.equals("xmi.idref", localName)));
			return res;
		}
	}
}
