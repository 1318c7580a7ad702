/*
 * Declares a contract that exposes a default name for diagram-creating actions; unlike
 * ICreateElementAction, it does not extend IAction.
 */
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics.Actions
{
    public interface ICreateDiagramAction
    {
        string DefaultName
        {
            get;
        }
    }
}
