/*
 * Resize handle of type 6, which is SW in the clockwise numbering from N=1 to NW=8.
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
  public partial class SWResizeHandle  : ResizeHandle 
  {
    public SWResizeHandle(INodeShape owner,PointF loc) : base(owner,loc) 
    {}
    public SWResizeHandle(INodeShape owner, IHandleLocator loc) : base(owner, loc)
    {}
    /// <summary>
    /// ResizeHandleKit places this handle with RelativeLocator.SW, at the bottom-left corner of the
    /// node bounds.
    /// </summary>
    public override int Type
    {
      get
      {
        return 6;
      }
    }
  }
}
