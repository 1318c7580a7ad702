/*
 * Collects a tagged value's tag and value from the text of its child tags into an XMITaggedValue.
 * Text is trimmed first. In pass 1, storeElement refuses everything, so properties only reach the
 * base in pass 2.
 */
namespace Elrevia.Together.XMIExchange.handlers
{
	using System;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.ms.vjsharp.util;
	using Entity = Elrevia.Together.OpenAPI3.Model.Elements.Entity;
	using XMIElement = Elrevia.Together.XMIExchange.elements.XMIElement;
	using XMIAbstractElement = Elrevia.Together.XMIExchange.elements.XMIAbstractElement;
	using XMITaggedValue = Elrevia.Together.XMIExchange.elements.XMITaggedValue;
	using XMIException = Elrevia.Together.XMIExchange.util.XMIException;
	using CommonConstants = Elrevia.Together.XMIExchange.util.CommonConstants;
	using XMI11Import = Elrevia.Together.XMIExchange.util.XMI11Import;

public class XMITaggedValueHandler : XMIHandler
	{
        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMITaggedValueHandler() : base()
		{
			myXMIElement = new XMITaggedValue();
		}

        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMITaggedValueHandler(Entity parent) : base(parent)
		{
			myXMIElement = new XMITaggedValue();
		}

		public override void setValue(System.String value)
		{
			if (value != null)
			{
				// Null text is left as null; otherwise surrounding whitespace is removed, so "
				// abc  " becomes "abc".
				value = StringImpl.trim(value);
			}
			// Both the dataValue and value tags set the value, so whichever appears last wins. The
			// name tag sets the tag, and text from any other child is ignored.
			if (StringImpl.equals("TaggedValue.dataValue", this.myCurrentElement) || StringImpl.equals("TaggedValue.value", this.myCurrentElement))
			{
				((XMITaggedValue) myXMIElement).setValue(value);
			}

			if (StringImpl.equals("ModelElement.name", this.myCurrentElement))
			{
				((XMITaggedValue) myXMIElement).setTag(value);
			}
		}

        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;"), JavaFlags(0x4)]
		public override bool storeElement(System.String localName, System.String value)
		{
			// Every property is refused in pass 1, whatever its name.
			if (XMI11Import.getPass() == 1)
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
