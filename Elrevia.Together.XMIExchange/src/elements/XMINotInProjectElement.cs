using System;
using com.ms.vjsharp.cor;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
	/// <summary>
	/// Summary description for XMINotInProjectElement is element which is not in imported into together project during loadModel operation
	/// It is used to correctly load some elements during import and fix its names during export operation
	/// In some cases this elements may appear in target XMI even if they are not in model, but are included in some another model elements
	/// </summary>
	public class XMINotInProjectElement : XMIElementImpl
	{
		/// <summary>
		/// Name read from the imported XMI; it is separate from myName, which holds the tag name.
		/// </summary>
		private string name;

		public XMINotInProjectElement(XMLWriter writer,Entity element) : base(writer,element)
		{
			this.initElement();
		}

		/// <summary>
		/// Import-side constructor: it has no writer or model element, only the tag name.
		/// </summary>
		public XMINotInProjectElement(string name)
		{
			this.myName = name;
		}

		[JavaThrownExceptions("1;java/lang/Exception;")]
		public override void writeXMI11Element()
		{
			base.writeXMI11Element();
			this.myWriter.writeStartTag("UML",this.myName);
			this.myWriter.writeAttribute("xmi.id",this.myID);
			// "$fullName" is used because the short name may not be available for an element
			// outside the project.
			this.myWriter.writeAttribute("name",((PropertyMap) this.myElement).getPropertyValue("$fullName"));// use fullName, because "real" name may not be available
			this.myWriter.writeAttribute("visibility",base.visibilityValue());
			base.writeStereotype();
			this.myWriter.writeCloseBrasket();
			((java.io.Writer) this.myWriter).write(new Entity2DOM((XMIAbstractElement) this).ToString());
			this.myWriter.writeEndTag("UML",this.myName);
		}

		[JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public override Entity setProperty(string name,string value)
		{
			if ((name == null) || (name.Length == 0) || (value == null))
			{
				throw new XMIException("xmi.import.error.cannot.set.property",name);
			}

			if (("xmi.id".Equals(name)) && (value.Length != 0))
			{
				this.myID = value;
				// The element is registered as a not-in-project element by XMI id, so references
				// to that id can find this placeholder and its name.
				XMI11Import.addNotInProjectElement(value,this);
			}

			if ("name".Equals(name))
			{
				this.name = value;
			}

			Entity outExpr = this.myElement;
			return outExpr;
		}

		public virtual string getElementName()
		{
			string elemName = this.name;
			return elemName;
		}

		private void initElement()
		{
			if (this.myElement == null)
			{
				return;
			}

			string mc = ((Element) this.myElement).getUniqueName().getMetaclass();
			// Classes and any other metaclass are written as "Class"; only a Class with
			// "$interface" becomes "Interface".
			this.myName = "Class";
			if ("Class".Equals(mc))
			{
				bool intfc = ((PropertyMap) this.myElement).hasProperty("$interface");
				if (intfc)
				{
					this.myName = "Interface";
				}
			}

			this.myID = XMI11Export.getElementID(this.myElement);
		}
	}
}
