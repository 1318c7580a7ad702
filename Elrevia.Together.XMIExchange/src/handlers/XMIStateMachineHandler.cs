/*
 * Gives a state machine tag a new XMIStateMachine built from the parent entity, with no pass
 * check, so one is created in every pass.
 */
namespace Elrevia.Together.XMIExchange.handlers
{
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.ms.vjsharp.util;
	using Entity = Elrevia.Together.OpenAPI3.Model.Elements.Entity;
	using XMIStateMachine = Elrevia.Together.XMIExchange.elements.XMIStateMachine;
	using XMIException = Elrevia.Together.XMIExchange.util.XMIException;

	public class XMIStateMachineHandler : XMIHandler
	{
        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIStateMachineHandler(Entity parent) : base(parent)
		{
			myXMIElement = new XMIStateMachine(parent);
		}
	}
}
