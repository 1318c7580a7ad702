/*
 * Collects XMI elements in the inherited myElements list and, on write, asks each collected
 * XMIElement in insertion order to emit itself through writeXMI11Element. The parameterless
 * constructor passes true for uniqueness to the base.
 */
using System;
using Elrevia.Together.XMIExchange.elements;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace Elrevia.Together.XMIExchange.util
{
	public class XMIElementCollector : ElementCollectorImpl
	{
		public XMIElementCollector() : base(null, true)
		{
		}

		public XMIElementCollector(bool unique) : base(null, unique)
		{
		}

		public virtual void addXMIElement(XMIElement xmiElement)
		{
			if (xmiElement == null)
			{
				return;
			}
			// When myUnique is set, an element already in the list is not added again; otherwise
			// duplicates are kept, and null is always ignored.
			if (myElements.contains(xmiElement) && myUnique && (myElements.contains(xmiElement) != false))
			{
				return;
			}
			myElements.addElement(xmiElement);
		}

		[global::com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/Exception;")]
		public override void write(XMLWriter writer)
		{
			Diagnostic.print("XMIElementCollector,WRITE");
			for (int i = 0; i < myElements.size(); i++)
			{
				object o = myElements.elementAt(i);
				// Entries that are not XMIElement are passed over without output.
				if (o is XMIElement)
				{
					Diagnostic.print("XMIElementCollector, element " + i + " : " + o);
					((XMIElement)o).writeXMI11Element();
				}
			}
		}
	}
}
