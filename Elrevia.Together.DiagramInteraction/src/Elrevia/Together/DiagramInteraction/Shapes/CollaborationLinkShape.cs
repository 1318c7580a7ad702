/*
 * Keeps message shapes placed along a collaboration link. assignMessage records each message with
 * its forward flag in relations and subscribes to its change and dispose events. A change to the
 * link itself, or a change to a message whose type passes checkCategory with 3, re-runs
 * ShapeUtils.updateMessagePositions over that table.
 */
using System;
using System.Collections;
using System.Drawing.Drawing2D;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Link;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramInteraction.Shapes
{
	public class CollaborationLinkShape : LinkShape
	{
		/// <summary>
		/// Set only while updateMessagePositions runs, so message changes raised by the
		/// repositioning itself do not start a nested update.
		/// </summary>
		private bool updateMessages = false;
		private Hashtable relations = new Hashtable();
		private ShapeChangeHandler childChanger;
		private ShapeDisposeHandler childDispener;

		public CollaborationLinkShape(IShape srcShape, IShape destShape) : base(srcShape, destShape)
		{			
			childChanger = new ShapeChangeHandler(childChanged);
			childDispener = new ShapeDisposeHandler(childDispose);
		}
		
		/// <summary>
		/// Listeners hear of the link change first; the messages are then repositioned against the
		/// link's new state.
		/// </summary>
		public override void changed()
		{
			base.fireShapeChanged(this, ShapeEventCategory);
			updateMessagePositions();
		}
		
		/**
		* <p>Establish message target and offset relation.</p>
		*/
		public void assignMessage(IShape msg, bool forward)
		{
			// Assigning a message again only replaces its flag; the handlers are subscribed once.
			bool known = relations.Contains(msg);
			relations[msg] = forward;
			if (!known)
			{
				msg.ShapeChanged += childChanger;
				msg.ShapeDisposed += childDispener;
			}
		}		
		
		/**
		* <p>Child listeners.</p>
		*/
		private void childChanged(IShape shape, int type)
		{
			if (checkCategory(type, 3) && !updateMessages)
			{
				updateMessagePositions();
			}
		}
		
		/// <summary>
		/// Drops a disposed message from relations and unsubscribes both handlers, then repositions
		/// the messages that remain.
		/// </summary>
		private void childDispose(IShape shape)
		{
			if (relations.Contains(shape))
			{
				relations.Remove(shape);
			}
			shape.ShapeChanged -= childChanger;
			shape.ShapeDisposed -= childDispener;
			updateMessagePositions();
		}
		
		/**
		* <p>Update position of messages records.</p>
		*/
		public void updateMessagePositions()
		{
			updateMessages = true;
			ShapeUtils.updateMessagePositions(this, relations);
			updateMessages = false;
		}
	}
}
