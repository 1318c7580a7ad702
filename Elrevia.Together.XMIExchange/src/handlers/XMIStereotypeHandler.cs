namespace Elrevia.Together.XMIExchange.handlers
{
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.ms.vjsharp.util;
	using Entity = Elrevia.Together.OpenAPI3.Model.Elements.Entity;
	using XMIElement = Elrevia.Together.XMIExchange.elements.XMIElement;
	using XMIStereotype = Elrevia.Together.XMIExchange.elements.XMIStereotype;
	using XMIException = Elrevia.Together.XMIExchange.util.XMIException;

	/// <summary>
	/// Each stereotype handler starts with a fresh stereotype element, whether or not it has a
	/// parent; its name is read in pass 1 too, so a class or link read in pass 2 finds the name of
	/// a stereotype written after it.
	/// </summary>
	public class XMIStereotypeHandler : XMIHandler
	{
        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIStereotypeHandler():base()
		{
			myXMIElement = new XMIStereotype();
		}

        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIStereotypeHandler(Entity parent):base(parent)
		{
			myXMIElement = new XMIStereotype();
		}

		public override bool storeElement(System.String localName, System.String value)
		{
			return !"name".Equals(localName) && base.storeElement(localName, value);
		}
	}
}
