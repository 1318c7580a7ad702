/*
 * Reads a transition's references from attributes. It gives each xmi.idref found inside a
 * state-vertex or event tag the next numbered slot, starting at 0, and puts a trigger attribute
 * into slot 3. Every attribute also goes to the base handling first. A failure while setting a
 * reference is printed and passed to error.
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
	using XMIGuard = Elrevia.Together.XMIExchange.elements.XMIGuard;
	using XMIModel = Elrevia.Together.XMIExchange.elements.XMIModel;
	using XMITransition = Elrevia.Together.XMIExchange.elements.XMITransition;
	using Diagnostic = Elrevia.Together.XMIExchange.util.Diagnostic;
	using XMIException = Elrevia.Together.XMIExchange.util.XMIException;
	using XMI11Import = Elrevia.Together.XMIExchange.util.XMI11Import;

public class XMITransitionHandler : XMIHandler
	{
		private XMIGuard currentGuard;
		/// <summary>
		/// Next reference slot; it starts at 0 for each handler and rises by one for each matching
		/// idref.
		/// </summary>
		int transitionIndex;

        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMITransitionHandler(Entity parent, System.String type) : base(parent)
		{
			transitionIndex = 0;
			myXMIElement = new XMITransition(parent, type);
			transitionIndex = 0;
		}

		public override void setAttribute(System.String url, System.String localName, System.String value)
		{
			// The base sees the attribute first, and the reference is recorded afterwards in
			// addition to that.
			base.setAttribute(url, localName, value);
			try
			{
				if (StringImpl.equals("xmi.idref", localName))
				{
					// Both the qualified and the short tag names are accepted. For example, a
					// source StateVertex idref followed by a target StateVertex idref fills slots
					// 0 and 1 in the order they appear.
					if (StringImpl.equals("Behavioral_Elements.State_Machines.StateVertex", this.myCurrentElement) || StringImpl.equals("Behavioral_Elements.State_Machines.Event", this.myCurrentElement) || StringImpl.equals("StateVertex", this.myCurrentElement) || StringImpl.equals("Event", this.myCurrentElement))
					{
						((XMITransition) myXMIElement).setReference(transitionIndex++, value);
					}
				}
				else if (StringImpl.equals("trigger", localName))
				{
					((XMITransition) myXMIElement).setReference(3, value);
				}
			}
			catch (XMIException e)
			{
				Diagnostic.printError(e, null);
				error(e);
			}
		}
	}
}
