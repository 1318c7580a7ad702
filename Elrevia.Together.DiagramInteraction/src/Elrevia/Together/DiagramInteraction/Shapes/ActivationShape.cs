/*
 * Draws an activation bar on an interaction diagram as a container shape with a fixed drawn width
 * and resize handles at its top and bottom. doSpecificUpdate refreshes three flags from the model
 * element: hyperlinked when it has "@url", Branched when it has an anchor activation, and
 * invisiblePredecessor. The nested figure reads these flags when painting, giving hyperlinked bars
 * a blue border and adding an inner line when a predecessor exists in the model but not on the
 * diagram. When the bar moves, child shapes follow only horizontally.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

using Elrevia.Together.Diagram.Basics.Diagram;
using Elrevia.Together.Diagram.Basics.Diagram.Shapes;
using Elrevia.Together.DiagramInteraction.Shapes;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.DrawingSurface;
using Elrevia.Together.DrawingSurface.Handles;
using Elrevia.Together.DrawingSurface.Shapes.Figure;
using Elrevia.Together.DrawingSurface.Shapes.Node;
using Elrevia.Together.DrawingSurface.ShapeLayout;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramInteraction.Shapes
{
    public class ActivationShape : SimpleLayoutableContainerTopShape
	{
		public const int minWidth = 15;
		public const int minHeight = 25;
        
        public const string INVISIBLE_PREDECESSOR = "InvisiblePredecessor";
        public bool invisiblePredecessor;
        public bool hyperlinked;
        private bool isBranched;
        private bool toTheLeftOfBranchAnchor;
        private IList handles;
        private IHandleLocator srhLocator = new AbsoluteLocator( PointF.Empty );

		/// <summary>
		/// Zero insets let children sit flush with the bar, and the size is held between 15×25 and
		/// 500×90000.
		/// </summary>
		public ActivationShape( Reference reference, IDiagramElement parent ) : base( reference, parent )
		{		    
            this.LayoutRoot = false;
            this.ContentShape = this;
            this.DefaultContainer.Insets = new Insets(0,0,0,0);
			MinimumSize = new Size( minWidth, minHeight );
            this.MaximumSize = new Size( 500, 90000 );
		}

        protected override AbstractFigure createFigure()
        {
            return new ActivationGeomFigure();
        }
        
        protected override ILayoutableShapeContainer createDefaultContainer()
        {
            return new SimpleLayoutableShapeContainer( this, new ISLayout( false ), true, true );
        }

        protected override Size ContentPreferredSize
        {
            get
            {
                // Reports no preferred size for its own content.
                return Size.Empty;
            }
        }

        #region Overriden methods and constructors
        public override Point getChildOffset( Elrevia.Together.OpenAPI3.Model.Elements.Reference child )
        {
            // Children are offset by this shape's location, so their positions are relative to the
            // bar's top-left corner.
            return this.Location;
        }

        /// <summary>
        /// The handle list is built once and reused, and only the bottom locator moves on each call
        /// so the south handle follows the current height: a bar 120 high puts it at (7.5, 120).
        /// The x of 7.5 is half of minWidth, which centres both handles on the drawn 15-pixel bar.
        /// </summary>
        protected override ICollection getSelfHandles()
        {
            srhLocator.setPoint( new PointF( 7.5f, this.Size.Height ) );

            if (handles == null)
            {
                handles = new ArrayList();
                AbstractHandle handle = new NResizeHandle( (INodeShape)this, (IHandleLocator)new AbsoluteLocator( 7.5f, 0f ) );
                handle.Type = "Resize_Element";
                handles.Add( handle );

                handle = new SResizeHandle( (INodeShape)this, (IHandleLocator)
                srhLocator );
                handle.Type = "Resize_Element";
                handles.Add( handle );                              
            }
            return handles;
        }

        protected override void childrenMoveBy( Point offset )
        {
            // The vertical part is dropped, so moving by (10, 20) moves the children by (10, 0).
            base.childrenMoveBy( new Point( offset.X, 0 ) );
        }

        #endregion Overriden methods and constructors


        #region Properties
        public bool Branched
        {
            get
            {
                return this.isBranched;
            }
            set
            {
                this.isBranched = value;
                this.changed( 32 );
            }
        }

        public bool ToTheLeftOfBranchAnchor
        {
            get
            {
                return this.toTheLeftOfBranchAnchor;
            }
            set
            {
                // Stored without any change notification, unlike Branched.
                this.toTheLeftOfBranchAnchor = value;
            }
        }
        #endregion Properties

        protected override void doSpecificUpdate()
        {
            String url = ((PropertyMap)this.ElementEntity).getPropertyValue( "@url" );
            this.hyperlinked = (url != null);
            this.Branched = this.ElementEntity.getObjectPropertyValue( "Anchor_Activation" ) != null;
            // True only when the model element has a predecessor but its diagram reference does
            // not, meaning the predecessor is not shown.
            this.invisiblePredecessor = InteractionModelUtil.HasPredecessor( this.ElementEntity ) && !InteractionModelUtil.HasPredecessor( this.ElementReference );
        }

        #region Shape class
        public class ActivationGeomFigure : AbstractFigure
        {
            public ActivationGeomFigure()
            {
            }

            #region Overriden methods and constructors
            public override Point getConnectionPoint( Point fromPoint, Rectangle displayBox )
            {
                // Connections attach at the requested point itself rather than at a point on the
                // outline.
                return fromPoint;
            }

            private ActivationShape ActivationShape
            {
                get
                {
                    return this.getOwner() as ActivationShape;
                }
            }

            public override void paintBorder( IDrawingGraphics g )
            {
                // Hyperlinked bars get a blue border; all others use the style's foreground
                // colour.
                Color borderColor = this.ActivationShape.hyperlinked ? Color.Blue : this.Style.ForegroundColor;
                base.paintBorder( g, new Pen( borderColor ) );
                Rectangle bounds = this.Bounds;
                if (this.ActivationShape.invisiblePredecessor)
                {
                    // A vertical line one pixel inside the left edge marks an activation whose
                    // predecessor is hidden.
                    g.DrawLine( new Pen( borderColor ), bounds.X + 1, bounds.Y, bounds.X + 1, bounds.Bottom );
                }
            }

            protected override void fillPath( Rectangle bounds, PathContainer pathContainer, IDrawingGraphics g )
            {
                // The filled area is always minWidth wide from the left edge, whatever the shape's
                // width, so bounds 40 wide still fill only 15 pixels.
                pathContainer.addPoint( bounds.Left, bounds.Top );
                pathContainer.addPoint( bounds.Left + Elrevia.Together.DiagramInteraction.Shapes.ActivationShape.minWidth, bounds.Top );
                pathContainer.addPoint( bounds.Left + Elrevia.Together.DiagramInteraction.Shapes.ActivationShape.minWidth, bounds.Bottom );
                pathContainer.addPoint( bounds.Left, bounds.Bottom );
            }

            protected override AbstractFigure cloneFigure()
            {
                return new ActivationGeomFigure();
            }
            #endregion Overriden methods and constructors
        }
        #endregion Shape class
    }
}
