/*
 * Tells the diagram engine how activation elements are laid out: every child goes into the "Top"
 * view, adding and removing children is handed to the parent ActivationShape, and each reference
 * gets a new ActivationShape.
 */
using Elrevia.Together.Diagram.Basics.Diagram;
using Elrevia.Together.Diagram.Basics.Diagram.Viewmap;
using Elrevia.Together.DiagramInteraction.Shapes;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramInteraction.Shapes
{
    public class ActivationViewmap : BaseViewmap
    {

        public ActivationViewmap()
        {
        }

        public override string getChildShapeView( IDiagramElement parent, Reference reference )
        {
            return "Top";
        }

        public override bool addChildElement( IDiagramElement parent, IDiagramElement child )
        {
            // The cast requires the parent to be an ActivationShape; any other parent type throws
            // InvalidCastException.
            return ((ActivationShape)parent).addDiagramElement( child );
        }

        public override bool removeChildElement( IDiagramElement parent, IDiagramElement child )
        {
            return ((ActivationShape)parent).removeDiagramElement( child );
        }

        public override IDiagramElement createDiagramElement( Reference reference, IDiagramElement parent, string view )
        {
            return new ActivationShape( reference, parent );
        }
    }
}
