/* 
 * LinkShape represents a visible link between two shapes.
 */

namespace Elrevia.Together.DiagramBasics.Shapes.Link
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;

	using Elrevia.Together.DiagramBasics.Util;
	using Elrevia.Together.DiagramBasics.Shapes.Node;
	using Elrevia.Together.DiagramBasics.Shapes.Styles;

	using Elrevia.Together.OpenAPI3.Diagram;
	using Elrevia.Together.OpenAPI3.Diagram.Shape;

	/// <summary>
	/// A link drawn as a polyline through myPoints, with index 0 at the source end and the last
	/// index at the destination end. It takes over geometry and visibility bits from both end
	/// shapes and keeps text labels grouped by integer position and property name.
	/// </summary>
	public class LinkShape: Shape, IElementLinkShape, ILinkShape
	{
		/// <summary>
		/// attachLabel positions are the keys of the SortedList _labelPositions, so LabelShapes
		/// walks them in ascending numeric order.
		/// </summary>
		public const int ST_POSITION = 0;
		public const int SB_POSITION = 1;
		public const int CT_POSITION = 2;
		public const int CB_POSITION = 3;
		public const int ET_POSITION = 4;
		public const int EB_POSITION = 5;

		/// <summary>
		/// A two-bit mask: checkCategory(c, GEOMETRY_CHANGED) is true when c has bit value 1 or 2,
		/// e.g. 2 &amp; 3 = 2, while PICKED (4) &amp; 3 = 0.
		/// </summary>
		private const int GEOMETRY_CHANGED = 3;
		/// <summary>
		/// These must equal Shape's constants of the same names, since both classes OR them into
		/// one ShapeEventCategory mask.
		/// </summary>
		private const int MARKED_AS_VISIBLE = 64;
		private const int MARKED_AS_INVISIBLE = 128;
		/// <summary>
		/// This bit is tested on IDiagramGraphics.Mode in paintSelf to draw the line in black.
		/// </summary>
		private const int PRINT_MODE = 4096;
		private const int JOIN_THRESHOLD = 3;
		/// <summary>
		/// Handle kinds that getOuterHandles passes to LazyLinkHandle; HANDLE_FIXED marks an end
		/// whose rerouting is turned off.
		/// </summary>
		private const int HANDLE_START_REROUTABLE = 12;
		private const int HANDLE_END_REROUTABLE = 13;
		private const int HANDLE_INNER = 14;
		private const int HANDLE_FIXED = 15;

		/// <summary>
		/// One instance is kept so that -= can later remove it from an end shape's ShapeChanged.
		/// </summary>
		protected ShapeChangeHandler	myShapeChangedHandler;
		protected bool isHyperlink = false;

		/// <summary>
		/// Maps position to a Hashtable of property name to ITextShape. removeLabel sets it to null
		/// when the last label goes and attachLabel recreates it, so readers check for null.
		/// </summary>
		private SortedList _labelPositions = new SortedList();
		private IShape SourceShapeField = null, DestinationShapeField = null;

		protected ArrayList myPoints=new ArrayList();

		private Hashtable labelInplaces = new Hashtable();
		private IShapeInplace baseInplace;

		private bool StartReroute = true;
		private bool EndReroute = true;

		private ILinkShapeStyle linkStyle;

		public LinkShape() : base()
		{
			myShapeChangedHandler = new ShapeChangeHandler(OnParticipantChanged);

			// Labels created by attachLabel copy this style, and paintSelf uses its
			// ForegroundColor for the line outside print mode.
			Style = StyleFactory.Instance.createInnerNodeStyle();

			LinkStyle = LinkShapeStyle.DefaultLinkStyle;

			// Each setter appends when the list is too short, so a new link starts with two points
			// at the origin.
			SourcePoint = Point.Empty;
			DestinationPoint = Point.Empty;
		}

		public LinkShape(IShape srcShape, IShape destShape): this()
		{
			SourceShape = srcShape;
			DestinationShape = destShape;

			// Shape starts with events locked and only this constructor unlocks them; while they
			// are locked, category bits still accumulate but no event is raised.
			EventsLocked = false;
			Movable = true;
			Resizable = true;
		}

		/// <summary>
		/// Listeners hear of each mutation before it happens, with whatever category bits are
		/// already pending.
		/// </summary>
		public override void willChange()
		{
			fireShapeWillChange(this,ShapeEventCategory);
		}
        
        public virtual ILinkShapeStyle LinkStyle
		{
			get{return this.linkStyle;}
			set{linkStyle = value;linkStyle.StyleChanged += new StyleChangedHandler(styleChanged);styleChanged();}
		}

		public virtual bool setPropertyValue(string propertyName, string propertyValue)
		{
			if (propertyName.StartsWith("linkprops"))
			{
				switch (propertyName)
				{
					case "linkprops_linecolor":
						Style.ForegroundColor = Color.FromName(propertyValue);
						break;
					case "linkprops_start_arrow":
						LinkStyle.setStartDecoration(propertyValue);
						break;
					case "linkprops_end_arrow":
						LinkStyle.setEndDecoration(propertyValue);
						break;
					case "linkprops_linestyle":
						// Only "linestyle_solid" gives a solid line; any other value gives
						// DashStyle.Custom.
						LinkStyle.LineStyle = (propertyValue == "linestyle_solid" ? DashStyle.Solid : DashStyle.Custom);
						break;
				}
				return true;
			}
			switch (propertyName)
			{
				case "@url":
					isHyperlink = (propertyValue != null && propertyValue.Trim().Length > 0);
					break;
				default:
					break;
			}
			return false;
		}

		public override IShapeInplace[] ShapeInplaces
		{
			get
			{
				IShapeInplace[] inplaces = new IShapeInplace[labelInplaces.Count];
				labelInplaces.Values.CopyTo(inplaces,0);
				return inplaces;
			}
		}

		public override IShapeInplace BaseShapeInplace
		{
			get{return baseInplace;}
		}

		/// <summary>
		/// The first inplace added becomes baseInplace. Entries are keyed by label, so a second
		/// call for the same label overwrites the first.
		/// </summary>
		protected void addShapeInplace(IShape shape, IShapeInplace inplace)
		{
			labelInplaces[shape] = inplace;
			if(baseInplace==null)
				baseInplace =inplace;
		}

		/// <summary>
		/// A removed base is cleared, not replaced by another label's inplace.
		/// </summary>
		private void removeShapeInplace(IShape shape)
		{
			if(baseInplace != null && baseInplace == labelInplaces[shape])
        baseInplace = null;
      
			labelInplaces.Remove(shape);
		}

		public override void dispose()
		{
			if(SourceShapeField != null)
				SourceShapeField.ShapeChanged -= myShapeChangedHandler;
			if(DestinationShapeField != null)
				DestinationShapeField.ShapeChanged -= myShapeChangedHandler;
		}

		public override IList getOuterHandles()
		{
			// For example, four points give a start handle at 0, inner handles at 1 and 2, and an
			// end handle at 3.
			ArrayList l = new ArrayList(myPoints.Count);
      if(StartReroute)
        l.Add(new LazyLinkHandle(this, 0, HANDLE_START_REROUTABLE));
      else
        l.Add(new LazyLinkHandle(this, 0, HANDLE_FIXED));

			for (int i = 1; i < myPoints.Count - 1; i++)
        l.Add(new LazyLinkHandle(this, i, HANDLE_INNER));
			
      if(EndReroute)
        l.Add(new LazyLinkHandle(this, myPoints.Count - 1, HANDLE_END_REROUTABLE));
      else
        l.Add(new LazyLinkHandle(this, myPoints.Count - 1, HANDLE_FIXED));
			
      return l;
		}
        
        public override Rectangle DisplayBox
        {
            get
            {
                Rectangle bounds = Geom.Bounds(this.PointList);
                // Decorations need a segment to orient them, so with fewer than two points only
                // the point bounds count.
                if(pointCount() <= 1)
                    return bounds;

                if(LinkStyle.StartDecoration != null)
                {
                    Point p1 = (Point)PointList[0];
                    Point p2 = (Point)PointList[1];

                    // Decorations get the endpoint first and its neighbour second, as in
                    // paintDecor, so the bounds match the drawn arrow.
                    bounds = Rectangle.Union(bounds,LinkStyle.StartDecoration.getBounds(p1, p2));
                }
                if(LinkStyle.EndDecoration != null)
                {
                    Point p1 = (Point)PointList[pointCount()-1];
                    Point p2 = (Point)PointList[pointCount()-2];

                    bounds = Rectangle.Union(bounds,LinkStyle.EndDecoration.getBounds(p1, p2));
                }
                foreach(IShape ps in LabelShapes)
                    bounds = Rectangle.Union(bounds,ps.DisplayBox);

                return bounds;
            }
        }

		public override Rectangle PaintBox 
		{
			get 
			{
				Rectangle bounds = DisplayBox;
				bounds.Inflate(4,4);

				// Check labels.
				foreach(IShape ps in LabelShapes)
					bounds = Rectangle.Union(bounds,ps.PaintBox);

				return bounds;
			}
		}

		public override bool containsPoint(int x, int y)
		{
			// A link with one point has no segment and can be hit only through its labels.
			for (int i = 0; i < myPoints.Count - 1; i++)
			{
				Point p1 = (Point)myPoints[i];
				Point p2 = (Point)myPoints[i + 1];
				if (Geom.LineContainsPoint(p1, p2, new Point(x, y)))
					return true;
			}
			foreach(ITextShape ts in LabelShapes)
				if(ts.containsPoint(x, y)) 
					return true;

			return false;
		}
		public override void moveBy(Point offset)
		{
		}

		public IList PointList
		{
			get{return this.myPoints;}
		}

		public IEnumerator PointListEnumerator
		{
			get {return myPoints.GetEnumerator();}
		}

		public Point SourcePoint
		{
			get {return (Point)myPoints[0];}
			set
			{
				// The point is appended when the list is empty and otherwise replaced only if it
				// differs, so setting the same point again raises no events.
				if(myPoints.Count==0)
				{
					willChange();
					myPoints.Add(value);
					changed(GEOMETRY_CHANGED);
				}
				else if(!myPoints[0].Equals(value))
				{
					willChange();
					myPoints[0] = value;
					changed(GEOMETRY_CHANGED);
				}
			}
		}

		public Point DestinationPoint
		{
				get {return (Point)myPoints[myPoints.Count-1];}
			set
			{
				// With one point, the value is appended as index 1 instead of overwriting the
				// source point.
				if(myPoints.Count<2)
				{
					willChange();
					myPoints.Add(value);
					changed(GEOMETRY_CHANGED);
				}
				else if(!myPoints[myPoints.Count-1].Equals(value))
				{
					willChange();
					myPoints[myPoints.Count-1] = value;
					changed(GEOMETRY_CHANGED);
				}
			}
		}
	
		/// <summary>
		/// Every point edit runs willChange, then the list change, then changed(GEOMETRY_CHANGED),
		/// which repositions labels and notifies listeners.
		/// </summary>
		public virtual void addPoint(Point p)
		{
			willChange();
			myPoints.Add(p);
			changed(GEOMETRY_CHANGED);
		}

		public virtual void setPointAt(Point p, int index)
		{
			if(!myPoints[index].Equals(p))
			{
				willChange();
				myPoints[index] = p;
				changed(GEOMETRY_CHANGED);
			}
		}

		public virtual void insertPointAt(Point p, int index)
		{
			willChange();
			myPoints.Insert(index,p);
			changed(GEOMETRY_CHANGED);
		}
	
		public virtual void removePointAt(int index)
		{
			willChange();
			myPoints.RemoveAt(index);
			changed(GEOMETRY_CHANGED);
		}

		public void removePoints()
		{
			willChange();
			myPoints.Clear();
			changed(GEOMETRY_CHANGED);
		}

		public virtual Point getPointAt(int index)
		{
			return(Point)myPoints[index];
		}

		public int pointCount()
		{
			return myPoints.Count;
		}

		/// <summary>
		/// Returns the new point's index, or 0 when no segment is hit and nothing is inserted; an
		/// inserted point can never land at 0 because it goes after a segment start. For example, a
		/// hit on segment 2 (points 2 to 3) inserts at index 3.
		/// </summary>
		public virtual int splitSegment(int x, int y)
		{
			int idx = findSegment(x,y);
			if(idx != -1)
				insertPointAt(new Point(x, y), idx+1);
			return idx+1;
		}

		public virtual bool joinSegments(int x, int y)
		{
			// Endpoints are never tested. The first inner point closer than JOIN_THRESHOLD is
			// removed, and at most one point goes per call.
			for(int i = 1; i < myPoints.Count - 1; i++)
			{
				Point p = getPointAt(i);
				if(Geom.Length(x, y, p.X, p.Y) < JOIN_THRESHOLD)
				{
					removePointAt(i);
					return true;
				}
			}
			return false;
		}

		protected override void paintSelf(IDiagramGraphics g)
		{
			Point[] pp = new Point[myPoints.Count];

			for (int i = 0; i < pp.Length; i++)
				pp[i] = (Point)myPoints[i];

            // The pen colour is reset on each paint: black in print mode, otherwise the style
            // colour.
            if((g.Mode&PRINT_MODE) > 0)
                LinkStyle.Pen.Color = Color.Black;
            else
                LinkStyle.Pen.Color = Style.ForegroundColor;
			g.DrawLines(LinkStyle.Pen, pp);

			// Decorations and labels are painted after the line so they appear on top of it.
			paintDecor(g);

			foreach(ITextShape ts in LabelShapes)
				ts.paint(g);
		}

		public IList LabelShapes
		{
			get
			{
				// A new list is built on each call, and the order within one position follows the
				// Hashtable and is not defined.
				ArrayList list = new ArrayList();
				if (_labelPositions != null)
				{
					for (int i = 0; i < _labelPositions.Count; i++)
					{
						Hashtable tbl = (Hashtable)_labelPositions.GetByIndex(i);
						IDictionaryEnumerator dicEnum = tbl.GetEnumerator();
						while (dicEnum.MoveNext())
						{
							ITextShape ts = (ITextShape)dicEnum.Value;
							list.Add(ts);
						}
					}
				}
				return list;
			}
		}

		public virtual void updateLabelPositions()
		{
			if (_labelPositions != null)
			{
                LinkLabelsPositioner.updateLabelPositions(this._labelPositions, this);
			}
		}

		protected virtual void paintDecor(IDiagramGraphics g)
		{
			if (LinkStyle.StartDecoration != null)
			{
				Point p1 = (Point)myPoints[0];
				Point p2 = (Point)myPoints[1];
				LinkStyle.StartDecoration.paint(g, p1, p2, Style.ForegroundColor);
			}
			if (LinkStyle.EndDecoration != null)
			{
				Point p1 = (Point)myPoints[myPoints.Count - 2];
				Point p2 = (Point)myPoints[myPoints.Count - 1];
				LinkStyle.EndDecoration.paint(g, p2, p1, Style.ForegroundColor);
			}
		}

		/// <summary>
		/// Geometry and visible bits are taken over only while this link is Visible. The invisible
		/// bit is always taken over and wins over visible. If no bits end up pending, as with
		/// PICKED alone, changed raises no event.
		/// </summary>
		protected virtual void OnParticipantChanged(IShape shape, int category)
		{
			willChange();
			if(checkCategory(category, GEOMETRY_CHANGED) && Visible)
			{	
				updateEventCategory(GEOMETRY_CHANGED);
			}
			if(checkCategory(category, MARKED_AS_INVISIBLE))
			{
				updateEventCategory(MARKED_AS_INVISIBLE);
			}
			else if(checkCategory(category, MARKED_AS_VISIBLE) && Visible)
			{
				updateEventCategory(MARKED_AS_VISIBLE);
			}
			changed();
    }

		public IShape SourceShape
		{
			get{return SourceShapeField;}
			set
			{
				// The handler is removed from the old end shape first, so a replaced shape stops
				// driving this link.
				if(SourceShapeField != null)
					SourceShapeField.ShapeChanged -= myShapeChangedHandler;

				SourceShapeField = value;
				SourceShapeField.ShapeChanged += myShapeChangedHandler;
			}
		}

		public IShape DestinationShape
		{
			get{return DestinationShapeField;}
			set
			{
				if(DestinationShapeField != null)
					DestinationShapeField.ShapeChanged -= myShapeChangedHandler;

				DestinationShapeField = value;
				DestinationShapeField.ShapeChanged += myShapeChangedHandler;
			}
		}

		public override bool Visible
		{
			// IsDrawn checks both the drawn flag and Visible of each end shape.
			get{ return base.Visible && (SourceShape as Shape).IsDrawn() && (DestinationShape as Shape).IsDrawn();}
		}
		
		public bool StartReroutable
		{
			set{this.StartReroute = value;}
		}
		
		public bool EndReroutable
		{
			set{this.EndReroute = value;}
		}

		protected int findSegment(int x, int y)
		{			
			for(int i = 0; i < myPoints.Count - 1; i++)
			{
				Point p1 = (Point)myPoints[i];
				Point p2 = (Point)myPoints[i + 1];
				if (Geom.LineContainsPoint(p1, p2, new Point(x, y)))
					return i;
			}
			return -1;
		}

		public virtual ITextShape attachLabel(string propertyName, string propertyValue, int position)
		{
			return attachLabel(propertyName, propertyValue, position, null, null);
        }

        public virtual ITextShape attachLabel(string propertyName, string propertyValue, int position, IShapeInplace inplace)
        {
            return attachLabel(propertyName, propertyValue, position, null, inplace);
        }

        public virtual ITextShape attachLabel(string propertyName, string propertyValue, int position, ITextShape newLabelShape)
        {
            return attachLabel(propertyName, propertyValue, position, newLabelShape, null);
        }

        public virtual ITextShape attachLabel(string propertyName, string propertyValue, int position, ITextShape newLabelShape, IShapeInplace inplace)
		{
			ITextShape retval = null;
			willChange();
			// A null or whitespace value removes the label at this position and name, and the
			// method then returns null.
			if (propertyValue == null || propertyValue.Trim().Length == 0)
			{
				// if the value is empty, then delete the label
				removeLabel(propertyName, position);
			}
			else
			{
				// Lookup label.
				if (_labelPositions == null)
				{
					_labelPositions = new SortedList();
				}
				Hashtable tbl = _labelPositions[position] as Hashtable;
				if (tbl == null)
				{
					tbl = new Hashtable();
					_labelPositions[position] = tbl;
				}
                
				retval = tbl[propertyName] as ITextShape;
				// An existing label only gets new text, and a supplied newLabelShape is ignored in
				// that case.
				if (retval != null)
				{
					retval.Text = propertyValue;
				}
                else
                {
                    if (newLabelShape == null)
                    {
                        retval = new TextShape();
                        retval.Style.setDefaultStyle(this.Style, true);
                        retval.Style.BackgroundColor = Color.Transparent;
                    }
                    else
                    {
                        retval = newLabelShape;
                    }
					retval.Text = propertyValue;
					tbl[propertyName] = retval;
				}
                // An inplace is attached only when the label has none yet.
                if(inplace != null && labelInplaces[retval] == null)
                {
                    inplace.Shape = (INodeShape)retval;
                    addShapeInplace(retval,inplace);
                }
			}
			// This is raised for additions, edits and removals alike, so label positions are
			// recomputed each time.
			changed(GEOMETRY_CHANGED);
			return retval;
		}

		private void removeLabel(string propName, int position)
		{
			if (_labelPositions == null)
				return;
			Hashtable propTable = _labelPositions[position] as Hashtable;
			if (propTable == null)
				return;
			if (propTable[propName] != null)
			{
				// This runs before the entry is removed, because the label shape is read from
				// propTable.
				removeShapeInplace(propTable[propName] as IShape);
			}
			propTable.Remove(propName);
			// A position left with no labels is removed, and once no positions are left the list
			// becomes null.
			if (propTable.Count == 0)
			{
				_labelPositions.Remove(position);
			}
			if (_labelPositions.Count == 0)
			{
				_labelPositions = null;
			}
		}

		public override void changed()
		{
			// Labels are repositioned before base.changed runs, because base.changed clears the
			// mask once it fires.
			if ((checkCategory(ShapeEventCategory, GEOMETRY_CHANGED)) && (pointCount() >= 2))
			{
				updateLabelPositions();
			}
			base.changed();
		}

		public virtual void afterSetProperties()
        {
 			TextShape ts = findLabelByPropName("@label");
			if (ts != null)
			{
				if (isHyperlink)
				{
					ts.Style.ForegroundColor = Color.Blue;
				}
				else
				{
					ts.Style.UseDefaultForeColor = true;
				}
			}
        }

		protected TextShape findLabelByPropName(string propName)
		{
			if (_labelPositions != null)
			{
				// Positions are searched in ascending order and the first match wins; only
				// TextShape labels are found.
				for (int i = 0; i < _labelPositions.Count; i++)
				{
					Hashtable propTable = (Hashtable)_labelPositions.GetByIndex(i);
					TextShape retval = propTable[propName] as TextShape;
					if (retval != null)
					{
						return retval;
					}
				}
			}
			return null;
        }


    }
}
