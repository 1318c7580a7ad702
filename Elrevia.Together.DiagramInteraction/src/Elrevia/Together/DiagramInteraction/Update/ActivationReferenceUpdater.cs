/*
 * Keeps activations without a parent reference in collaboration views. When the collection's
 * ViewType is Collaboration, the draft parent is cleared and no parent counts as valid; every
 * other view falls through to the base node updater.
 */
using Elrevia.Together.ModelBasics.BasicUpdaters;
using Elrevia.Together.DiagramInteraction;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model.Elements;


namespace Elrevia.Together.DiagramInteraction.Update {
    public class ActivationReferenceUpdater : NodeReferenceUpdater {
                
        public override void resolveParentReference(Entity origin, ReferenceCollection refColl, ref Reference draftParent, Reference template) {
            // Both operands are strings, so == compares values, and a missing ViewType simply
            // fails to match.
            if("Collaboration" == refColl.getPropertyValue("ViewType")) {
                draftParent= null;
                return;
            }
            base.resolveParentReference(origin, refColl, ref draftParent, template);
        }

        public override bool isValidParentReference(Entity origin, ReferenceCollection refColl, Reference parentRef, Reference template) {
            if("Collaboration" == refColl.getPropertyValue("ViewType"))
                return false;
            return base.isValidParentReference(origin, refColl, parentRef, template);
        }
    }
    
}
