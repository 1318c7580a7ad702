/*
 * Creates references to existing messages. It defers entirely to the base reference-create
 * performer and changes only the arguments passed on, so the base class still decides how the
 * reference is named and added.
 */
#region Using directives

using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Exceptions;
using Elrevia.Together.OpenAPI3.Model.Extension;
using Elrevia.Together.OpenAPI3.Model.Extension.Cache;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.SCI;
using Elrevia.Together.DiagramBasics;
using Elrevia.Together.DesignModel;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.DiagramInteraction;
using Elrevia.Together.DiagramInteraction.Util;

using Elrevia.Together.ModelBasics;
using Elrevia.Together.OpenAPI3.Model.Enums;

#endregion

namespace Elrevia.Together.DiagramInteraction.ModelPerformers {
  /// Create a reference to existing message
  public class InteractionReferenceCreatePerformer : ReferenceCreatePerformer {
    /// This Methode creates a new Reference
    protected override UniqueNameDescriptor Create(Entity origin, Element refContainer, ReferenceCollection refCollection, PropertyMap template) {
      // The refContainer argument is not passed on: refCollection goes into both the container and
      // the collection slots of the base call, so the reference collection also acts as the
      // container.
      return base.Create(origin, refCollection, refCollection, template);
    }//Create
  }//class InteractionReferenceCreatePerformer
}
