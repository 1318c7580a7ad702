/*
 * An option handler that asks the diagram's DiagramVisibility service to recompute visibility. Its
 * private constructor leaves the lazily created Instance as the only way to obtain it.
 */
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics
{
    public class VisibilityHandler : IDiagramOptionHandler
    {
        private static IDiagramOptionHandler _instance;

        public static IDiagramOptionHandler Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new VisibilityHandler();
                }
                return _instance;
            }
        }

        private VisibilityHandler()
        { }

        public virtual void handleOption(IDiagramService diagram)
        {
            diagram.DiagramVisibility.updateVisibility();
        }
    }
}
