/*
 * A drag tool for collaboration messages in which setData, moving and outline drawing are all
 * empty overrides. Dragging such a message therefore shows no feedback and changes neither the
 * diagram nor the model.
 */
using System.Drawing;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.Diagram.Basics.Diagram;
using Elrevia.Together.Diagram.Basics.Diagram.Tools;

using Elrevia.Together.DiagramInteraction.Shapes;
using Elrevia.Together.DiagramInteraction.Util;

namespace Elrevia.Together.DiagramInteraction.Tool
{
	/// <summary>
	/// Drag tool for collaboration messages; dragging does not change anything.
	/// </summary>
	public class CollabMessageDragTool : LinkDragTool
	{
		#region Public functions
		/// <summary>
		/// Adds no state of its own. All behaviour beyond the empty overrides comes from
		/// LinkDragTool.
		/// </summary>
		public CollabMessageDragTool() : base()
		{}

		/// <summary>
		/// Override base method. Leave this method empty.
		/// </summary>
		/// <param name="data">object[]</param>
		public override void setData(params object[] data)
		{}

		/// <summary>
		/// Override the method. Leave this method empty.
		/// </summary>
		/// <param name="data">object[]</param>
		protected override void moveElements(object[] data)
		{}
		#endregion

		#region protected methods
		/// <summary>
		/// Override the method. Nothing happens here.
		/// </summary>
		/// <param name="delta">Nothing happens here.</param>
		protected override void drawOutlines(Point delta)
		{}

		/// <summary>
		/// Override the method. Nothing happens here.
		/// </summary>
		protected override void clearOutlines()
		{}

		/// <summary>
		/// Nothing happens here.
		/// </summary>
		private void drawOutline()
		{}
		#endregion
	}
}
