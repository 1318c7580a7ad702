#region Using directives

using System;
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
  /// Performer which will delete old dependency links when a new one is created.
  public class MessageLinkCreateDependencyLinkPerformer : DMCreateLinkPerformer {
    /// Handle model changes before due to the creation of a link
    protected override void BeforeCommit(Entity newEntity, Entity template) {
      // The base runs first so the new link is fully set up before other links are compared with
      // it.
      base.BeforeCommit(newEntity, template);

      // get the model container of the new entitiy
      Entity parentKontainer = newEntity.getParent();

      //check if the new entity is a link to an operation
      if (MethodSignatureRegex.IsOperationLinkTarget((Link)newEntity)) {
        // A message can point at only one operation, so every other operation dependency of the
        // same message is removed and only the new one is kept.
        this.DeleteLinks(parentKontainer, newEntity.getUniqueName().getID());
      }
    }//BeforeCommit

    /// Delete all but the selected link from the modle container
    private void DeleteLinks(Entity parentKontainer, int newID) {
      // A link without a parent has no siblings, so nothing is deleted.
      if (parentKontainer != null) {
        //iterator through all model links in the container
        EntityEnumeration enumeration = parentKontainer.children();
        while (enumeration.hasMoreElements()) {
          Entity actual = enumeration.next();

          // Skips the new link by ID, items already deleted, and any child that is not a
          // Dependency Link to an operation.
          if (!actual.isDeleted() && actual.getUniqueName().getID() != newID
              && ("Dependency Link".Equals(actual.getUniqueName().getMetaclass()))
              && MethodSignatureRegex.IsOperationLinkTarget((Link)actual)) {
              //delete it
              actual.delete();
          }
        }//while
      }//if
    }//DeleteLinks
  }//class MessageLinkCreateDependencyLinkPerformer
}
