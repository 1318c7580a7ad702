/*
 * Copies values from child tags of a model element onto the parent model element, choosing the
 * property by the tag name given at construction. An xmi.value attribute sets visibility or
 * isSpecification, and text content sets the name. A failure while setting a property is printed
 * and then passed to error rather than thrown on.
 */
namespace Elrevia.Together.XMIExchange.handlers
{
	using System;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.ms.vjsharp.util;
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Entity = Elrevia.Together.OpenAPI3.Model.Elements.Entity;
	using XMIElement = Elrevia.Together.XMIExchange.elements.XMIElement;
	using XMIAbstractElement = Elrevia.Together.XMIExchange.elements.XMIAbstractElement;
    using XMIException = Elrevia.Together.XMIExchange.util.XMIException;
	using Diagnostic = Elrevia.Together.XMIExchange.util.Diagnostic;

	public class XMIModelElementHandler : XMIHandler
	{
		/// <summary>
		/// Tag name this handler was created for; any name other than the three checked below makes
		/// both setters do nothing.
		/// </summary>
		private System.String currentName;

        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIModelElementHandler(Entity parent, System.String name) : base(parent)
		{
			currentName = name;
		}

		public override void setAttribute(System.String url, System.String localName, System.String value)
		{
			try
			{
				// Only the xmi.value attribute carries data here, so <ModelElement.visibility
				// xmi.value="public"/> sets visibility to "public" and every other attribute is
				// ignored.
				if (StringImpl.equals("xmi.value", localName))
				{
					if (StringImpl.equals("ModelElement.visibility", currentName))
					{
						XMIAbstractElement.setParentProperty(myRwiElement, "visibility", value);
					}
					else if (StringImpl.equals("ModelElement.isSpecification", currentName))
					{
						XMIAbstractElement.setParentProperty(myRwiElement, "isSpecification", value);
					}
				}
			}
			catch (XMIException ex)
			{
				Diagnostic.printError(ex, null);
				error(ex);
			}
		}


		public override void setValue(System.String value)
		{
			try
			{
				if (StringImpl.equals("ModelElement.name", currentName))
				{
					XMIAbstractElement.setParentProperty(myRwiElement, "name", value);
				}
			}
			catch (XMIException ex)
			{
				Diagnostic.printError(ex, null);
				error(ex);
			}
		}
	}
}
