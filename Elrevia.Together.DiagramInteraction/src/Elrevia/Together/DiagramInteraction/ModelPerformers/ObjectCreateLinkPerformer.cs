/*
 * Creates message and collaboration links between interaction objects, unless the template marks a
 * standard paste, which goes straight to the base. A collaboration link is created only when
 * CheckForCollaborationLink reports false; otherwise null is returned. A message first ensures
 * such a collaboration link to the destination's object exists. The message is then created as the
 * child of an activation, either a reused bottom activation or a new one, with its order numbers
 * filled into a link template.
 */
using System;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.InternalAPI;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// Extends default link create; at "paste" action keeps "destination_order"
	/// value. Link relations are checked.
	/// </summary>
	public class ObjectCreateLinkPerformer : DMCreateLinkPerformer
	{
		/// <summary>
		/// Performer for creating messages and collaboration links at the
		/// same time.
		/// </summary>
		/// <returns>New element's unique name descriptor</returns>
		protected override UniqueNameDescriptor Create( Entity parent, String childMetaclass, Entity template, Entity source, Entity destination )
		{
			// Standard pastes bypass every rule below, including the collaboration link check and
			// the activation handling.
			if ( InteractionModelUtil.IsStandardPaste( template ) )
			{
				return base.Create( parent, childMetaclass, template, source, destination );
			}

			UniqueNameDescriptor uniqueName = null;

			switch( childMetaclass )
			{
				case MetaClasses.MC_COLLABORATION_LINK:
					if ( InteractionModelUtil.CheckForCollaborationLink( parent, destination ) == false )
						uniqueName = base.Create( parent, childMetaclass, template, source, destination );
					break;

				case MetaClasses.MC_MESSAGE_LINK:
					// A message's destination may be an activation or a conditional, so the owning
					// object is looked up first and the collaboration link is made to it.
					Entity objectDestination = InteractionModelUtil.FindParentByMetaclass( destination, MetaClasses.MC_OBJECT, true );

					if ( InteractionModelUtil.CheckForCollaborationLink( parent, objectDestination ) == false )
						parent.createChildEntity( MetaClasses.MC_COLLABORATION_LINK, CreateLinkTemplate( parent, objectDestination ) );
						
					uniqueName = CreateMessage( parent, childMetaclass, template, source, destination );
					break;

				default:
					uniqueName = base.Create( parent, childMetaclass, template, source, destination );
					break;
			}
			return uniqueName;
		}

		private UniqueNameDescriptor CreateMessage( Entity parent, String childMetaclass, Entity template, Entity source, Entity destination )
		{
			Entity activation           = null;
			Entity messageTemplate = null;

			// The template's archetype properties are reused, or a new table is made, and are
			// attached to the message template with a chain or order number added.
			System.Collections.Hashtable props = (template.getObjectPropertyValue(PerformerProperties.ARCHITYPE_PROPERTIES)) as System.Collections.Hashtable;
			if (props == null)
				props = new System.Collections.Hashtable();
			
			// Convert.ToInt32 turns a missing source order into 0, which selects the new-message
			// path. A pasted template with source order 3 instead creates an activation at order 3
			// and keeps its destination order.
			int sourceOrder = Convert.ToInt32( template.getPropertyValue( Properties.P_SOURCE_ORDER ) );
			bool hasSourceOrder  = ( sourceOrder == 0 );
			
			// the normal new message always creates new activation
			if ( hasSourceOrder )
			{
				// try getting the extra activation from bottom point
				Entity bottom = InteractionModelUtil.GetBottomActivationWithPredecessor( parent );
				// The bottom activation is reused unless the template already carries
				// @ChainNumber. The destination is then moved to its matching activation, and the
				// message, source and destination orders are the next free ones.
				if ( bottom != null && (template.getObjectPropertyValue("@ChainNumber") == null) )
				{
					activation = bottom;
					destination = InteractionModelUtil.FindDestinationActivation( destination, activation );

					int messageOrder		 = InteractionModelUtil.GetAvailableMessageOrder( activation );
					int messageSourceOrder   = InteractionModelUtil.GetAvailableActivationOrder( activation );
					int messageDestOrder  = InteractionModelUtil.GetAvailableActivationOrder( destination );

					messageTemplate = CreateLinkTemplate( activation, destination );
					
					messageTemplate.setObjectPropertyValue(PerformerProperties.ARCHITYPE_PROPERTIES, props);
					
					props["@OrderNumber"]= messageOrder.ToString();
					messageTemplate.setPropertyValue( Properties.P_SOURCE_ORDER, messageSourceOrder.ToString() );
					messageTemplate.setPropertyValue( Properties.P_DESTINATION_ORDER, messageDestOrder.ToString() );
				}
				// create new activation
				else
				{
					// Otherwise the message starts a new chain: a free chain number comes from the
					// interaction container, and a new activation is created on parent at its next
					// free activation order.
					int chain = InteractionModelUtil.GetAvailableChainNumber( InteractionModelUtil.GetInteractionContainer( parent ) );
					int messageSourceOrder  = InteractionModelUtil.GetAvailableActivationOrder( parent );
					int messageDestOrder = InteractionModelUtil.GetAvailableActivationOrder( destination );

					activation      = InteractionModelUtil.CreateActivation( parent, messageSourceOrder );
					messageTemplate = CreateLinkTemplate( activation, destination );

					messageTemplate.setObjectPropertyValue(PerformerProperties.ARCHITYPE_PROPERTIES, props);

					props["@ChainNumber"]= chain.ToString();
					messageTemplate.setPropertyValue( Properties.P_SOURCE_ORDER, messageSourceOrder.ToString() );
					messageTemplate.setPropertyValue( Properties.P_DESTINATION_ORDER, messageDestOrder.ToString() );
				}
			}
			// paste message keeps its destination order
			// create new activation
			else
			{
				// A pasted message also copies the destination order, reference chain number and
				// actual diagram id from the template.
				activation = InteractionModelUtil.CreateActivation( parent, sourceOrder );
				messageTemplate = CreateLinkTemplate( activation, destination );

				messageTemplate.setObjectPropertyValue(PerformerProperties.ARCHITYPE_PROPERTIES, props);

				String destOrder = template.getPropertyValue( Properties.P_DESTINATION_ORDER );
				messageTemplate.setPropertyValue( Properties.P_DESTINATION_ORDER, destOrder);

				messageTemplate.setPropertyValue( Properties.P_SOURCE_ORDER, sourceOrder.ToString());
				messageTemplate.setPropertyValue( Properties.P_REFERENCE_CHAIN_NUMBER, 
					template.getPropertyValue( Properties.P_REFERENCE_CHAIN_NUMBER ) );
				messageTemplate.setPropertyValue( Properties.P_ACTUAL_DIAGRAM_ID, 
					template.getPropertyValue( Properties.P_ACTUAL_DIAGRAM_ID ) );
			}

			// The message is always created under the chosen activation, and its descriptor is
			// read back from the message template's UN_DESCRIPTOR property.
			activation.createChildEntity( MetaClasses.MC_MESSAGE_LINK, messageTemplate );
			return messageTemplate.getObjectPropertyValue( PerformerProperties.UN_DESCRIPTOR ) as UniqueNameDescriptor;
		}
	}
}
