/*
 * Abstract base for diagram shapes that keeps state flags, a style, inplaces and decorators, and
 * reports changes through events. A change is recorded by OR-ing a bit into ShapeEventCategory
 * through updateEventCategory. changed() then passes the mask to fireShapeChanged, which raises
 * ShapeChanged only when events are unlocked and some bit is pending, clearing the mask first. The
 * Selected, Visible and Style setters mark a bit and then call changed, so a subclass that
 * overrides changed() sees the bits before they are cleared. Subclasses supply paintSelf, which
 * paint calls, and moveBy.
 */
namespace Elrevia.Together.DiagramBasics.Shapes
{
  using System;
  using System.Collections;
  using System.Drawing;

  using Elrevia.Together.DiagramBasics.Shapes.Styles;
  using Elrevia.Together.OpenAPI3.Diagram;
  using Elrevia.Together.OpenAPI3.Diagram.Shape;

  public abstract class Shape: IShape
  {
    /// <summary>
    /// REQUEST_SHOW is a request code for ShapeRequested, and the GETBOUNDS values are getBounds
    /// modes. The rest are event category bits, with NOT_MARKED meaning none are pending.
    /// </summary>
    private const int REQUEST_SHOW = 1;
    private const int GETBOUNDS_INCLUSIVE = 0;
    private const int GETBOUNDS_EXACT = 1;
    private const int NOT_MARKED = 0;
    private const int PICKED = 4;
    private const int MARKED_AS_VISIBLE = 64;
    private const int MARKED_AS_INVISIBLE = 128;

    Hashtable shapeInplaces = new Hashtable();
    IShapeInplace shapeInplace = null;
    /// <summary>
    /// Static fields initialise in textual order, so MAX_SIZE is built from the two values as they
    /// stand at that point; changing them later does not change MAX_SIZE.
    /// </summary>
    public static int MAX_SIZE_W = 30000;
    public static int MAX_SIZE_H = 30000;
    public static Size MAX_SIZE = new Size(MAX_SIZE_W,MAX_SIZE_H);
    private bool myUserSize =false;
    
    protected Shape()
    {
    }

    public event ShapeChangeHandler ShapeChanged;
    public event ShapeChangeHandler ShapeWillChange;
    public event ShapeChangeHandler SubShapeChanged;
    public event ShapeDisposeHandler ShapeDisposed;
    public event ShapeRequestHandler ShapeRequested;
	/// <summary>
	/// VisibleBounds reports Empty while the shape is not Visible, and the default containsPoint
	/// tests it, so a hidden shape is never hit.
	/// </summary>
	private Rectangle visibleBounds = Rectangle.Empty;
		
    /// <summary>
    /// Events start locked, so ShapeChanged, ShapeWillChange and SubShapeChanged stay silent until
    /// this is cleared, while category bits keep accumulating. ShapeDisposed and ShapeRequested are
    /// not gated by it.
    /// </summary>
    private bool myEventsLocked = true;
    private IShapeStyle style = new AbstractShapeStyle();
    private bool selected = false;
    private bool visible = true; 
    private bool movable = false;
    private bool resizable = false;
    private bool connectable = false;
    private bool drawn = true;
    private bool inFront = false;
    private int myID = -1;
    private int myEventCategory = 0;
    private int mySubShapeEventCategory = 0;

    public int ID{get{return myID;} set{myID = value;}}

    public bool InFront 
    {
      get { return inFront ;}
      set {inFront = value;}
    }

    /// <summary>
    /// Listeners of ShapeRequested receive REQUEST_SHOW; nothing happens if there are none.
    /// </summary>
    public void ensureShown()
    {
      sendRequest(REQUEST_SHOW);
    }

    public virtual void paint(IDiagramGraphics g)
    {
      paintSelf(g);
    }
    
    public virtual void paintHighlightBorder(IDiagramGraphics g, Rectangle bounds)
    {
    }
    
    public virtual Rectangle getHighlightBounds(Rectangle bounds)
    {
    	return bounds;
    }

    /// <summary>
    /// The table is created on first use. A decorator disabled with false stays as a key, so
    /// getDecorators returns it too, and getDecorators returns null before any call.
    /// </summary>
    public virtual void enableDecorator(IShapeDecorator decorator, bool enable)
    {
      if(Decorators == null)
        Decorators = new Hashtable();
      Decorators[decorator] = enable;
    }

    public ICollection getDecorators()
    {
      if(Decorators != null)
        return Decorators.Keys;
      else
        return null;
    }

    public bool EventsLocked
    {
      get {return this.myEventsLocked;}
      set {this.myEventsLocked = value;}
    }

		public virtual Rectangle DisplayBox 
		{
      get { return  Rectangle.Empty ;}
		}


		public virtual Rectangle VisibleBounds
		{ 
			get 
			{ 
				if(!Visible) 
					return Rectangle.Empty; 
				return this.visibleBounds;
			} 
			set {this.visibleBounds = value;}
		}
		
		public virtual Rectangle PaintBox 
		{
      get { return DisplayBox;}
		}

    /// <summary>
    /// INCLUSIVE gives PaintBox; EXACT and any other mode give DisplayBox.
    /// </summary>
    public virtual Rectangle getBounds(int mode)
    {
    	Rectangle retval = DisplayBox;

			switch (mode)
			{
				case GETBOUNDS_INCLUSIVE:
					retval = this.PaintBox;
					break;
				case GETBOUNDS_EXACT:
					break;
			}
			return retval;
    }

    public virtual void changed()
    {
      fireShapeChanged(this,ShapeEventCategory);
    }

    /// <summary>
    /// Bits OR together until a change fires. For example, PICKED (4) then MARKED_AS_VISIBLE (64)
    /// while locked leave 68, which is delivered whole at the first unlocked change.
    /// </summary>
    public virtual void changed(int eventCategory)
    {
      updateEventCategory(eventCategory);
      changed();
    }


    public virtual void willChange()
    {
    }

    public virtual bool contains(Rectangle box)
    {
      return DisplayBox.Contains(box);
    }

    public virtual bool containsPoint(int x, int y)
    {
      return VisibleBounds.Contains(x,y);
    }


    public virtual bool intersects(Rectangle box)
    {
      // A box with no width or height is treated as intersecting every shape.
      if(box.Width <=0 || box.Height <=0)
        return true;
      return PaintBox.IntersectsWith(box);
    }

    public virtual bool isInside(Rectangle box)
    {
      return box.Contains(DisplayBox);
    }

    public virtual void dispose()
    {
      fireShapeDisposed();
    }

    public virtual IList getOuterHandles()
    {
      return null;
    }

    public virtual IList getGraphicsArtifacts()
    {
      return null;
    }

    public virtual IShapeStyle Style
    {
      get { return this.style;}
      // Subscribes to the new style's changes and repaints at once. The previous style's handler
      // is removed first.
      set { if(style != null) style.StyleChanged -= new StyleChangedHandler(styleChanged);style = value;style.StyleChanged += new StyleChangedHandler(styleChanged);styleChanged();}
    }

    public virtual bool Selected
    {
      get { return this.selected;}
      set
      {
        // Only a real change marks PICKED and notifies listeners.
        if(selected != value)
        {
          this.selected = value;
          changed(PICKED);
        }
      }
    }

    public virtual bool Visible
    {
      get {return this.visible;}
      set
      {
        // The field is used here, so a subclass's Visible getter does not affect which bit is
        // marked.
        if(value != this.visible)
        {
          this.visible = value;

          if(visible)
            updateEventCategory(MARKED_AS_VISIBLE);
          else
            updateEventCategory(MARKED_AS_INVISIBLE);
          changed();
        }
      }
    }

    public bool Movable
    {
      get {return this.movable;}
      set {this.movable = value;}
    }

    public bool Resizable
    {
      get {return this.resizable;}
      set {this.resizable = value;}
    }

    public bool Connectable
    {
      get {return this.connectable;}
      set {this.connectable = value;}
    }

    internal bool IsDrawn()
    {
      // Visible is virtual, so a subclass's own rule, such as a link's checks on its end shapes,
      // applies here too.
      return drawn && Visible;
    }

    internal void SetDrawn(bool val)
    {
      if(drawn != val)
      {
        drawn = val;
        if(drawn)
          updateEventCategory(MARKED_AS_VISIBLE);
        else
          updateEventCategory(MARKED_AS_INVISIBLE);
        // Events are locked around the DrawnChanged hook, so subclass updates made there raise
        // nothing by themselves. The caller's lock state is then restored, and a single changed()
        // reports the drawn bit together with anything the hook marked.
        bool eventsLocked = EventsLocked;
        this.EventsLocked = true;
        DrawnChanged(val);
        this.EventsLocked = eventsLocked;
        changed();
      }
    }

    protected virtual void DrawnChanged(bool val)
    {
    }

    public virtual bool UserSize
    {
      get { return this.myUserSize; }
      set { this.myUserSize = value; }
    }

    public void resetEventCategory()
    {
      ShapeEventCategory = NOT_MARKED;
    }

    public virtual Point getConnectionPoint(Point fromPoint)
    {
      return fromPoint;
    }

    public virtual void traverse(IShapeOperator oper, bool withoutElements)
    {
      oper.execute(this);
    }

    public virtual IShapeInplace[] ShapeInplaces
    {
      get
      {
        IShapeInplace[] inplaces = new IShapeInplace[shapeInplaces.Count];
        shapeInplaces.Values.CopyTo(inplaces,0);
        return inplaces;
      }
    }

    public virtual IShapeInplace BaseShapeInplace
    {
      get
      {
        IShapeInplace inplace = shapeInplace;
        return inplace;
      }
    }

    /// <summary>
    /// The first inplace becomes the base, and later ones replace it only when they edit the same
    /// shape as the current base. Entries are keyed by inplace.Shape, so each shape holds one
    /// inplace.
    /// </summary>
    public virtual void addShapeInplace(IShapeInplace inplace)
    {
      if(shapeInplaces.Count==0 || shapeInplace.Shape == inplace.Shape)
      {
        shapeInplace = inplace;
      }
      shapeInplaces[inplace.Shape] = inplace;
    }

    protected void fireShapeChanged(IShape source, int category)
    {
      // Both masks are cleared before handlers run, so changes a handler makes start from an empty
      // mask. The handler still receives the mask that the caller read.
      if(ShapeChanged !=null && !EventsLocked && ShapeEventCategory != NOT_MARKED)
      {
        ShapeEventCategory = NOT_MARKED;
        SubShapeEventCategory = NOT_MARKED;
        ShapeChanged(source, category);
      }
    }

    protected void fireShapeWillChange(IShape source, int category)
    {
      if(ShapeWillChange != null && !EventsLocked)
        ShapeWillChange(source,category);
    }

    protected void fireSubShapeChanged(IShape source, int category)
    {
      if(SubShapeChanged != null && !EventsLocked && SubShapeEventCategory != NOT_MARKED)
      {
        SubShapeEventCategory = NOT_MARKED;
        SubShapeChanged(source,category);
      }
    }

    protected void fireShapeDisposed()
    {
      if(ShapeDisposed != null)
        ShapeDisposed(this);
    }

    protected int ShapeEventCategory
    {
      get { return this.myEventCategory; }
      set { myEventCategory = value; }
    }

    protected int SubShapeEventCategory
    {
      get { return mySubShapeEventCategory;}
      set { mySubShapeEventCategory = value;}
    }

    protected virtual void updateEventCategory(int category)
    {
      ShapeEventCategory |= category;
    }

    protected void updateSubShapeEventCategory(int category)
    {
      SubShapeEventCategory |= category;
    }

    /// <summary>
    /// Returns true when the two values share any bit.
    /// </summary>
    protected bool checkCategory(int category, int categories)
    {
      return (category & categories) > 0;
    }

    public virtual IEnumerator ShapeInplaceEnumerator
    {
      // This always returns an empty enumerator.
      get{ return new ArrayList().GetEnumerator();}
    }

    protected virtual void styleChanged()
    {
      // PICKED alone carries no geometry bits, so a style change does not by itself make a
      // LinkShape reposition its labels.
      changed(PICKED);
    }

    protected void sendRequest(int request)
    {
      if(ShapeRequested != null)
        ShapeRequested(this,request);
    }

    /// <summary>
    /// Forwards a request with another shape as its source.
    /// </summary>
    protected void resendRequest(IShape shape, int request)
    {
      if(ShapeRequested != null)
        ShapeRequested(shape, request);
    }

    protected Hashtable Decorators
    {
      get{return this.decorators;}
      set{ decorators = value;}
    }

    private Hashtable decorators = null;

    public abstract void moveBy(Point offset);
    protected abstract void paintSelf(IDiagramGraphics g);
  }
}
