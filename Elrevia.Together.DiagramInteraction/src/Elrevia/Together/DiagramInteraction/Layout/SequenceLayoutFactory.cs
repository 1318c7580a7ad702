using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramInteraction.Layout {
   /// <summary>
   /// SequenceLayoutFactory - to be used by Together when loading its layout managers
   /// </summary>
   public class SequenceLayoutFactory : IDiagramLayoutFactory {
      public SequenceLayoutFactory() {
      }

      /// <summary>
      /// Each call builds a new SequenceLayoutManager bound to the given diagram, so no layout
      /// state is shared between diagrams.
      /// </summary>
      public IDiagramLayout createDiagramLayout(Elrevia.Together.OpenAPI3.Diagram.IDiagramService diagram) {
         return new SequenceLayoutManager(diagram);
      }
   }
}
