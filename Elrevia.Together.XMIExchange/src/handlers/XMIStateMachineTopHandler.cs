namespace Elrevia.Together.XMIExchange.handlers
{
	using System;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.ms.vjsharp.util;
	using Entity = Elrevia.Together.OpenAPI3.Model.Elements.Entity;
	using XMIElement = Elrevia.Together.XMIExchange.elements.XMIElement;
	using XMIStateMachine = Elrevia.Together.XMIExchange.elements.XMIStateMachine;
	using XMIException = Elrevia.Together.XMIExchange.util.XMIException;

	/// <summary>
	/// Handles the top tag of a state machine. It works either without an XMI element or with the
	/// state machine element passed in, and it ignores every attribute on the tag.
	/// </summary>
	public class XMIStateMachineTopHandler : XMIHandler
	{
        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIStateMachineTopHandler(Entity parent):base(parent)
		{
			// Without a state machine element, myXMIElement is explicitly null.
			myXMIElement = null;
		}


        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIStateMachineTopHandler(Entity parent, XMIElement xmiStateMachine) : base(parent)
		{
			myXMIElement = xmiStateMachine;
		}

		/// <summary>
		/// Overridden empty, so attributes of the top tag never reach the base handling.
		/// </summary>
		public override void setAttribute(System.String url, System.String localName, System.String value)
		{
		}
	}
}
