/*
 * An option handler that asks the shared diagram manager to update the viewmaps of one diagram.
 * The private constructor leaves the lazily created Instance as the only way to get a handler.
 */
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Elements.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements.Diagram.Nodes;
using Elrevia.Together.OpenAPI3.Diagram.Service;
using Elrevia.Together.DiagramBasics.Util;

namespace Elrevia.Together.DiagramBasics
{
    public class UpdateViewmapHandler : IDiagramOptionHandler
    {
        private static IDiagramOptionHandler _instance;

        public static IDiagramOptionHandler Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UpdateViewmapHandler();
                }
                return _instance;
            }
        }

        private UpdateViewmapHandler()
        { }

        public virtual void handleOption(IDiagramService diagram)
        {
            // DiagramReference is cast to Element to reach its unique name. The manager receives
            // that name's ID rather than the diagram service, so any diagram sharing the ID is the
            // one updated.
            DiagramManagerAccess.Manager.updateDiagramViewmaps(((Element) diagram.DiagramReference).getUniqueName().getID());
        }
    }
}
