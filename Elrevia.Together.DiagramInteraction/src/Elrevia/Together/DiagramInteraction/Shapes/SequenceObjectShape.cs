/*
 * Builds a sequence-diagram object out of three children: a head box, a dashed tail and an end
 * cross that starts hidden. Properties of the model element drive its look. doSpecificUpdate picks
 * the head figure and the active state, then sets Constructed and Destructed, which change the
 * tail's top inset and whether the cross shows. The stereotype text can replace the stereotype
 * label with an icon. SObjectLayout puts the head at the top with a fixed height, the tail below
 * it and the cross at the bottom. The tail paints dashed branch lines for branched activations
 * nested inside it, then paints those activations.
 */
using System;
using System.Text;
using Elrevia.Together.DrawingSurface;
using Elrevia.Together.DrawingSurface.Handles;
using Elrevia.Together.DrawingSurface.Shapes;
using Elrevia.Together.DrawingSurface.Shapes.Figure;
using Elrevia.Together.DrawingSurface.Shapes.Node;
using Elrevia.Together.DrawingSurface.ShapeLayout;
using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.Diagram.Basics.Diagram;
using Elrevia.Together.Diagram.Basics.Diagram.Shapes;
using Elrevia.Together.UMLDiagrams1x.Common.Diagram.Figure;
using Elrevia.Together.UMLDiagrams1x.Common.Diagram.Shapes;
using Elrevia.Together.DrawingSurface.Shapes.Link;

using Elrevia.Together.DrawingSurface.Util;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;

namespace Elrevia.Together.DiagramInteraction.Shapes
{
	/// <summary>
	/// Height comes from the current size, not from layout. Only the width can be dragged, through
	/// the two side handles in getSelfHandles.
	/// </summary>
	public class SequenceObjectShape : Elrevia.Together.Diagram.Basics.Diagram.Shapes.LayoutableContainerTopShape
	{
		/// <summary>
		/// headHeight fixes the head's height in SObjectLayout and in LinkAttachBox. headWidth is
		/// only a lower bound on the preferred width.
		/// </summary>
		public	const	int			headWidth	= 100;
		public	const	int			headHeight	=  70;
		/// <summary>
		/// Gap above the tail's contents while the object is not marked constructed.
		/// </summary>
		public	const	int			tailTopInset	=  15;

		private Elrevia.Together.OpenAPI3.Inspector.IPropertyValueConverter	myPersistanceConverter;

		/// <summary>
		/// Both locators are created once and moved on every getSelfHandles call, so the cached
		/// handles follow the head's current width.
		/// </summary>
		private Elrevia.Together.DrawingSurface.Handles.IHandleLocator	wrhLocator = new AbsoluteLocator( System.Drawing.PointF.Empty );
		private Elrevia.Together.DrawingSurface.Handles.IHandleLocator	erhLocator = new AbsoluteLocator( System.Drawing.PointF.Empty );

		private ContainerNodeShape	myHead;
		private TailShape		myTail;
		private CrossShape		myCross;
		private NodeShape		myActorShape;
		
		private IList handles;

		private bool			isConstructed;
		private bool			isDestructed;
		private bool			singleActivation;
		
		/// <summary>
		/// The actor icon starts hidden and takes the head's style as its default.
		/// setStereotypeLabelText later decides whether the icon or the stereotype label is
		/// visible.
		/// </summary>
		public SequenceObjectShape( Elrevia.Together.OpenAPI3.Model.Elements.Reference reference, Elrevia.Together.Diagram.Basics.Diagram.IDiagramElement parent )
		: base( reference, parent, false )
		{
			Transparent = true;
			MaximumSize = new Size( 9000, 90000 );
			
			myHead = new ContainerNodeShape();
			myHead.DefaultContainer.Insets = new Insets( 2, 0, 2, 0 );
			myHead.Style = new SequenceObjectShape.SOStyle();
			myHead.GeomFigure = new RectangleFigure();
			
			myActorShape = new NodeShape();
			myActorShape.IsTraversable = false;
			myActorShape.Style = new SequenceObjectShape.SOStyle();
			myActorShape.Style.setDefaultStyle( myHead.Style, true );
			myActorShape.PreferredSize = new Size( 50, 50 );
			myActorShape.MinimumSize = new Size( 20, 20 );
			myActorShape.GeomFigure = new ActorFigure();
			myActorShape.Visible = false;
			
			NameLabelShape.Style = new NameStyle();
			// The icon gets the head's spare space, so the text labels keep their own size.
			myHead.DefaultContainer.add( myActorShape, new StackLayout.Constraints( StackLayout.Constraints.USEEXTRASPACE ) );
			myHead.DefaultContainer.add( StereotypeShape );
			myHead.DefaultContainer.add( NameLabelShape );

			myTail = new TailShape();
			ContentShape = myTail;
			
			myCross = new CrossShape();
			myCross.Visible = false;

			DefaultContainer.Insets = Insets.Empty;
			DefaultContainer.add( Head );
			DefaultContainer.add( Tail );
			DefaultContainer.add( Cross );
			
			NameInplace = new Elrevia.Together.UMLDiagrams1x.Common.Diagram.Shapes.ObjectShapeInplace( this, NameLabelShape );
			
			myPersistanceConverter = PropertyManagerAccess.PropertyManager.GetEditor("$editor.object.persistence").Converter;
		}

		protected override ShapeStyle createStyle()
		{
			return new SequenceObjectShape.ObjectStyle();
		}

		protected override Elrevia.Together.DrawingSurface.ILayoutableShapeContainer createDefaultContainer()
		{
			return new SimpleLayoutableShapeContainer( this, new SObjectLayout( this ), false, false );
		}
		
		/// <summary>
		/// Width comes from the base calculation, but height stays at the current Size.Height, so
		/// layout never changes the lifeline's length.
		/// </summary>
		public override Size getPreferredSize( Size size )
		{
			Size res = base.getPreferredSize( size );
			return new Size( res.Width, Size.Height );
		}
		
		public override Point getChildOffset( Reference child )
		{
			return Location;
		}

		/// <summary>
		/// Covers the full width but only the top headHeight pixels, so links attach to the head
		/// box and not to the lifeline.
		/// </summary>
		public override Rectangle LinkAttachBox
		{
			get
			{
				Point loc = Location;
				return new Rectangle( loc.X, Location.Y, Size.Width, headHeight );
			}
		}

		/// <summary>
		/// Reads flags as strings and treats only an exact "True" as set. Any other value, or null,
		/// gives a plain rectangle, an inactive head, and not constructed or destructed.
		/// </summary>
		protected override void doSpecificUpdate()
		{
			string strMulti = ( ( PropertyMap )ElementEntity ).getPropertyValue( "$multiple_instance" );
			if( bool.TrueString.Equals( strMulti ) )
			{
				myHead.GeomFigure = new TwoRectanglesFigure();
			}
			else
			{
				myHead.GeomFigure = new RectangleFigure();
			}
			string strActive = ( ( PropertyMap )ElementEntity ).getPropertyValue( "$active" );
			bool active = bool.TrueString.Equals( strActive );
			if( active )
			{
				myHead.Style.LineWidth = 2.0f;
				myHead.Style.fixState( "Active" );
			}
			else
			{
				myHead.Style.cancelState( "Active" );
			}
			changed( 3 );
			
			// Assigning through the properties means insets, cross visibility and change
			// notifications are updated only when a value actually flips.
			string strCons = ( ( PropertyMap )ElementEntity ).getPropertyValue( "@Constructed" );
			bool cons = strCons != null && strCons.Equals( bool.TrueString );
			Constructed = cons;
			string strDestr = ( ( PropertyMap )ElementEntity ).getPropertyValue( "@Destructed" );
			bool destr = strDestr != null && strDestr.Equals( bool.TrueString );
			Destructed = destr;
		}

		/// <summary>
		/// Example: Alias is blank, $name is "order", $Instantiates is "shop.Order" and FQN is off,
		/// giving "order:Order". With FQN on the result is "order:shop.Order". A blank
		/// $Instantiates leaves just "order".
		/// </summary>
		protected override string resolveNameLabelText()
		{
			StringBuilder sb = new StringBuilder();
			
			string alias = ( ( PropertyMap )ElementEntity ).getPropertyValue( "Alias" );
			string alias1;
			// A whitespace-only alias counts as missing, so the element name is used instead.
			if( alias == null || alias.Trim().Length == 0 )
			{
				alias1 = ( ( PropertyMap )ElementEntity ).getPropertyValue( "$name" );
			}
			else
			{
				alias1 = alias;
			}
			sb.Append( alias1 );
			
			string instantiates = ( ( PropertyMap )ElementEntity ).getPropertyValue( "$Instantiates" );
			if( instantiates != null && instantiates.Trim().Length != 0 )
			{
				bool useFQN = Elrevia.Together.Diagram.Basics.Diagram.Shapes.ViewmapUtil.getPropertyAsBool( Diagram.getOption( "UML.ShowReferencedClassesWithFQN" ) );
				// Cuts everything up to the last dot. A name with no dot is kept whole even when
				// FQN is off.
				int ld = instantiates.LastIndexOf( '.' );
				if( !useFQN && ld != -1 )
				{
					instantiates = instantiates.Substring( ld + 1 );
				}
				sb.Append( ":" );
				sb.Append( instantiates );
			}
			
			return sb.ToString();
		}
		
		/// <summary>
		/// A known stereotype swaps the icon figure, shows the icon, makes the head transparent and
		/// hides the stereotype text. Any other value shows the text again. A null value changes
		/// neither visibility, and the base call always runs.
		/// </summary>
		protected override void setStereotypeLabelText( string propertyValue )
		{
			if( propertyValue != null )
			{
				bool actor = true;
				switch( propertyValue )
				{
				case "actor":
					myActorShape.GeomFigure = new ActorFigure();
					break;
				case "boundary":
					myActorShape.GeomFigure = new BoundaryFigure();
					break;
				case "control":
					myActorShape.GeomFigure = new ControlFigure();
					break;
				case "entity":
					myActorShape.GeomFigure = new EntityFigure();
					break;
				case "work":
					myActorShape.GeomFigure = new WorkerFigure();
					break;
				case "case_worker":
					myActorShape.GeomFigure = new CaseWorkerFigure();
					break;
				default:
					actor = false;
					break;
				}
				myActorShape.Visible = actor;
				myHead.Transparent = actor;
				StereotypeShape.Visible = !actor;
			}
			base.setStereotypeLabelText( propertyValue );
		}

		/// <summary>
		/// Offers only west and east resize handles, built on the first call and reused later. The
		/// y of 35 is half of headHeight.
		/// </summary>
		protected override System.Collections.ICollection getSelfHandles()
		{
			Rectangle nb = myHead.DisplayBox;
			
			wrhLocator.setPoint( new PointF( 0.0f, 35.0f ) );
			erhLocator.setPoint( new PointF( nb.Width, 35.0f ) );

			if( handles == null )
			{
				handles = new System.Collections.ArrayList();
				AbstractHandle handle = new WResizeHandle( this, wrhLocator );
				handle.Type = "Resize_Element";
				handles.Add( handle );
				handle = new EResizeHandle( this, erhLocator );
				handle.Type = "Resize_Element";
				handles.Add( handle );
			}
			return handles;
		}
		
		public bool Constructed
		{
			get
			{
				return isConstructed;
			}
			set
			{
				if( isConstructed != value )
				{
					isConstructed = value;
					// Example: Constructed becoming true removes the inset, so the tail's contents
					// start right under the head. Becoming false pushes them down by 15 pixels.
					Insets newIns = isConstructed? new Insets( 0, 0, 0, 0 ) : new Insets( tailTopInset, 0, 0, 0 );
					myTail.DefaultContainer.Insets = newIns;
					myTail.changed( 32 );
					changed( 3 );
				}
			}
		}
		
		public bool Destructed
		{
			get
			{
				return isDestructed;
			}
			set
			{
				if( isDestructed != value )
				{
					isDestructed = value;
					// When shown, the cross sits at the bottom of the bounds, and layout shortens
					// the tail by 8 pixels so it ends inside the cross.
					myCross.Visible = isDestructed;
					changed( 32 );
				}
			}
		}
		
		public bool SingleActivation
		{
			get
			{
				return singleActivation;
			}
		}

		public INodeShape Head
		{
			get
			{
				return myHead;
			}
		}

		public INodeShape Tail
		{
			get
			{
				return myTail;
			}
		}

		public INodeShape Cross
		{
			get
			{
				return myCross;
			}
		}

		/// <summary>
		/// Lifeline under the head. It holds the activation shapes, and every shape in its nested
		/// containers must be an ActivationShape, because collectInfo casts each one.
		/// </summary>
		private class TailShape : ContainerNodeShape
		{
			private Hashtable branchPoints;
			
			public TailShape()
			{
				Style = Elrevia.Together.DrawingSurface.Shapes.StyleFactory.Instance.createInnerNodeStyle();
				GeomFigure = new SequenceObjectShape.TailFigure();
				DefaultContainer = new SimpleLayoutableShapeContainer( this, new ISLayout(), false, true );
			}
			
			/// <summary>
			/// Only the horizontal part of a move is passed to children, so moving the tail never
			/// shifts activations vertically.
			/// </summary>
			protected override void childrenMoveBy( Point offset )
			{
				base.childrenMoveBy( new Point( offset.X, 0 ) );
			}
			
			/// <summary>
			/// The branch lines go onto the layer before the children are put, so the activations
			/// are placed after the lines.
			/// </summary>
			protected override void putChildren( ILayerSet ls, IDrawingGraphics g, int parentLayer )
			{
				ls.put( new Paint( paintBranches ), getPaintLayer( parentLayer ) );
				base.putChildren( ls, g, parentLayer );
			}
			
			/// <summary>
			/// For each branch column, draws a dashed vertical line from the highest branched
			/// activation's bottom down to 40 pixels above the tail's bottom. It then draws a
			/// diagonal to the tail's centre at 20 above the bottom, merging the branch back into
			/// the lifeline.
			/// </summary>
			private void paintBranches( IDrawingGraphics g )
			{
				Rectangle b = DisplayBox;
				Pen p = new Pen( Style.ForegroundColor );
				p.DashStyle = DashStyle.Custom;
				p.DashPattern = new float[]{ 15f, 5f };
				collectInfo( ( ( IShapeCollection )DefaultContainer ).Shapes, true );
				foreach( int child in branchPoints.Keys )
				{
					int br = ( int )branchPoints[ child ];
					g.DrawLine( p, child, br, child, b.Bottom-40 );
					g.DrawLine( p, child, b.Bottom-40, b.Left+b.Width/2, b.Bottom-20 );
				}
				p.Dispose();
			}
			
			/// <summary>
			/// Walks the activation tree recursively. Only the outer call clears the table, so
			/// nested calls add to one shared map from column x to the smallest bottom found.
			/// </summary>
			private void collectInfo( System.Collections.ICollection acts, bool outerCall )
			{
				if( outerCall )
				{
					branchPoints = new Hashtable();
				}
				
				foreach( ActivationShape ch in acts )
				{
					if( ch.Branched )
					{
						Rectangle r = ch.DisplayBox;
						// Column x is 7 pixels right of the activation's left edge, and
						// activations sharing that x share one branch line.
						int child = r.Left + 7;
						int br = r.Bottom;
						bool cont = branchPoints.Contains( child );
						// Example: branched activations at x 107 with bottoms 300 and 250 keep
						// 250, so the line starts at the higher one.
						if( !cont || ( cont &&  ( int )branchPoints[ child ] > br ) )
						{
							branchPoints[ child ] = br;
						}
					}
					collectInfo( ( ( IShapeCollection )ch.DefaultContainer ).Shapes, false );
				}
			}
		}

		/// <summary>
		/// Draws only a dashed vertical line through the centre of its bounds, with no border or
		/// shadow. Its path is the same two-point centre line.
		/// </summary>
		private class TailFigure : Elrevia.Together.DrawingSurface.Shapes.Figure.AbstractFigure
		{
			public override void paintBorder( IDrawingGraphics g )
			{		
			}
			
			public override void paintBackground( IDrawingGraphics g )
			{
				Pen p = new Pen( Style.ForegroundColor );
				p.DashStyle = DashStyle.Custom;
				p.DashPattern = new float[]{ 15f, 5f };
				Rectangle b = Bounds;
				float centerX = b.X + b.Width/2f;
				g.DrawLine( p, centerX, b.Top, centerX, b.Bottom );
				p.Dispose();
			}
			
			public override void paintShadow( IDrawingGraphics g )
			{
			}

			protected override void fillPath( Rectangle bounds, PathContainer pathContainer, IDrawingGraphics g )
			{				
				float centerX = bounds.X + bounds.Width/2f;
				pathContainer.addPoint( centerX, bounds.Top );
				pathContainer.addPoint( centerX, bounds.Bottom );
			}
			
			protected override AbstractFigure cloneFigure()
			{
				return new SequenceObjectShape.TailFigure();
			}
		}
		
		/// <summary>
		/// Always reports 20×20, whatever size is assigned. SObjectLayout's offsets of -10 and -20
		/// rely on this size to centre the cross at the bottom.
		/// </summary>
		private class CrossShape : NodeShape
		{
			public CrossShape()
			{
				Style = Elrevia.Together.DrawingSurface.Shapes.StyleFactory.Instance.createInnerNodeStyle();
				GeomFigure = new SequenceObjectShape.CrossFigure();
			}

			public override Size Size
			{
				get
				{
					return new Size( 20, 20 );
				}
			}
		}

		private class CrossFigure : Elrevia.Together.DrawingSurface.Shapes.Figure.AbstractFigure
		{
			private const float penWidth = 4f;
			
			public override void paintBorder( IDrawingGraphics g )
			{		
			}
			
			/// <summary>
			/// Filled solid black, not in the style's colour.
			/// </summary>
			public override void paintBackground( IDrawingGraphics g )
			{
				paintBackground( g, new SolidBrush( Color.Black ) );
			}
			
			protected override void fillPath( Rectangle bounds, PathContainer pathContainer, IDrawingGraphics g )
			{				
				pathContainer.addPoints( Geom.pointsOfCross( bounds, penWidth ) );
			}
			
			protected override AbstractFigure cloneFigure()
			{
				return new SequenceObjectShape.CrossFigure();
			}
		}
		
		/// <summary>
		/// Positions the head, tail and cross directly rather than by stacking. It also keeps the
		/// preferred height at headHeight, since the outer shape supplies the real height.
		/// </summary>
		internal class SObjectLayout : StackLayout
		{
			private SequenceObjectShape myObject;
			
			internal SObjectLayout( SequenceObjectShape obj )
			{
				myObject = obj;
			}
			
			public override Size getMinimumLayoutSize( IShapeCollection container, Size size )
			{
				// The minimum width is the tail's minimum width, but at least 30. The minimum
				// height of 0 leaves height unconstrained.
				Size res = myObject.Tail.getMinimumSize( size );
				if( res.Width < 30 )
				{
					res.Width = 30;
				}
				return new Size( res.Width, 0 );
			}
			
			public override Size getMaximumLayoutSize( IShapeCollection container, Size size )
			{
				return new Size( 9000, 9000 );
			}

			public override Size getPreferredLayoutSize( IShapeCollection container, Size size )
			{
				Size res = base.getPreferredLayoutSize( container, size );
				if( res.Width < headWidth )
				{
					res.Width = headWidth;
				}
				return new Size( res.Width, headHeight );
			}

			/// <summary>
			/// Example: bounds (200,50,120,500) put the head at (200,50) sized 120×70 and the tail
			/// at (200,120) with height 430, or 422 if destructed. The cross goes at (250,530).
			/// </summary>
			public override void layout( IShapeCollection container )
			{
				Rectangle cb = container.getBounds();
				myObject.Head.Size = new Size( cb.Width, headHeight );
				myObject.Head.Location = cb.Location;
				myObject.Tail.Location = new Point( cb.Left, cb.Top+headHeight );
				myObject.Tail.Size = myObject.Destructed? new Size( cb.Width, cb.Bottom-8-myObject.Tail.Location.Y ) : new Size( cb.Width, cb.Bottom-myObject.Tail.Location.Y );
				myObject.Cross.Location = new Point( cb.Width/2-10+cb.Left, cb.Bottom-20 );
			}
		}
		
		/// <summary>
		/// Style of the outer shape: border drawing off, so only the head and the lifeline are
		/// visible.
		/// </summary>
		private class ObjectStyle : DynamicShapeStyle
		{
			private static Hashtable table;

			static ObjectStyle()
			{
				table = new Hashtable( 3, 1.0f );
				table[ ShapeStyleProperties.DrawBorder ] = false;
			}

			protected override System.Collections.Hashtable getInitialState()
			{
				return table;
			}
		}

		/// <summary>
		/// Style shared by the head box and the actor icon, with border drawing on.
		/// </summary>
		private class SOStyle : DynamicShapeStyle
		{
			private static Hashtable table;

			static SOStyle()
			{
				table = new Hashtable( 2, 1.0f );
				table[ ShapeStyleProperties.DrawBorder ] = true;
			}

			protected override System.Collections.Hashtable getInitialState()
			{
				return table;
			}
		}

		/// <summary>
		/// Name label style: bold, underlined, transparent, with no shadow or border.
		/// </summary>
		public class NameStyle : DynamicShapeStyle
		{
			private static Hashtable table;

			static NameStyle()
			{
				table = new Hashtable( 6, 1.0f );
				table[ ShapeStyleProperties.BackColor ] = System.Drawing.Color.Transparent;
				table[ ShapeStyleProperties.FontStyleBold ] = true;
				table[ ShapeStyleProperties.FontStyleUnderline ] = true;
				table[ ShapeStyleProperties.DrawShadow ] = false;
				table[ ShapeStyleProperties.DrawBorder ] = false;
			}

			protected override System.Collections.Hashtable getInitialState()
			{
				return table;
			}
		}
	}
}
