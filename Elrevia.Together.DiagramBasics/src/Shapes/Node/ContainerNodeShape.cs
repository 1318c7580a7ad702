/*
 * Implements diagram containers that hold child shapes, lay them out through a layout manager and
 * pass child change events upward. Children sit in one ordered list: shapes that are not InFront
 * come before InFront ones, and paint order follows the list, so InFront shapes are drawn on top.
 * A layout demand from a child travels up through onChildShapeChanged and onSubShapeChanged until
 * it reaches a LayoutRoot container, which re-lays itself out in changed(). ExpandableShape builds
 * on this as a labelled container that switches between expanded and collapsed sizes. ExpandHandle
 * is the small box that toggles it on mouse down.
 */
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;
using System;
using System.Collections;
using System.Windows.Forms;
using Elrevia.Together.DiagramBasics.Shapes.Common;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
	/// <summary>
    /// Container with a label that can be expanded and collapsed.
	/// </summary>
	public class ExpandableShape : ContainerNodeShape {
        /// <summary>
        /// Bit tested in g.Mode by setAsLineMode. When it is set and the shape is not selected, the
        /// shape paints as a single line.
        /// </summary>
        private const int COLLAPSED_MODE = 128;
        /// <summary>
        /// Bit tested in g.Mode by setAsLineMode. When it is set, the shape paints as a line
        /// whether or not it is selected.
        /// </summary>
        private const int SELECTION_MODE = 256;

        /// <summary>
        /// Label shown at the top. The constructor adds it as the first child, so ShapeCount counts
        /// it.
        /// </summary>
        private TextShape label;
        /// <summary>
        /// True when a ScrollableShape was added as ContentShape. IsEmpty then checks that content
        /// instead of this shape's own children.
        /// </summary>
        private bool scroll;

		public ExpandableShape() :
			this(true, true, false) // use scroll child, label as line, without line
		{
		}
		public ExpandableShape(bool mbAsLine) :
			this(true, mbAsLine, false) // use scroll child, without line
		{
		}
		public ExpandableShape(bool mbAsLine, bool emptyLine) :
			this(true, mbAsLine, emptyLine) // use scroll child
		{
		}

        /// <summary>
        /// Changed only by doExpand and doCollapse. It selects between the full layout size and the
        /// label-only size in the sizing methods.
        /// </summary>
        private bool expanded = false;
        private ExpandHandle expandHanlde = null;
		private bool autoExpand = true;
		private bool usePreferredAsMinimum = false;
		/// <summary>
		/// Re-entrancy guard for getMinimumSize while it delegates to getPreferredSize.
		/// </summary>
		private bool inMinimumSize = false;
		private bool mayBeAsLine = true;
		/// <summary>
		/// Only true during a paint pass. paint sets it before painting and clears it afterwards,
		/// so AsLine reads false outside painting.
		/// </summary>
		private bool asLine = false;
		private bool emptyLine;

        /// <summary>
        /// The label is added with base.add rather than addToContent, so adding it never triggers
        /// auto-expansion. The label goes in before the scroll content so it keeps the lower list
        /// index.
        /// </summary>
        public ExpandableShape(bool pUseScroll, bool mbAsLine, bool emptyLine) {
            LayoutManager = new StackLayout();
			// Initial insets; updateInsets replaces them before each layout or size query.
			Insets = new Insets(0,14,0,0);
            label = new TextShape();
            base.add(label);
            if (pUseScroll){
				useScroll();
            }
            // Created once and returned by getShapeInnerHandles on every call.
            expandHanlde = new ExpandHandle(this);
            MayBeAsLine = mbAsLine;
            this.emptyLine = emptyLine;
        }

        //add to content + expand on add
        public override void addToContent(IShape shape) {
            // autoExpand is checked after the child is added. doExpand needs the container to be
            // non-empty, so adding the first child is what lets it expand.
            base.addToContent(shape);
            if (autoExpand) {
                expand();
            }
        }
        private void useScroll() {
            IContainerNodeShape content = new ScrollableShape();
            base.add(content);
            scroll = true;
            ContentShape = content;
        }

        /// <summary>
        /// Expand container.
        /// </summary>
        public virtual void expand() {
            // Change notifications fire only when doExpand actually flips the state. Expanding an
            // empty or already expanded container does nothing.
            if (doExpand()) {
                willChange();
                changed();
            }
        }

		/// <summary>
        /// Collapse container.
		/// </summary>  
        public virtual void collapse() {
			if (doCollapse()) {
				willChange();
				changed();
			}
        }

        //expand if not empty, do without change callback
		protected bool doExpand() {
			// An empty container never expands. The LAYOUT category recorded here is the one the
			// following changed() call reports.
			if (!expanded && !IsEmpty) {
				expanded = true;                
				updateEventCategory(ShapeEvent.LAYOUT);
				return true;
			}
			return false;
		}

        //collapse, do without change callback
		protected bool doCollapse() {
			// Collapsing is allowed even when empty. It only reports a change if the shape was
			// expanded.
			if (expanded) {
				expanded = false;              
				updateEventCategory(ShapeEvent.LAYOUT);
				return true;
			}
			return false;
		}

        /// <summary>
        /// Turn between expanded and collapse states.
        /// </summary>
        public void turn() {
            // Delegates to the virtual methods, so overrides of expand and collapse also apply to
            // toggling.
            if (expanded) {
                collapse();
            } else {
                expand();
            }
        }

        public override void layout() {
            // Insets depend on the label's current height, so they are recomputed before the stack
            // layout uses them.
            updateInsets();
            base.layout();
        }

        private void updateInsets() {
            // Sets the top inset so the label's vertical centre sits about 8 units down, level
            // with the centre of the expand handle. For example, h=10 gives 8-5=3, while h=20
            // gives -2, which is clamped to 0.
            int h = label.getMinimumSize().Height;
            int inset = 8 - (int)(h / 2f);
            if (inset < 0) {
                inset = 0;
            }
            // The 14 leaves room for the handle, which spans x+2 to x+10.
            Insets = new Insets(inset, 14, 0, 0);
        }

        /// <summary>
        /// Supplies the expand handle to ContainerNodeShape.getInnerHandles, which casts the result
        /// to ArrayList. The list type here must therefore stay an ArrayList.
        /// </summary>
        protected override IList getShapeInnerHandles() {
           IList result = new ArrayList();
           result.Add(expandHanlde);
           return result;
       }

       /// <summary>
       /// Collapsed size: the label's minimum size plus insets, with a floor of 14 in height so the
       /// 8-unit handle at y+4 always fits. If the label is 10 high and the insets add 3, the
       /// height of 13 is raised to 14.
       /// </summary>
       private Size minimumBaseSize(int width) {
            Size labelSize = label.getMinimumSize(width);
            Insets insets = getInsets(labelSize, true);

            int w = labelSize.Width + insets.width;
            int h = labelSize.Height + insets.height;
            if (h < 14) {
                h = 14;
            }
            return new Size(w, h);
        }

        /// <returns>Preferred size as not empty and expanded.</returns>
        public override Size getPreferredSize(int width) {
            updateInsets();
            // The full layout size from the base class applies only when expanded and non-empty.
            // Otherwise the collapsed label size is used.
            return expanded && !IsEmpty ? base.getPreferredSize(width) : minimumBaseSize(width);
        }

       /// <returns>Minimum size only as desired by label or as preffered size when UsePreferredAsMinimum is set.</returns>
       public override Size getMinimumSize(int width) {
            updateInsets();
            // base.getPreferredSize can call the virtual getMinimumSize to clamp its result. The
            // flag makes that nested call fall through to minimumBaseSize instead of recursing
            // back into getPreferredSize.
            if (usePreferredAsMinimum && !inMinimumSize) {
                inMinimumSize = true;
                try {
                    return getPreferredSize(width);
                } finally {
                    inMinimumSize = false;
                }
            }
            return minimumBaseSize(width);
        }
       
        public override Size getMaximumSize(int width) {
            updateInsets();
            // When collapsed or empty, the shape may grow to any width but its height stays fixed
            // at the minimum height.
            return expanded && !IsEmpty ? base.getMaximumSize(width) : new Size(Shape.MAX_SIZE_W, getMinimumSize(width).Height);
        }

        public override Rectangle ViewPort {
            get {
                Rectangle bounds = base.ViewPort;
                // In line mode the label row is excluded, so children start below the label.
                if (AsLine){
                    int H = label.Size.Height;
                    bounds.Y += H;
                    bounds.Height -= H;
                }
                return bounds; 
            }
        }

        public override void paint(IDiagramGraphics g) {
            // The mode has to be set before base.paint, because paintChildren, paintSelf and the
            // handle's paint all read AsLine during that call.
            setAsLineMode(g);
            base.paint(g);
            asLine = false;          
        }

        protected override void paintSelf(IDiagramGraphics g) {
            base.paintSelf(g);
            // Draws a dotted tree connector at alpha 100. It starts below the handle's centre
            // column (x+6, just under the handle's bottom at y+12), runs down to two units above
            // the bottom edge, then turns right to x+10.
            if (expanded && !AsLine) { // draw border
                Rectangle box = DisplayBox;
				Color color = Style.ForegroundColor;
				
				Pen pen = new Pen(Color.FromArgb(100, color.R, color.G, color.B), 1);
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                Point[] pp = new Point[]{new Point(box.X + 6, box.Y + 12), 
                                               new Point(box.X + 6, box.Bottom - 2),
                                               new Point(box.X + 10, box.Bottom - 2)};
                g.DrawLines(pen, pp);
            }
        }

        protected override void paintChildren(IDiagramGraphics g) {            
            base.paintChildren(g);
            // Line mode draws a rule across the full width at y+8, the handle's centre height. An
            // empty line uses the background colour so the rule blends into the fill.
            if (AsLine) {
                Rectangle r = DisplayBox;
				Color color = AsEmptyLine ? Style.BackgroundColor : Style.ForegroundColor;
                g.DrawLine(new Pen(color), r.Left, r.Y + 8, r.Right, r.Y + 8);
            }            
        }

        public void setAsLineMode(IDiagramGraphics g) {
            // Requires MayBeAsLine plus one of two conditions: the COLLAPSED_MODE bit with the
            // shape unselected, or the SELECTION_MODE bit regardless of selection.
            asLine = mayBeAsLine && ((!Selected && (g.Mode & COLLAPSED_MODE) != 0) || (g.Mode & SELECTION_MODE) != 0);
        }
        
        public override bool IsEmpty {
            get {
                // Without scroll content, the label is a direct child, so a count of one or less
                // means no real content.
                return scroll ? ContentShape.ShapeCount == 0 : ShapeCount <= 1;
            }
        }

        public bool Expanded {
            get {
                return expanded;
            }
        }

        public TextShape LabelShape {
            get {
                return label;
            }
        }

        public bool AutoExpand {
            get {
                return autoExpand;
            }
            set {
                autoExpand = value;
            }
        }

        /// <summary>
        /// Write-only. When true, getMinimumSize returns the preferred size, so the shape cannot
        /// shrink below it.
        /// </summary>
        public bool UsePreferredAsMinimum {
            set {
                usePreferredAsMinimum = value;
            }
        }

        protected override void onChildShapeRequested(IShape shape, int request) {
            // Expands itself first so the expanded state is already in place when the request is
            // passed further up by the base class.
            if (ShapeRequest.EXPAND_REQUEST == request) {
                expand();
            }

            base.onChildShapeRequested(shape, request);
        }

        public bool MayBeAsLine {
              get {
                  return mayBeAsLine;
              }
              set {
                  mayBeAsLine = value;
              }
        }

        public bool AsLine {
              get {
                  return asLine;
              }
        }

        public bool AsEmptyLine {
            get {
                return emptyLine;
            }
        }
	}


	/// <summary>
	/// Toggle box drawn at the owner's top-left corner. The owner must be an ExpandableShape
	/// because EOwner casts Owner.
	/// </summary>
	public class ExpandHandle : AbstractHandle {
        public ExpandHandle(ExpandableShape owner) :
			base(owner) {
		}

		public override int Type {
			get {
				return HandleType.EXPAND_JUNCTION_TYPE;
			}
		}

		public override bool Enabled {
			get {
				// Active only while the owner is selected and has content, so clicks on an empty
				// or unselected container do not toggle it.
				return base.Enabled && !EOwner.IsEmpty && EOwner.Selected;
			}
		}

		public override Point Location {
			get {                
				Rectangle r = DisplayBox;
				// Centre of the 8x8 box, i.e. owner location plus (6, 8).
				return new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
			}
		}

		public override void MouseDown(MouseEventArgs e) {            
			base.MouseDown(e);
			// Rechecks IsEmpty because MouseDown can run whether or not Enabled reports true.
			if (!EOwner.IsEmpty) {
				EOwner.turn();
			}
		}

		public override Rectangle DisplayBox {
			get {
                Point point = Owner.DisplayBox.Location;
				// An 8x8 box offset by (2, 4) from the owner's top-left. The inset, connector and
				// line-mode coordinates in ExpandableShape are aligned to this box.
				return new Rectangle(point.X + 2, point.Y + 4, 8, 8);
			}
		}
         
		public override void paint(IDiagramGraphics g) {
			// No box is drawn in line mode. AsLine is only true inside the owner's paint call.
			if (EOwner.AsLine) {
				return;
			}
			Color color = EOwner.Style.ForegroundColor;
			// Faded to alpha 70 when there is nothing to expand.
			Color newColor = EOwner.IsEmpty ? Color.FromArgb(70, color.R, color.G, color.B) : color;
			Rectangle r = DisplayBox;
            Pen p = new Pen(newColor);
            g.DrawRectangle(p, r);
            // The horizontal stroke is always drawn. The vertical stroke is added only while
            // collapsed, giving a plus sign when collapsed and a minus sign when expanded.
            g.DrawLine(p, r.X + 2, r.Y + 4, r.X + 6, r.Y + 4);
			if (!EOwner.Expanded) {
                g.DrawLine(p, r.X + 4, r.Y + 2, r.X + 4, r.Y + 6);
			}
		}

        public ExpandableShape EOwner {
            get {
                return (ExpandableShape)Owner;
            }
        }
	}

	/// <summary>
	/// <c>ContainerNodeShape</c> provides general implementation of <c>IContainerNodeShape</c>.
	/// It aggregates functionality of shape containment and performs layout of its
	/// children through <c>ILayoutManager</c> implementation.
	/// </summary>
	/// @see ILayoutManager
	/// @see IContainerNodeShape
	/// @model
	public class ContainerNodeShape : NodeShape, IContainerNodeShape
	{
		/// <summary>
		/// Bit in g.Mode. When set, paintChildren skips collecting outer handles of selected
		/// children.
		/// </summary>
		private const int PREVIEW_MODE = 1;

		/// <summary>
		/// Delegates are created once in the constructor so that remove can unsubscribe the exact
		/// instances that add subscribed.
		/// </summary>
		private ShapeChangeHandler chHandler;
		private ShapeChangeHandler wcHandler;
		private ShapeChangeHandler subCHandler;
		private ShapeRequestHandler requestHandler;
		/// <summary>
		/// Created lazily by the Shapes getter. ShapeCount and containsShape check for null so they
		/// do not allocate it.
		/// </summary>
		private IList children;
		private bool empty = false;
		private ILayoutManager layoutManager = null;
		private bool autoLayoutEnabled = false;
		/// <summary>
		/// Count of children that are not InFront. They occupy indices 0 to firstNonInFront-1, and
		/// every InFront child comes after them.
		/// </summary>
		private int firstNonInFront = 0;
		/// <summary>
		/// Next container in the ContentShape chain. Null or this means the container is its own
		/// content.
		/// </summary>
		private IContainerNodeShape content = null;
		private Insets insets = Insets.Empty;

		/// <summary>
		/// Constructor
		/// </summary>
		public ContainerNodeShape()
		{
			chHandler = new ShapeChangeHandler(onChildShapeChanged);
			wcHandler = new ShapeChangeHandler(onChildShapeWillChange);
            subCHandler = new ShapeChangeHandler(onSubShapeChanged);
			requestHandler = new ShapeRequestHandler(onChildShapeRequested);
		}

        #region children manipulation

		public virtual void add(IShape shape, object constraints) 
		{
			// Unlocks the child's events even when it is already contained and nothing else
			// happens.
			shape.EventsLocked = false;

			// Duplicates are ignored, so handlers are never attached twice.
			if ( !Shapes.Contains(shape) ) 
			{
				doAdd(shape);

				// Constraints reach the layout manager only when all three hold: they are
				// non-null, a manager exists, and the shape is an INodeShapeEx.
				if ( constraints != null && LayoutManager != null && shape is INodeShapeEx ) 
				{
					LayoutManager.addLayoutComponent((INodeShapeEx)shape, constraints);
				}

				shape.ShapeChanged += chHandler;
				shape.ShapeWillChange += wcHandler;
                shape.SubShapeChanged += subCHandler;
				shape.ShapeRequested += requestHandler;

				// Reported as CHILD_ADDED so that listeners re-layout.
				changed(ShapeEvent.CHILD_ADDED); // children list changed - relayout
			}
        }

        public virtual void add(IShape shape) {
            add(shape, null);
        }

		/// <summary>
		/// Mirrors add: unsubscribes the same handler instances and reports CHILD_REMOVED. Shapes
		/// that are not contained are ignored.
		/// </summary>
		public virtual void remove(IShape shape) 
		{
			if ( Shapes.Contains(shape) ) 
			{
				doRemove(shape);

				if ( LayoutManager != null && shape is INodeShapeEx ) 
				{
					LayoutManager.removeLayoutComponent((INodeShapeEx)shape);
				}

				shape.ShapeChanged -= chHandler;
				shape.ShapeWillChange -= wcHandler;
                shape.SubShapeChanged -= subCHandler;
				shape.ShapeRequested -= requestHandler;

				changed(ShapeEvent.CHILD_REMOVED);
			}
        }

        protected void doAdd(IShape shape) {
            // InFront shapes are appended so they paint last. Other shapes go at the end of the
            // non-InFront block. For example, with list [A, B, F], where F is InFront and
            // firstNonInFront=2, a new non-InFront C goes to index 2, giving [A, B, C, F], and the
            // counter becomes 3.
            if (shape.InFront) {         
                Shapes.Add(shape);                
            } else {
                if (firstNonInFront > ShapeCount) {
                    Shapes.Add(shape);
                } else {
                    Shapes.Insert(firstNonInFront, shape);
                }
                ++firstNonInFront;
            }
        }

        /// <summary>
        /// Places a shape at the start of its group: a non-InFront shape goes to index 0, and an
        /// InFront shape goes right after the last non-InFront one.
        /// </summary>
        protected void doAddFirst(IShape shape) {
            if (shape.InFront) {         
                Shapes.Insert(firstNonInFront, shape);                
            } else {
                Shapes.Insert(0, shape);
                ++firstNonInFront;
            }
        }

        protected void doRemove(IShape shape) {            
            Shapes.Remove(shape);
            // Keeps the counter consistent with the list. The check against 0 stops it going
            // negative.
            if (!shape.InFront && firstNonInFront > 0) {
                --firstNonInFront;
            }
        }                

        /// <summary>
        /// Moves the shape to the start of its group, so it paints first and ends up beneath the
        /// other shapes in that group.
        /// </summary>
        public void moveToBack(IShape shape) {
            if ( !Shapes.Contains(shape) ) {
                return;
            }

            doRemove(shape);            
            doAddFirst(shape);
        }

        /// <summary>
        /// Moves the shape to the end of its group, so it paints last within that group.
        /// </summary>
        public void moveToFront(IShape shape) {
            if ( !Shapes.Contains(shape) ) {
                return;
            }

            doRemove(shape);
            doAdd(shape);
        }

        public virtual void addToContent(IShape shape) {
            ContentShape.add(shape);
        }

        public virtual void removeFromContent(IShape shape) {
            ContentShape.remove(shape);
        }

		public bool containsShape(IShape shape) 
		{
			// The null check avoids creating the child list just to answer a query.
			return ( children != null ) && Shapes.Contains(shape);
		}

        #endregion

        #region content

        /// <summary>
        /// Content not null is always a container.
        /// </summary>
        public virtual IContainerNodeShape ContentShape {
            get {
                // Follows content links until it reaches a container that is its own content. So
                // adding to ContentShape always targets the innermost container in the chain.
                return ( content == null || content == this ) ? this : content.ContentShape;
            }
            set {
                content = value;
            }
        }
        #endregion

        #region shape containment
        //for the shape as a container

		public virtual int ShapeCount 
		{
			get {
                // Returns 0 without allocating the list when no child was ever added.
                return children == null ? 0 : Shapes.Count;
			}
		}


		public IList Shapes 
		{
			get {
				if ( children == null ) {
					children = new ArrayList();
				}
				return children;
			}
		}

		public virtual bool IsEmpty {
            get {
                return Shapes.Count == 0;
            }
		}

		public override Point Location {
			set {				
				// Converts the absolute position into an offset so that moveBy also moves the
				// children through afterSelfMove. For example, moving from (10,10) to (25,5) gives
				// (15,-5).
				Point offset = new Point(value.X - Location.X, value.Y - Location.Y);
				moveBy(offset); 
			}
		}
		/// <summary>
		/// Move children shapes by specified increments.
		/// Access only during initialization or layouting.
		/// </summary>
		/// @param offset IntPoint to move by
		protected virtual void childrenMoveBy(Point offset) 
		{
			// A zero offset or no children makes this a no-op.
			if ( offset.IsEmpty || ShapeCount == 0 ) {
				return;
			}
			// Restores the previous lock state afterwards rather than unlocking, so a caller that
			// had already locked events stays locked.
			bool lockChanges = EventsLocked;
			EventsLocked = true;
			foreach ( object o in Shapes ) {
				if ( o is INodeShapeEx ) {
					((INodeShapeEx)o).moveBy(offset);
				}
			}
			EventsLocked = lockChanges;
		}

		protected override void afterSelfMove(Point offset) 
		{
			childrenMoveBy(offset);
		}

        public virtual Insets Insets {
            set {
                this.insets = value;
            }
        }

        /// <summary>
		/// Gest Insets for specified size.
		/// Returns actal Insets if transparent - otherwise as verified ones.
        /// </summary>
        public virtual Insets getInsets(Size size, bool forContent) {
            // Transparent containers get the insets unchanged. Otherwise GeomFigure.correctInsets
            // adjusts them for the given size.
            if (Transparent) {
                return insets; // always as defined - no verification
            }
            return GeomFigure.correctInsets(insets, size, forContent);
        }

		public override Size getMinimumSize(int width) 
		{            
            // A non-empty stored minimumSize overrides the layout manager. Without a manager and
            // without a stored size, the minimum is 0x0.
            if ( minimumSize.IsEmpty ) {
				if ( LayoutManager != null ) {
					Size result = LayoutManager.getMinimumLayoutSize(this, width);
                    Insets ins = getInsets(result, true);
                    result.Width += ins.width;
                    result.Height += ins.height;
					return result;
				}
				return new Size(0, 0);// bounds for empty container?
			}
			return minimumSize;
		}

		public override Size getPreferredSize(int width) 
		{       
			if ( preferredSize.IsEmpty ) {				
				if ( LayoutManager != null ) {
					Size result = LayoutManager.getPreferredLayoutSize(this, width);
                    Insets inserts = getInsets(result, true);
                    result.Width += inserts.width;
                    result.Height += inserts.height;
					//size correction according to minimum/maximum
					if (Movable && Resizable) {
						Size min = getMinimumSize(width);
						Size max = getMaximumSize(width);

						if (result.Width < min.Width) {
							result.Width = min.Width;
						}
						if (result.Height < min.Height) {
							result.Height = min.Height;
						}
						if (result.Width > max.Width) {
							result.Width = max.Width;
						}
						if (result.Height > max.Height) {
							result.Height = max.Height;
						}
					}
					return result;
				}

				// Without a layout manager, the current size is used as the preferred size.
				return Size; // bounds for empty container?
			}

			return preferredSize;
		}

        public override Size getMaximumSize(int width) {
            if (maximumSize.IsEmpty) {
                if (LayoutManager != null) {
                    Size result = LayoutManager.getMaximumLayoutSize(this, width);
                    Insets ins = getInsets(result, true);
                    result.Width += ins.width;
                    result.Height += ins.height;
                    return result;
                }
                return base.getMaximumSize(width);
            }
            return maximumSize;
        }

		// children may have InnerHandles        
        public override IList getInnerHandles() {
            // getShapeInnerHandles overrides must return an ArrayList or null because of this
            // cast. The children's inner handles are appended after this shape's own.
            ArrayList result = (ArrayList)getShapeInnerHandles();
            if (result == null) {
                result = new ArrayList();
            }
            if (ShapeCount > 0) {
                foreach (object o in Shapes) {
                    if (o is INodeShapeEx) {
                        IList additionalHanlde = ((INodeShapeEx)o).getInnerHandles();
                        if (additionalHanlde != null){
                            result.AddRange(additionalHanlde);
                        }
                    }
                }
            }

            return result;
        }

        protected override IList getShapeInnerHandles() {
            return null;
        }
	        
        /// <summary>
        /// Collects artifacts from direct children only; each child's own getGraphicsArtifacts
        /// decides whether to recurse further.
        /// </summary>
        public override IList getGraphicsArtifacts() {
            ArrayList result = new ArrayList();
            if (ShapeCount > 0) {
                foreach (IShape s in Shapes) {
                    IList additional = s.getGraphicsArtifacts();
                    if (additional != null) {
                        result.AddRange(additional);
                    }
                }
            }
            return result;
        }

		public override void updateVisibleBounds(Rectangle bounds) 
		{            
			base.updateVisibleBounds(bounds);
			// Children receive the intersection of this shape's visible bounds and its viewport,
			// so their visible area never extends into this container's insets.
			Rectangle intersection = Rectangle.Intersect(VisibleBounds, ViewPort); // added clip support
			if ( ShapeCount > 0 ) {
				foreach ( IShape s in Shapes ) {
					if ( s is INodeShapeEx ) {
						((INodeShapeEx)s).updateVisibleBounds(intersection);
					}
				}
			}
		}

		#endregion

	    /// <summary>
	    /// Returns area allocated for children, excluding insets.
	    /// </summary>
	    public virtual Rectangle ViewPort {
			get {
                if (Transparent) {
                    // Transparent containers give the whole paint box to their children. Otherwise
                    // insets are subtracted. For example, location (100,50), size 80x40 and insets
                    // with left 14 and top 3 start the viewport at (114,53).
                    return PaintBox;
                }
                Insets ins = getInsets(Size, false); 
                return new Rectangle(Location.X + ins.left, Location.Y + ins.top, Size.Width - ins.width, Size.Height - ins.height);
            }
        }
        
		/// <summary>
		/// Paint self and children
		/// </summary>
		/// @param g - graphics context
		public override void paint(IDiagramGraphics g) {
            // Order matters: children paint over the container, and decorators and inner handles
            // paint over the children.
            paintSelf(g);
            paintChildren(g);
			paintDecorators(g);
            paintInnerHandles(g);
		}

		/// <summary>
		/// Paint children
		/// </summary>
		/// @param g - graphics context
		protected virtual void paintChildren(IDiagramGraphics g) 
		{
			if ( ShapeCount == 0 ) {
			    return;
			}
			
			//nested shapes could not paint out themself
			Rectangle bounds = g.GetClip();
			g.IntersectClip(ViewPort);

			ArrayList handles = new ArrayList();

			foreach ( IShape c in Shapes ) {
				if ( c.Visible ) {
					// Children entirely outside the viewport are neither painted nor asked for
					// handles.
					if ( ViewPort.IntersectsWith(c.PaintBox) ) {
						c.paint(g);
						if ( (g.Mode & PREVIEW_MODE) == 0 && c.Selected ) {
							IList additional = c.getOuterHandles();
							if ( additional != null ) {
								handles.AddRange(additional);
							}
						}
					}
				}
			}

            g.SetClip(bounds);
            // Handles paint after all children, so no child covers another child's handles.
            for (int i = 0; i < handles.Count; i++) {
                ((IHandle)handles[i]).paint(g);
            }

        }

        #region layout

		public virtual void layout() {
			// Calls base.changed rather than this class's changed(), which for a LayoutRoot would
			// run doLayout a second time.
			willChange();
			doLayout();
			base.changed();
		}


        /// <summary>
        /// Define the way layout process is performed and lock it from "layout demand" category to event-handling.
		/// Layout managers works with children positions and sizes, so do not trigger second pass on size change.
        /// </summary>
        protected virtual void doLayout() {
            // Locking stops the size and position changes made below from producing change events
            // that would cascade back into layout.
            EventsLocked = true;
           
            // The shape is resized to its preferred size only if it is resizable and either not
            // user-sized or still empty in size.
            if (!UserSize || Size.IsEmpty) { 
                if (Resizable) {
                    setToPreferredSize(); 
                }
            }

            if (LayoutManager != null) {
                LayoutManager.layoutContainer(this);
            }

            // Nested containers that are not LayoutRoot cannot react to their own events while
            // locked, so they are laid out explicitly here. LayoutRoot children are left alone.
            if (ShapeCount > 0) { // It's locked then at catching events, but perform explicit steps to allow layoutRoot sub viewed
                foreach (IShape shape in Shapes) {
                    INodeShapeEx node = shape as INodeShapeEx;
                    if (node != null && node is IContainerNodeShape && !((IContainerNodeShape)node).LayoutRoot) {                        
							((IContainerNodeShape)node).layout();
                    }
                }
            }
                       
            EventsLocked = false;
            // Records a visual change for the next changed() notification.
            updateEventCategory(ShapeEvent.VISUAL_CHANGED);
        }


        /// <summary>
        ///  Layout manager to perform layout operations for shape's childs owning.
        /// </summary>
        public ILayoutManager LayoutManager {
            get {
                return layoutManager;
            }
            set //explicit layout container
            {
                layoutManager = value;
            }
        }

        /// <summary>
        /// Flag that makes container layout its childs and perform on subshape related layout demand. 
        /// </summary>
        public bool LayoutRoot {
            get {
                return autoLayoutEnabled;
            }
            set {
                autoLayoutEnabled = value;
            }
        }
        #endregion

#region bounds
		/// <summary>
		/// If layout root - check categories as in super + subshape and visual layout demand.
		/// If not sendt to super. Be carefull as EventCategory should be updated in super (this check should consider children states)
		/// </summary>
		public override void changed() 
		{
			// Locked during doLayout, so changes made while laying out never start another layout.
			if ( EventsLocked ) { 
				return;
			}
						            
            // Both the sub-shape category (set by onSubShapeChanged) and this shape's own category
            // can trigger the re-layout.
            bool hasLayoutDemandInSubShape = checkCategory(SubShapeEventCategory, ShapeEvent.SUBSHAPE); 
            bool hasLayoutDemand = checkForLayoutDemand(ShapeEventCategory);

            if (LayoutRoot) {
                if (hasLayoutDemandInSubShape || hasLayoutDemand) {
                    willChange();
                    doLayout();
                    // Layout may move or resize children, so their visible bounds are recomputed
                    // from the new display box.
                    updateVisibleBounds(DisplayBox);
                }
            }
			//subshape event category reset is nessesary even for layout root:
			base.changed();
		}

		#endregion
                
		/// <summary>
		/// Visits all shapes of this container and its children
		/// </summary>
		/// @param oper shape operator to be visited
		public override void traverse(IShapeOperator oper, bool withoutElements) 
		{
		    base.traverse(oper, withoutElements);
			
			// changeLevel is called with this container before the first child and again after
			// each child, so the operator returns to this level after every subtree.
			oper.changeLevel(this);
			if ( ShapeCount > 0 ) {
				foreach ( IShape s in Shapes ) {
					if (withoutElements) {
						IElementShape el = s as IElementShape;
						// With withoutElements set, element shapes with a non-negative ID are
						// skipped along with their subtrees. Non-element shapes and elements with
						// a negative ID are still visited.
						if (el == null || el.ID < 0) {
							s.traverse(oper, withoutElements);
						}
					} else {
						s.traverse(oper, withoutElements);
					}
					oper.changeLevel(this);					
				}
			}
		}

        //this method is a workaround of selection processing because currently we dont have a complete 
        //implementation of model/viewer event processing mechanism
        public override bool Selected {
			set {
				// Acts only on an actual change. It applies the value to every traversed
				// descendant, skipping element shapes with non-negative IDs, before setting this
				// shape's own flag.
				if ( base.Selected != value ) {
					traverse(new SelectionOperator(this, value), true);
					base.Selected = value;
				}
			}
		}		
		/// <summary>
		/// Callback for changes in children
		/// </summary>
		/// @param shape child shape, changed
		protected virtual void onChildShapeChanged(IShape shape, int category) 
		{
            int eventCategory = category;
			// A child's layout demand is re-labelled as SUBSHAPE, which onSubShapeChanged treats
			// as a trigger for re-layout.
			if ( checkForLayoutDemand(category) ) {
				eventCategory = ShapeEvent.SUBSHAPE;
			}

			onSubShapeChanged(shape, eventCategory);
        }

        protected virtual void onChildShapeWillChange(IShape shape, int category) {
            // Forwards the notice upward so ancestors prepare for a change before it is reported.
            willChange();
        }
        
        //transfer of subshape change notofication
        protected virtual void onSubShapeChanged(IShape shape, int category){ 
			// The category is recorded first, because changed() reads it to decide whether to lay
			// out.
			updateSubShapeEventCategory(category);
            // Bubbling stops at the first LayoutRoot, which lays itself out. Containers that are
            // not roots pass the event to their own parent with this container as its source.
            if (LayoutRoot && checkCategory(category, ShapeEvent.SUBSHAPE)) {
                // this container is to be layouted
                changed();
			} else {
				fireSubShapeChanged(this, category);
            }
        }

        /// <summary>
        /// Trigger container to implement request.
        /// </summary>
        protected virtual void onChildShapeRequested(IShape shape, int request) {            
            resendRequest(shape, request);
        }

        /// <summary>
        /// Checks for layout demand - subshape related (VISUAL AND TEXT CHANGE is needed)
        /// </summary>
        protected virtual bool checkForLayoutDemand(int category) {
            return checkCategory(category, ShapeEvent.LAYOUT_DEMAND);
        }        

        public override bool Visible {
			get {
                return base.Visible;
            }

            set {
                // With AutoVisible set, a request to become visible is ignored while the content
                // has no children, and SetDrawn is not called in that case. Hiding, or any change
                // when AutoVisible is off, applies directly and updates the drawn state too.
                if (value && AutoVisible) {
                    if (ContentShape.ShapeCount > 0){
                        base.Visible = value;
                    }                        
                } else {
                    base.Visible = value;
                    SetDrawn(value);
                }
            }
        }

        /// <summary>
        /// Changes drawn state of the children only.
        /// </summary>
        /// @param val - false if the shape is colapsed
        protected override void DrawnChanged(bool val) {
            // Only the children of ContentShape change their drawn state, so a label held directly
            // in the outer container is unaffected. Each such child must be a Shape because of the
            // foreach cast.
            if (ContentShape.ShapeCount > 0) {
                foreach (Shape ch in ContentShape.Shapes) {
                    ch.SetDrawn(val);
                }
            }
        }

        /// <summary>
        /// Backed by the field named empty; it controls the visibility rule in the Visible setter.
        /// </summary>
        public bool AutoVisible {
            get {
                return empty;
            }
            set {
                empty = value;
            }
        }

		#region internal classes
        /// <summary>
        /// Helper to perform specified for children operation.
        /// </summary>
        private class SelectionOperator : IShapeOperator {
            private bool select;
            private IShape parent;
            /// <summary>
            /// Expects the data as [parent shape, bool selection value].
            /// </summary>
            public SelectionOperator(params object[] data) {
                setData(data);
            }

            public void setData(params object[] data) {
                parent = data[0] as IShape; // parent with no action executed
                select = (bool)data[1]; // operation argument
            }

            public void execute(IShape shape) {
                // The parent is skipped because the Selected setter assigns its value itself after
                // traversal.
                if (shape != parent) {
                    shape.Selected = select;
                }
            }
            public void changeLevel(IShape shape) {}
        }

		#endregion
    }
}
