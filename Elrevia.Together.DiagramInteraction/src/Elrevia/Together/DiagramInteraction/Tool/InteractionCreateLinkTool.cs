/*
 * Creates messages, self messages and return links in interaction diagrams. For a self message,
 * and for a return link, the destination is chosen automatically and creation finishes on mouse
 * down. Before a Message Link is created in a sequence view, the new link's template receives an
 * order or chain number and source and destination activation orders, all computed from the
 * vertical position of the source point. Statement blocks below that point are then flagged as
 * affected by the insert.
 */
using System;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;

using Elrevia.Together.Diagram.Basics.Diagram;
using Elrevia.Together.Diagram.Basics.Diagram.Tools;

using Elrevia.Together.DiagramInteraction.Actions;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.DrawingSurface;
using System.Collections;

namespace Elrevia.Together.DiagramInteraction.Tool
{
	/// <summary>
	/// Create link tool for messages, self messages and return links of interaction diagrams.
	/// </summary>
	public class InteractionCreateLinkTool : BaseCreateLinkTool
	{
		/// <summary>
		/// Set in setData from the action's type and read on every mouse down.
		/// </summary>
		private bool selfMessage;

		#region Public Methods
		public InteractionCreateLinkTool() : base(true)
		{
		}			

		public override void setData( params object[] data )
		{
			base.setData(data);
			// Only a CreateSelfMessageLinkAction marks the tool as creating self messages.
			this.selfMessage = this.Action is CreateSelfMessageLinkAction;
		}

		public override void MouseDown( MouseEventArgs evt )
		{
			base.MouseDown( evt );

			// self message - source node is automatically set also as destination
			if( this.selfMessage &&  this.SourceNode != null )
			{
				// The source doubles as the destination, so the self message is finished
				// immediately without a drag.
				this.DestNode = this.SourceNode;
				endCreation(evt.X, evt.Y);
			}
			else 
			{	
				if ("Return Link".Equals(this.Action.ElementMetaclass))
				{
					if(this.SourceNode != null)
					{
						// The return goes to the source of the message that leads into the source
						// node. That element's node in this diagram is found through its reference
						// ID.
						object predecessor = InteractionModelUtil.GetPredecessorMessage(this.SourceNode.ElementEntity);
						if (predecessor == null)
						{
							return;
						}
						Entity o = ((Link)predecessor).Source as Entity;
						Reference origonRef = this.Diagram.DiagramReference.FindReferenceForOrigin(o);
						this.DestNode =(IDiagramElement)(this.Diagram.getDiagramElement(origonRef.getUniqueName().getID()) as IDiagramNode);
						endCreation(evt.X, evt.Y);
					}
				}
			}			 
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Set properties for the new message.
		/// </summary>
		/// <param name="context"></param>
		protected override void PrepareContextForCreate( IActionContext context )
		{
			base.PrepareContextForCreate(context);

			// Other link kinds, and views other than Sequence, get only the base preparation.
			if (!"Message Link".Equals(this.Action.ElementMetaclass))
			{
				return;
			}
			Entity newLink = context.Template;
			bool isSequence = "Sequence".Equals(this.DiagramViewType);
			if (!isSequence)
			{
				return;
			}
			Entity fromEntity = this.SourceNode.ElementEntity;
			Entity toEntity = this.DestNode.ElementEntity;
			// A message leaving a lifeline object is numbered in a chain. A message leaving an
			// activation gets an order number instead.
			bool isActor = "Object".Equals(fromEntity.getUniqueName().getMetaclass());

			int y = this.SourcePoint.Y;

			int lorder = InteractionToolUtil.defineMessageOrderEnt(fromEntity, base.Diagram, y);

			// The property table is created and attached when missing, so the numbers written
			// below end up on the template.
			Hashtable elprops = newLink.getObjectPropertyValue("ElementProperties") as Hashtable;
			if (elprops==null)
			{
					elprops = new Hashtable();
					newLink.setObjectPropertyValue("ElementProperties", elprops);
			}

			if (isActor)
			{
				elprops["@ChainNumber"] = lorder.ToString();
				int chainr = InteractionToolUtil.defineMessageChainRef(base.Diagram, y);
				newLink.setPropertyValue("Ref_Chain_Number", chainr.ToString());
				// Records which diagram the chain reference belongs to.
				newLink.setPropertyValue("Actual_Diagram_Id", this.Diagram.DiagramReference.getUniqueName().getID().ToString());
			} 
			else
			{
				elprops["@OrderNumber"] = lorder.ToString();
			}			

			// The value 1 is only a starting point. Both values are overwritten through ref by the
			// next call.
			int texOrder = 1;
			int barOrder = 1;

			InteractionToolUtil.defineActivationsOrderEnt(ref texOrder, ref barOrder, fromEntity, toEntity, base.Diagram, y);

			newLink.setPropertyValue("Source_Order", texOrder.ToString());
			newLink.setPropertyValue("Destination_Order", barOrder.ToString());

			if (isSequence)
			{
				this.PrepareStatementsForMessageInsert();
			}
		}
		
		/// <summary>
		/// Prepares local diagram of this view for insert of Message at particular vertical position.
		/// This means that those StatementBlocks that are bellow the inserted Message (higher)
		/// get property "Affected_By_Inserted_Message" set to true.
		/// </summary>
		private void PrepareStatementsForMessageInsert()
		{
			Entity fromEntity = this.SourceNode.ElementEntity;
			// Objects have no activation statement blocks, so there is nothing to mark.
			if("Object".Equals(fromEntity.getUniqueName().getMetaclass()))
			{
				return;
			}
			// Climbs the parents until reaching the enclosing activation.
			while(!("Activation".Equals(fromEntity.getUniqueName().getMetaclass())))
			{
				fromEntity = fromEntity.getParent();
			}
			IList activStats = InteractionModelUtil.GetActivationStatementBlocks(fromEntity, true);
			foreach(Entity block in activStats)
			{
				IDiagramElement shape = InteractionDiagramUtil.FindShapeForEntity(Diagram, block);
				// A larger Y is lower on screen, so blocks drawn below the insertion point are
				// marked.
				if(((IVisibleObject)shape).Y > SourcePoint.Y)
				{
					block.setObjectPropertyValue("Affected_By_Inserted_Message", true);
				}
			}
		}
		
		private string  DiagramViewType
		{
			get
			{
				// Reads the view type from the root node of the diagram.
				return ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap)this.Diagram.RootDiagramNode.ElementEntity).getPropertyValue("@ViewType");
			}
		}
		#endregion
	}
}
