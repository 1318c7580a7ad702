/*
 * The layout work itself lives in SequenceLayout; this class only routes each platform call to the
 * matching SequenceLayout method, so it adds no behaviour of its own.
 */
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramInteraction.Layout {
   /// <summary>
   /// The layout of one sequence diagram: hands the platform's calls on to a SequenceLayout,
   /// chosen by the metaclass of the added or reshaped element.
   /// </summary>
   public class SequenceLayoutManager : IDiagramLayout {
      /// <summary>
      /// Created once per manager, so every call for this diagram reaches the same SequenceLayout
      /// instance.
      /// </summary>
      private SequenceLayout layout;

      public SequenceLayoutManager(IDiagramService diagram) {
         layout = new SequenceLayout(diagram);
      }

      public void elementAdded(Reference element) {
         // Metaclass names are compared exactly; any metaclass not listed falls through and gets
         // no layout change.
         switch (element.getUniqueName().getMetaclass()) {
            case "Message Link": layout.messageAdded(element); break;
            case "Return Link": layout.returnAdded(element); break;
            case "Object": layout.objectAdded(element); break;
            case "Activation": layout.activationAdded(element); break;
            case "Conditional Block": layout.statementAdded(element); break;
         }
      }

      public void elementReshaped(Reference element) {
         // Mirrors the cases in elementAdded, so a metaclass added to one switch should be added
         // to the other.
         switch (element.getUniqueName().getMetaclass()) {
            case "Message Link": layout.messageReshaped(element); break;
            case "Return Link": layout.returnReshaped(element); break;
            case "Object": layout.objectReshaped(element); break;
            case "Activation": layout.activationReshaped(element); break;
            case "Conditional Block": layout.statementReshaped(element); break;
         }
      }

      public void layoutAll() {
         layout.optimizeAll();
      }
   }
}
