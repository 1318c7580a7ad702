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
	/// parent.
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
	}
}
