using System.Drawing;
using Elrevia.Together.DiagramBasics;
using Elrevia.Together.DiagramBasics.Shapes;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Link;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramInteraction.Shapes.MessageDecorations;
using Elrevia.Together.DiagramInteraction.Viewmap;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramInteraction.Shapes
{
	/// <summary>
	/// CommunicationLinkShape represents a communitation message between two shapes. This 
	/// communitation link may or may not express an actual message, i.e. the methodCall
	/// or signal form the source shape that is triggering an action of the destination
	/// shape.
	/// </summary>
	public class CMessageLinkShape : ContainerNodeShape, IElementLinkShape
	{
		private IElementNodeShape srcNodeShape = null;
		private IElementNodeShape destNodeShape = null;
		private TextShape labelShape;
		private MessageSTShape messageShape;
		private ILinkShapeStyle linkStyle = null;		
		/// <summary>
		/// Creates a shape whose start and end points are at (0,0).
		/// </summary>
		public CMessageLinkShape()
		{	
			// The grid places the arrow in column 0 and the label in column 1, so the label always
			// sits to the right of the arrow on one row.
			this.LayoutManager = new GridBagLayout();
			this.Style.BackgroundColor = Color.Transparent;
			this.LinkStyle = LinkShapeStyle.DefaultLinkStyle;
			Movable = true;
			LayoutRoot = true;
			Resizable = true;
			labelShape = new TextShape();			
			labelShape.Alignment = TextShape.CENTER_ALIGNMENT;
			this.addShapeInplace(new MessageLabelInplace(labelShape));
			// Starts as "call"; any other string given later through "Synchronization" must be one
			// that MessageSTShape.getDecoration knows.
			messageShape = new MessageSTShape("call");			
			
			add(messageShape, new GridBagConstraints(0, 0, 1, 1, 1.0, 1.0
								, 10, 1, new Insets(0,0,0,0), 0, 0));
			add(labelShape, new GridBagConstraints(1, 0, 1, 1, 1.0, 1.0
								, 10, 1, new Insets(0,0,0,0), 0, 0));
		}
		
		/// <summary>
		/// Only IElementNodeShape ends are kept; any other shape passed here is stored as null,
		/// which makes Visible false.
		/// </summary>
		public CMessageLinkShape(IElementNodeShape srcShape, IElementNodeShape destShape) : this()
		{
			this.SourceShape = srcShape;
			this.DestinationShape = destShape;
			// Events stay locked during construction and are unlocked only once both ends are set.
			EventsLocked = false;
		}
		
		public virtual ILinkShapeStyle LinkStyle
		{
			get{return linkStyle;}
			set{linkStyle = value;}
		}
		
		// This method is used to set a value to a property
		public virtual bool setPropertyValue(string propertyName, string propertyValue)
		{
			// Returns false for any name it does not handle, so the caller can pass the property
			// on elsewhere.
			switch(propertyName)
			{
				case "@label":
					labelShape.Text = propertyValue;
					return true;
				case "Synchronization":
					messageShape.Syncronization = propertyValue;
					return true;
				default:
					return false;
			}
		}
		
		/// <summary>Gets the source shape</summary>
		public IShape SourceShape
		{
			get
			{
				return srcNodeShape;
			}
			set
			{
				// Uses "as", so a shape that is not an IElementNodeShape clears the source instead
				// of throwing.
				srcNodeShape = value as IElementNodeShape;
			}
		}
		
		/// <summary>Gets the destination shape</summary>
		public IShape DestinationShape
		{
			get
			{
				return destNodeShape;
			}
			set
			{			
				destNodeShape = value as IElementNodeShape;
			}
		}

		/// <summary>Samples the visibility of this object.
		/// 
		/// The shape is considered visible if its <code>visible</code>
		/// property is <code>true</code>, the source shape is not null and visible
		/// and the destination shape is not null and visible.
		/// 
		/// </summary>
		/// <returns>a boolean indicating the visibility of this object</returns>
		public override bool Visible
		{
			get
			{
				// Hiding or losing either end hides the message too, even when this shape's own
				// visible flag is set.
				return base.Visible &&
					   SourceShape != null && SourceShape.Visible &&
					   DestinationShape != null && DestinationShape.Visible;
			}
		}
		
		/// <summary>Marks the state of this object before a property change.
		/// 
		/// <i><b>NOTE:</b> every property setter must call this method first and the
		/// changed() method after the property change.</i>
		/// 
		/// </summary>
		/// <seealso cref="Elrevia.Together.OpenAPI3.Diagram.Shape.IShape#willChange" />
		/// <seealso cref="#changed">
		/// </seealso>
		public override void willChange()
		{
			base.fireShapeWillChange(this, ShapeEventCategory);
		}

		/// <summary>Paints this object on a specified graphic canvas.
		/// 
		/// </summary>
		/// <param name="g">the graphic canvas on which this object should paint itself</param>
		protected override void paintSelf(IDiagramGraphics g)
		{
			// The selection frame is only drawn when bit 1 of the graphics mode is clear.
			if (Selected && (g.Mode & 1) == 0)
			{
				Color c = this.Style.ForegroundColor;
				// Keeps the foreground hue at alpha 100 of 255, so the selection frame shows
				// faintly.
				c = Color.FromArgb(100, c.R, c.G, c.B);

				Pen pen = new Pen(c);
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
				Rectangle rect = this.DisplayBox;
				// Width and height are reduced by one so the right and bottom edges stay inside
				// the display box.
				g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
				pen.Dispose();
			}
		}
		
		public void setDirection(double direction)
		{
			messageShape.Direction = direction;
		}
		
		//~~~~~~~~~~~~~~~~~~~~~~~~~ILinkShape Members~~~~~~~~~~~~
		public System.Collections.IEnumerator PointListEnumerator
		{
			get
			{
				return null;
			}
		}

		public System.Drawing.Point SourcePoint
		{
			get
			{
				return Point.Empty;
			}
			set
			{
			}
		}

		public System.Drawing.Point DestinationPoint
		{
			get
			{
				return Point.Empty;
			}
			set
			{
			}
		}

		public void addPoint(System.Drawing.Point p)
		{
		}

		public void setPointAt(System.Drawing.Point p, int index)
		{
		}

		public void insertPointAt(System.Drawing.Point p, int index)
		{
		}

		public bool isValidConnection()
		{
			return true;
		}

		public void removePointAt(int index)
		{
		}

		public void removePoints()
		{
		}

		public System.Drawing.Point getPointAt(int index)
		{
			return Point.Empty;
		}

		public int pointCount()
		{
			return 0;
		}

		public System.Collections.IList PointList
		{
			get
			{
				// A new empty list is returned on every call, so adding to it changes nothing.
				return new System.Collections.ArrayList();
			}
		}

		public void updateConnection()
		{
		}

		public int splitSegment(int x, int y)
		{
			return 0;
		}

		public bool joinSegments(int x, int y)
		{
			return true;
		}

		public ITextShape attachLabel(string propertyName, string propertyValue, int position)
		{
			return null;
		}

		public ITextShape attachLabel(string propertyName, string propertyValue, int position, IShapeInplace inplace)
		{
			return null;
		}

		public ITextShape attachLabel(string propertyName, string propertyValue, int position, ITextShape labelShape)
		{
			return null;
		}

		public ITextShape attachLabel(string propertyName, string propertyValue, int position, ITextShape labelShape, IShapeInplace inplace)
		{
			return null;
		}

		public System.Collections.IList LabelShapes
		{
			get
			{
				return null;
			}
		}

		public void updateLabelPositions()
		{
		}

		public bool StartReroutable
		{
			set
			{				
			}
		}

		public bool EndReroutable
		{
			set
			{				
			}
		}
		//~~~~~~~~~~~~~~~~~~~~~~~~~~ILinkShape Members~~~~~~~~~~~~
	}
}
