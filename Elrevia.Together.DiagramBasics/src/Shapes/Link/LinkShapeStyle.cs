using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using System.Drawing.Drawing2D;

namespace Elrevia.Together.DiagramBasics.Shapes.Link
{
  /// <summary>
  /// implementation of a link shape style.
  /// </summary>
  public class LinkShapeStyle : ILinkShapeStyle
  {
    /// <summary>id of no decoration on the lines end</summary>
    public const String POINTER_NONE = "pointer_none";
    /// <summary>id of an arrow</summary>
    public const String POINTER_ARROW = "pointer_arrow";
    /// <summary>id of a rhomb</summary>
    public const String POINTER_RHOMB = "pointer_rhomb";
    /// <summary>id of a filled rhomb</summary>
    public const String POINTER_FILLEDRHOMB = "pointer_filledrhomb";
    /// <summary>id of a triangle</summary>
    public const String POINTER_TRIANGLE =  "pointer_triangle";
    /// <summary>id of a filled triangle</summary>
    public const String POINTER_FILLEDTRIANGLE = "pointer_filledtriangle";
    /// <summary> id of solid line</summary>
    public const String LINESTYLE_SOLID = "linestyle_solid";
    /// <summary> id of dashed line</summary>
    public const String LINESTYLE_DASHED = "linestyle_dashed";
    /// <summary>property id used for start arrow type</summary>
    public const String STARTARROW = "linkprops_start_arrow";
    /// <summary>property id used for end arrow type</summary>
    public const String ENDARROW = "linkprops_end_arrow";
    /// <summary>property id used for line color</summary>
    public const String LINECOLOR = "linkprops_linecolor";
    /// <summary>property id used for line style</summary>
    public const String LINESTYLE = "linkprops_linestyle";

    /// <summary>event</summary>
    public event StyleChangedHandler StyleChanged;

    private ILinkDecoration start = null;
    private ILinkDecoration end = null;
    private Pen pen = null;

    /// <summary>
    /// a constructor
    /// </summary>
    public LinkShapeStyle()
    {
      // A new style draws a solid black line and has no decorations at either end.
      this.pen = new Pen( Color.Black );
      this.pen.DashStyle = DashStyle.Solid;
    }

    /// <summary> access to the decoration on the lines starting point </summary>
    public ILinkDecoration StartDecoration
    {
      get { return start; }
      set
      {
        // The check is by reference, so assigning the decoration already held raises no event.
        if ( start != value )
        {
          start = value;
          fireStyleChanged();
        }
      }
    }

    /// <summary> convenience method to directly set the decoration used at the start of the line 
    /// on the default types </summary> 
    public void setStartDecoration( String id )
    {
      // This raises StyleChanged even when the id gives the same decoration. When the decoration
      // does change, listeners are notified twice: once by the property setter and once here.
      StartDecoration = createPointer( id );
      this.fireStyleChanged();
    }

    /// <summary> convenience method to directly set the decoration used at the end of the line 
    /// on the default types </summary> 
    public void setEndDecoration( String id )
    {
      // Like setStartDecoration, this always fires at least once, and twice when the end
      // decoration changes.
      EndDecoration = createPointer(id);
      this.fireStyleChanged();
    }

    /// <summary> access to the decoration on the lines ending point </summary>
    public ILinkDecoration EndDecoration
    {
      get { return end; }
      set
      {
        if ( end != value )
        {
          end = value;
          fireStyleChanged();
        }
      }
    }

    /// <summary> access to the dash style of the line </summary>
    public DashStyle LineStyle
    {
      get { return pen.DashStyle; }
      set
      {
        // Assigning the dash style that is already set leaves the pen and its listeners untouched.
        if ( pen.DashStyle != value )
        {
          pen.DashStyle = value;
          // A Custom style gets a fixed pattern of 12 on and 6 off. GDI+ measures these in
          // multiples of the pen width, so a 2 px pen gives 24 on and 12 off.
          if ( pen.DashStyle == DashStyle.Custom )
            pen.DashPattern = new float[] { 12.0f, 6.0f };
          fireStyleChanged();
        }
      }
    }

    /// <summary> access to a pen, that should be used when painting the link shape </summary>
    public Pen Pen
    {
      get { return pen; }
    }

    /// <summary>fires an style changed event</summary>
    protected void fireStyleChanged()
    {
      // Without subscribers this does nothing.
      if ( this.StyleChanged != null )
        this.StyleChanged();
    }

    /// <summary> get a default shape style (prototype) </summary>
    public static ILinkShapeStyle DefaultLinkStyle
    {
      // Each access builds a fresh instance, so changing the returned style never affects another
      // caller's default.
      get { return new LinkShapeStyle(); }
    }


    /// <summary>
    /// creates a pointer, that is a decoration, which is drawn on the lines start or end.
    /// null is returned, when id is unknown or denotes no decoration.
    /// </summary>
    public ILinkDecoration createPointer(String id)
    {
      ILinkDecoration result = null;
      // A null id matches no case, so null is returned for it, for POINTER_NONE and for any
      // unknown id.
      switch (id)
      {
        case POINTER_NONE:
          break;
        case POINTER_ARROW:
          result = new ArrowDecor(0.4, 12, 2); 
          break;
        case POINTER_RHOMB:
          // Rhomb and filled rhomb use the same geometry and differ only in the fill flag.
          // Triangle and filled triangle follow the same pattern.
          result = new ArrowDecor(0.4, 10, 18);
          break;
        case POINTER_TRIANGLE:
          result = new ArrowDecor(0.4, 12, 9);
          break;
        case POINTER_FILLEDRHOMB:
          result = new ArrowDecor(0.4, 10, 18); result.setFilled(true); 
          break;
        case POINTER_FILLEDTRIANGLE:
          result = new ArrowDecor(0.4, 12, 9); result.setFilled(true); 
          break;
        
      }
      return result;
    }

  }
}
