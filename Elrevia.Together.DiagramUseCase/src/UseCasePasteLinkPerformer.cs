/*
 * Restricts where a pasted link may be moved. Beyond the base check, the link's destination must
 * be an actor or a use case, and the container must have that same metaclass. For example, a link
 * ending at a use case may move into a use case but not into an actor; any other destination is
 * refused.
 */
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.ModelBasics.DesignPerformers;

class UseCasePasteLinkPerformer : DMPasteLinkPerformer {
    public UseCasePasteLinkPerformer() {
    }

    protected override bool CanMove(Element element, Entity container, Entity template) {
        bool result = false;

        if(base.CanMove(element, container, template)) {
            // A reference is first resolved to its entity, and the result is then treated as a
            // Link to read its destination.
            Entity entity = element is Reference ? ((Reference) element).getEntity() : element as Entity;
            string destMetaclass = ((Link) entity).Destination.getUniqueName().getMetaclass();
            string contMetaclass = container.getUniqueName().getMetaclass();

            if(("Actor" == destMetaclass ||
                 "Use Case" == destMetaclass)) {
                result = destMetaclass == contMetaclass;
            }
        }
        return result;
    }
}
