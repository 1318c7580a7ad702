/*
 * Reconnects one end of a collaboration link to another node. canRouteLink rejects read-only
 * targets, read-only diagrams, and the node already at the end being moved. routeLink performs the
 * change as an undoable RerouteCollaborationLinkCommand. myChangeDest selects whether the
 * destination or the source is moved.
 */
using System;
using Elrevia.Together.Diagram.Basics.Diagram;
using Elrevia.Together.Diagram.Basics.Diagram.Tools;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.DiagramInteraction.Shapes;
using Elrevia.Together.OpenAPI3.Commands;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramInteraction.Tool
{
	/// <summary>
	/// Redefinition of route link tool which is used forreconnecting a CollaborationLink.
	/// </summary>
	public class CollaborationLinkRouteLinkTool : BaseRouteLinkTool
	{
		#region Public
		/// <summary>
		/// Creates an instance of CollaborationLinkRouteLinkTool.
		/// </summary>
		public CollaborationLinkRouteLinkTool() : base()
		{}

		/// <summary>
		/// Rroutes the chosen link in <b>myDiagramLink</b> so that it points to <b>myNewNode</b>.
		/// </summary>
		protected override void routeLink()
		{
			ICommandProcessor commandProcessor = CommandProcessorAccess.CommandProcessor;
			// Passes the link entity, the new node's entity and which end to change, so that the
			// command can be undone as a unit.
			commandProcessor.ExecuteUndoableCommand(new RerouteCollaborationLinkCommand(((IDiagramElement)myDiagramLink).ElementEntity, myNewNode.ElementEntity, myChangeDest));
		}
		
		/// <summary>
		/// Returns true if the provided <code>node</code> is valid
		/// target for the CollaborationLink route link.
		/// The implementation in this class return true only if the provided <code>node</code>
		/// is different that the link's source and destination. Furthermore for read-only
		/// diagrams and read-only targets the answer is also false.
		/// </summary>
		/// <returns>true if node's container is valid target for routing</returns>
		protected override bool canRouteLink(IDiagramElement node)
		{
			// Compared with bool.TrueString through ordinal, case-sensitive Equals, so only the
			// exact text "True" marks an element read-only.
			var targetReadOnly = ((PropertyMap)node.ElementEntity).getPropertyValue("$ReadOnly");
			var containerReadOnly = ((PropertyMap)Diagram.DiagramReference).getPropertyValue("$ReadOnly");
			if ((targetReadOnly != null && bool.TrueString.Equals(targetReadOnly))
					|| (containerReadOnly != null && bool.TrueString.Equals(containerReadOnly)))
			{
				// Read-only properties or Read-only diagram
				return false;
			}

			var link = ((IDiagramElement)myDiagramLink).ElementEntity;
			var target = node.ElementEntity;
			
			// For example, when moving the destination onto the node that already is the
			// destination, the move is refused. Moving it onto the current source is allowed here.
			if ((myChangeDest && ((Link)link).Destination == target) || (!myChangeDest && ((Link)link).Source == target))
			{
				// source and destination can't reference the same object
				return false;
			}
			// Any other node passes, and the base tool decides the rest.
			return true;
		}
		#endregion
	}
}
