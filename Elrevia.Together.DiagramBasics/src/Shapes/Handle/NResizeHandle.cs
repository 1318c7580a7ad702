/*
 * Resize handle of type 1, which is N, the first entry in the clockwise numbering that ends at
 * NW=8.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes;
using Elrevia.Together.DiagramBasics.Util;

namespace Elrevia.Together.DiagramBasics.Shapes.Handle
{
  public partial class NResizeHandle : ResizeHandle 
  {
    public NResizeHandle(INodeShape owner,PointF loc) : base(owner,loc) 
    {}
    public NResizeHandle(INodeShape owner, IHandleLocator loc) : base(owner, loc)
    {}
    /// <summary>
    /// ResizeHandleKit places this handle with RelativeLocator.N, at the midpoint of the top edge.
    /// </summary>
    public override int Type
    {
      get
      {
        return 1;
      }
    }
  }
}
