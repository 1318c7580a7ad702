/*
 * Decides whether an Includes Link may be created. The base performer's checks run first. Then,
 * when both ends are Use Cases, the link is refused if it would close a loop of includes. The
 * check follows existing Includes Link children of the destination recursively, looking for a path
 * back to the source.
 */
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.DiagramUseCase.ModelPerformers{

	public class IncludeLinkCreatePerformer : DMCreateLinkPerformer{

		/// <summary>
		/// A null destination skips the cycle check and returns true, provided the base check
		/// passed.
		/// </summary>
		protected override bool CanCreate(Entity parent, string childMetaclass, Entity template, Entity source, Entity destination) {
			if (!base.CanCreate(parent,childMetaclass,template,source,destination)) return false;
            if(destination !=null)
            {
                string sourceName=((Element)source).getUniqueName().getMetaclass();
                string destinationName=((Element)destination).getUniqueName().getMetaclass();
                if("Use Case".Equals(sourceName) && "Use Case".Equals(destinationName))
                {
                    return !hasCycleIncludes(source,destination);                    
                }
            }
			return true;
		}

        /// <summary>
        /// Returns true when source can be reached from entity through Includes Link children.
        /// Example: A already includes B, so the link is a child of A. Creating B to A calls this
        /// with source B and entity A. A's child link points to B, so the result is true and the
        /// new link is refused.
        /// </summary>
        private bool hasCycleIncludes(Entity source,Entity entity)
        {
            EntityEnumeration enum1=((Container)entity).childEntities();
            while(enum1.hasMoreElements())
            {
                Entity child=enum1.next();
                if("Includes Link".Equals(((Element)child).getUniqueName().getMetaclass()))
                {
                    Entity dest=((Link)child).Destination as Entity;
                    if(source==dest)
                    {
                        return true;
                    }
                    // Recurses into each included use case, so indirect paths such as A to B to C
                    // back to source are also found.
                    if(dest!=null && hasCycleIncludes(source,dest))
                    {
                        return true;
                    }
                }
            }
            return false;
        }         
    }
}
