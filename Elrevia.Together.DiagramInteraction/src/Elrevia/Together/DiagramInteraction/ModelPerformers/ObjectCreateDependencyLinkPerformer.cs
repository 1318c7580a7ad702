/*
 * Creates dependency links from interaction objects and keeps one instantiation link per object.
 * CanCreate adds a rule to the base check: no second live dependency link may have the same source
 * and destination. When the new link is an instantiation, BeforeCommit deletes the object's other
 * instantiation links. It then copies the destination's qualified name into the object's
 * P_INSTANTIATES, so the object's class follows the link.
 */
using System;
using Elrevia.Together.DiagramInteraction.Signature;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// Creates the dependency links of interaction objects.
	/// </summary>
	class ObjectCreateDependencyLinkPerformer : DMCreateLinkPerformer
	{

		/// <summary>
		/// Extend build-in validation with Interaction specific rules
		/// </summary>
		/// <returns>true: can create and commit</returns>
		protected override bool CanCreate( Entity parent, String childMetaclass, Entity template, Entity source, Entity destination )
		{
			bool can = base.CanCreate(parent, childMetaclass, template, source, destination);
			// A template carrying archetype properties gets the base result without the duplicate
			// check.
			if (template!=null && template.getObjectPropertyValue(PerformerProperties.ARCHITYPE_PROPERTIES) != null)
				return can;
			
			if (can && (destination!=null))
			{
				EntityEnumeration links = parent.children();
				while (links.hasMoreElements())
				{
					Entity link = links.next();
					if (!link.isDeleted() &&
					DependencyLinkData.DEPENDENCY_LINK.Equals(link.getUniqueName().getMetaclass()))
					{
						// Both ids start at -1 and are compared with the ids of the requested
						// source and destination; any existing match refuses the new link.
						int sourceID = -1;
						int destinationID = -1;
						ActionUtil.ResolveParticipants(link,  ref sourceID, ref destinationID);
						if (sourceID == source.getUniqueName().getID() && destinationID == destination.getUniqueName().getID())
						{
							can=false;
							break;
						}
					}
				}
			}

			return can;
		}

		/// <summary>
		/// InteractionObject.Instantiates = dependency_link.destination
		/// </summary>
		protected override void BeforeCommit( Entity newEntity, Entity template )
		{
			base.BeforeCommit( newEntity, template );

			// parent is the object that owns the new link. Old instantiation links are removed
			// before P_INSTANTIATES is written, and a vetoed write is ignored here.
			Entity parent =	(newEntity as Element).getParent();
			if (ActionUtil.CheckInstantiatesLink((newEntity as Entity)))
			{
				Element source = (newEntity as Link).Source;
				Element destination = (newEntity as Link).Destination;

				DeleteOldDependencyLinks(parent, newEntity.getUniqueName().getID() );

				try 
				{
					parent.setPropertyValue(Properties.P_INSTANTIATES, destination.getPropertyValue(Properties.P_QUALIFIED_NAME) );
				} 
				catch( VetoException ex ) {}				
				
			}
		}


		/// <summary>
		/// Deletes every live instantiation dependency link of the entity except the one with the
		/// given id, so the new link is kept; a null entity does nothing.
		/// </summary>
		void DeleteOldDependencyLinks( Entity entity, int nNewLinkId )
		{
			if ( entity == null )
				return;

			EntityEnumeration children = entity.children();
			while ( children.hasMoreElements() )
			{
				Entity child = children.next();
				if ( child.isDeleted() == false && 
					 child.getUniqueName().getID() != nNewLinkId &&
					 DependencyLinkData.DEPENDENCY_LINK.Equals( child.getUniqueName().getMetaclass() ) && 
					 ActionUtil.CheckInstantiatesLink( child ) )
				{
					( child as Element ).delete();
				}
			}
		}
	}
}
