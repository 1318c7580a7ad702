/*
 * An option handler that starts from the diagram's root node and asks SortingUtil to sort elements
 * within their containers, passing false as the third argument. It takes no config value; the call
 * itself triggers the sort. The constructor is private, so the lazily created object behind
 * Instance is the only one.
 */
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Element.Node;
using Elrevia.Together.OpenAPI3.Core.Common;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.DiagramBasics.Sorting;

namespace Elrevia.Together.DiagramBasics
{
    /// <summary>
    /// Sorts all diagram elements inside their containers
    /// </summary>
    public class SortingHandler : IDiagramOptionHandler
    {
        private static IDiagramOptionHandler _instance;

        public static IDiagramOptionHandler Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SortingHandler();
                }
                return _instance;
            }
        }

        private SortingHandler()
        { }

        public virtual void handleOption(IDiagramService diagram)
        {
            SortingUtil.sortElementsInsideContainers(diagram, diagram.RootDiagramNode, false);
        }
    }
}
