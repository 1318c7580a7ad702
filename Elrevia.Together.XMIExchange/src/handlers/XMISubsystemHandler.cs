/*
 * Builds a subsystem in two passes. In pass 1 it chooses an XMIPackage when Rose compatibility is
 * on and the parent's metaclass is Model, otherwise an XMISubsystem, and queues it. Pass 2 takes
 * it back in the same order and creates its model element under the entity returned by findParent.
 * A name attribute of "Component View" makes newParent point back to the original parent.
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
	using XMISubsystem = Elrevia.Together.XMIExchange.elements.XMISubsystem;
	using XMIException = Elrevia.Together.XMIExchange.util.XMIException;
	using XMI11Import = Elrevia.Together.XMIExchange.util.XMI11Import;


public class XMISubsystemHandler : XMIHandler
	{
		/// <summary>
		/// Starts in pass 2 as the newly created entity; it is switched to the original parent when
		/// the subsystem is named "Component View".
		/// </summary>
		private Entity newParent;
		private Entity parent;

        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMISubsystemHandler(Entity parent) : base(parent)
		{
			if (XMI11Import.getPass() == 1)
			{
				// Reads the parent's metaclass, so the parent must not be null in pass 1.
				if (XMI11Import.isRoseCompatible() && StringImpl.equals("Model", parent.getUniqueName().getMetaclass()))
				{
					myXMIElement = new XMIPackage();
				}
				else
				{
					myXMIElement = new XMISubsystem();
				}
				XMI11Import.addXMIElementInOrder(myXMIElement);
			}
			else
			{
				myXMIElement = (XMIElement)XMI11Import.getXMIElementInOrder();
				myRwiElement = myXMIElement.createRwiElement(findParent(parent));

				this.newParent = myRwiElement;
				this.parent = parent;
			}
		}

		public override void setAttribute(System.String url, System.String localName, System.String value)
		{
			// The redirect is made before the base handles the attribute, and the name is then
			// still stored as usual.
			if (StringImpl.equals("name", localName) && StringImpl.equals("Component View", value))
			{
				this.newParent = parent;
			}
			base.setAttribute(url, localName, value);
		}
	}
}
