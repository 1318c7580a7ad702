/*
 * Treats a Model tag as a package whose model element is the parent entity itself, with an
 * XMIModel as its XMI element. Calling the parameterless package constructor skips the pass-based
 * queueing done by the package constructor that takes an entity, so the same objects are set up
 * the same way in every pass.
 */
namespace Elrevia.Together.XMIExchange.handlers
{
	using System;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.ms.vjsharp.util;
	using Entity = Elrevia.Together.OpenAPI3.Model.Elements.Entity;
	using XMIElement = Elrevia.Together.XMIExchange.elements.XMIElement;
	using XMIModel = Elrevia.Together.XMIExchange.elements.XMIModel;
	using XMIStereotype = Elrevia.Together.XMIExchange.elements.XMIStereotype;
	using XMIException = Elrevia.Together.XMIExchange.util.XMIException;
	using Diagnostic = Elrevia.Together.XMIExchange.util.Diagnostic;
	using XMI11Import = Elrevia.Together.XMIExchange.util.XMI11Import;

	public class XMIModelHandler : XMIPackageHandler
	{
		private bool stereotypeFound;

        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIModelHandler(Entity parent) : base()
		{

			// The given parent is reused as the model element; no new entity is created for the
			// model.
			myRwiElement = parent;
			myXMIElement = new XMIModel(parent);
			stereotypeFound = false;
		}

		public override void setAttribute(System.String url, System.String localName, System.String value)
		{
			base.setAttribute(url, localName, value);
		}
	}
}
