/*
 * Draws a synchronization bar as a thin bar whose orientation follows its size. The longer side
 * keeps the requested length and the other side is forced to 10 pixels. The orientation is stored
 * in _kind, which the constructor sets through Kind before its first Size assignment, because a
 * square size falls back to the stored orientation.
 */
using System;

using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Styles;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using System.Drawing;

namespace Elrevia.Together.DiagramStateChart.Shapes
{
  /**
   * This shape is used for Fork/Join element in diagram.
   */
  public class SyncBarShape : TopShape
  {
    /**
     * Vertical.
     */
    public const int VERTICAL = 0;

    /**
     * Horizontal.
     */
    public const int HORIZONTAL = 1;

    /**
     * Constructor
     *
     */
    public SyncBarShape()
      : this(VERTICAL)
    {
    }

    private Int32 _kind = 0;

    /**
     * Constructor
     * 
     * @param newKind orientation Can be <code>VERTICAL</code> or <code>HORIZONTAL</code>
     */
    public SyncBarShape(Int32 newKind)
      : base()
    {
        Kind = newKind;
        this.setMinimumSize(new Size(10, 10));
        this.setPreferredSize(new Size(100, 100));
        this.Size = new Size(100, 100);
    }

    /**
     * Sets size.
     * 
     * @param o new value of this element size
     */
    public override System.Drawing.Size Size
    {
      set
      {
        // For example, 200 by 40 becomes 200 by 10 and horizontal, and 40 by 200 becomes 10 by 200
        // and vertical. The constructor's 100 by 100 becomes 10 by 100 for a vertical bar.
        if (value.Width > value.Height)
        {
          base.Size = new Size(value.Width, 10);
          this._kind = HORIZONTAL;
          return;
        }
        if (value.Width < value.Height)
        {
          base.Size = new Size(10, value.Height);
          this._kind = VERTICAL;
          return;
        }
        if (_kind == HORIZONTAL)
        {
          base.Size = new Size(value.Width, 10);
          return;
        }
        if (_kind == VERTICAL)
        {
          base.Size = new Size(10, value.Height);
          return;
        }
      }
    }

    /**
     * Returns the orientation.
     * 
     * @return orientation;
     */
    public Int32 Kind
    {
        get
        {
            return _kind;
        }

      set
      {
        // isValidKind either returns true or throws ArgumentException, so an invalid value never
        // reaches _kind. Setting Kind alone does not resize the bar.
        if (isValidKind(value))
        {
          this._kind = value;
        }
      }
    }

    private Boolean isValidKind(Int32 aKind)
    {
      if (aKind != VERTICAL && aKind != HORIZONTAL)
      {
        throw new ArgumentException("Kind must be VERTICAL or HORIZONTAL", "Kind");
      }
      return true;
    }
  }
}
