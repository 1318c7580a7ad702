/*
 * Declares an IAction contract that names the metaclass it creates and decides, for a context and
 * an element, whether that element is acceptable as source or destination.
 */
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics.Actions
{
    public interface ICreateElementAction : IAction
    {
        string ElementMetaclass
		{
			get;
		}

        bool CanAcceptSource(IActionContext context, Element participant);

        bool CanAcceptDestination(IActionContext context, Element participant);
    }
}
