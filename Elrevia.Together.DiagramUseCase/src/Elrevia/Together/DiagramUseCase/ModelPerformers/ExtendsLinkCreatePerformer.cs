/*
 * Adds a cycle check to the base rules for creating extends links. CanCreate first applies the
 * base check. Then, only when a destination exists and both ends are use cases, containsCycle
 * walks the existing extends links outward from the destination and refuses creation if the walk
 * reaches the source.
 */
using System;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramUseCase.ModelPerformers {
    public class ExtendsLinkCreatePerformer : DMCreateLinkPerformer {
        /**
         * Refuses an extends link between two use cases when it would close
         * a cycle of extends links.
         */
        protected override bool CanCreate(Entity parent, string childMetaclass, Entity template, Entity source, Entity destination) {
            if(!base.CanCreate(parent, childMetaclass, template, source, destination))
                return false;

            // Without a destination, only the base check applies.
            if(destination != null) {
                string sourceMetaclass = source.getUniqueName().getMetaclass();
                string destMetaclass = destination.getUniqueName().getMetaclass();

                if("Use Case".Equals(sourceMetaclass) && "Use Case".Equals(destMetaclass)) {
                    return !containsCycle(source, destination);
                }
            }
            return true;
        }

        /// <summary>
        /// Depth-first search over the children of parent whose metaclass is "Extends Link",
        /// following each one to its destination. For example, with B already extending A, a
        /// request for A to extend B calls containsCycle(A, B), finds a link under B that ends at
        /// A, and returns true.
        /// </summary>
        private bool containsCycle(Entity source, Entity parent) {
            Elrevia.Together.OpenAPI3.Model.Enums.EntityEnumeration it = parent.childEntities();
            while(it.hasMoreElements()) {
                Entity child = it.next();
                if("Extends Link".Equals(child.getUniqueName().getMetaclass())) {
                    Entity destination = ((Link)child).Destination as Entity;
                    if(source == destination)
                        return true;
                    // Links whose destination is not an Entity are skipped rather than followed.
                    if(destination != null && containsCycle(source, destination))
                        return true;
                }
            }
            return false;
        }
    }
}
