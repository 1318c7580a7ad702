/*
 * Moves a message vertically. setData captures the message shape's points. Each call to
 * drawOutlines shifts them by delta.Y in place and XOR-draws them as a polygon. moveElements then
 * commits the shifted first and last points through InteractionToolUtil.MoveMessage, so the final
 * position depends on the outlines drawn before it.
 */
using System.Drawing;
using System.Windows.Forms;

using Elrevia.Together.Diagram.Basics.Diagram;
using Elrevia.Together.Diagram.Basics.Diagram.Tools;
using Elrevia.Together.OpenAPI3.Model.Elements;

using Elrevia.Together.DiagramInteraction.Shapes;
using Elrevia.Together.DiagramInteraction.Util;

namespace Elrevia.Together.DiagramInteraction.Tool
{
	/// <summary>
	/// Drag tool that moves a message vertically.
	/// </summary>
	public class MessageDragTool : LinkDragTool
	{
		/// <summary>
		/// A working copy of the shape's points, changed in place by drawOutlines.
		/// </summary>
		private Point[] myPoints;
		private IDiagramLink myMessage;
		private SMessageLinkShape myShape;
		/// <summary>
		/// Override the method. Saves the selected message.
		/// </summary>
		/// <param name="data">data[1] the selected message</param>
		public override void setData(params object[] data)
		{
			// data[1] must be an IDiagramLink whose shape is an SMessageLinkShape.
			this.myMessage = data[1] as IDiagramLink;
			this.myShape = this.myMessage.LinkShape as SMessageLinkShape;	 
			this.myPoints = this.myShape.getPointArray();
		}
		
		/// <summary>
		/// Moves the message to the dragged position.
		/// </summary>
		/// <param name="data">object[]</param>
		protected override void moveElements(object[] data)
		{
			// Only the end points are passed, taken after the last outline shift.
			InteractionToolUtil.MoveMessage(Diagram, this.myMessage.ElementReference, 
				this.myShape, this.myPoints[0], this.myPoints[this.myPoints.Length - 1]);
		}

		/// <summary>
		/// Removes the notify mode set, because cannot change the position of the element inside the diagram.
		/// </summary>
		protected override int NotifyMode 
		{
			get 
			{ 
				// Keeps every base flag except the lowest bit.
				return base.NotifyMode & ~1; 
			}
		}

		/// <summary>
		/// Override of the base method; creates the gizmo.
		/// </summary>
		/// <param name="delta">Point</param>
		protected override void drawOutlines(Point delta)
		{
			for(int i = 0; i < this.myPoints.Length; i++)
			{
				// X is preserved. For example, with delta (5,12) the point (30,80) becomes
				// (30,92).
				myPoints[i] = new Point(myPoints[i].X, myPoints[i].Y + delta.Y);
			}				
			drawOutline();
			IsOutlinesDrawn = true;
		}

		/// <summary>
		/// Draws the gizmo.
		/// </summary>
		protected override void drawOutline()
		{				
			// XOR drawing lets the same polygon be erased by drawing it again.
			DrawingView.getViewGraphics().DrawXORPolygon(this.MovedPen, this.myPoints);
		}
	}
}
