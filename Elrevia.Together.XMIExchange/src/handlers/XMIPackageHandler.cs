/*
 * Builds a package in two passes, but it creates the model element already in pass 1. It queues
 * the XMI element together with that entity, so pass 2 reuses the same pair instead of creating it
 * again. In pass 1, storeElement refuses every property of an XMIPackage, and endElement does
 * nothing in either pass. The parameterless constructor leaves both fields for subclasses to set.
 */
namespace Elrevia.Together.XMIExchange.handlers
{
	using System;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.ms.vjsharp.util;
	using Entity = Elrevia.Together.OpenAPI3.Model.Elements.Entity;
	using XMIElement = Elrevia.Together.XMIExchange.elements.XMIElement;
	using XMIPackage = Elrevia.Together.XMIExchange.elements.XMIPackage;
	using XMIModel = Elrevia.Together.XMIExchange.elements.XMIModel;
	using XMIException = Elrevia.Together.XMIExchange.util.XMIException;
	using XMI11Import = Elrevia.Together.XMIExchange.util.XMI11Import;

public class XMIPackageHandler : XMIHandler
	{
        /// <summary>
        /// Leaves myXMIElement and myRwiElement unset, for subclasses such as the model handler
        /// that assign them themselves.
        /// </summary>
        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIPackageHandler() : base()
		{
		}

        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIPackageHandler(Entity parent) : base()
		{
			if (XMI11Import.getPass() == 1)
			{
				myXMIElement = new XMIPackage();
				myRwiElement = myXMIElement.createRwiElement(parent);
				// The pair is stored as an array with the XMI element at index 0 and the entity at
				// index 1; pass 2 reads the same layout back.
				XMI11Import.addPackageInOrder(new Object[]{
										  myXMIElement, myRwiElement});
			}
			else
			{
				// Like the other queues, this one takes no key, so each package's pair is matched
				// only by the order in which package handlers are built in both passes.
				Object[] elems = (Object[])
					XMI11Import.getPackageInOrder();
				myXMIElement = (XMIElement) elems[0];
				myRwiElement = (Entity) elems[1];
			}
		}

		/// <summary>
		/// Overridden empty, so no end-of-tag handling from the base runs for packages or their
		/// subclasses.
		/// </summary>
		public override void endElement(System.String uri, System.String localName, System.String qName)
		{
		}


        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;"), JavaFlags(0x4)]
		public override bool storeElement(System.String localName, System.String value)
		{
			// The type test makes the refusal depend on the element's runtime type; a null
			// element, or one of another type, goes to the base in pass 1 too.
			if (XMI11Import.getPass() == 1 && myXMIElement != null && myXMIElement is XMIPackage)
			{
				return false;
			}
			else
			{
				return base.storeElement(localName, value);
			}
		}
	}
}
