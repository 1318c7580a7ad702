/*
 * Handle on a link shape that stores only a point index and asks the link for that point each time
 * Location is read. It therefore tracks the link's current geometry without keeping its own
 * coordinates. Type is whatever value the caller passed in.
 */
using System;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes;

namespace Elrevia.Together.DiagramBasics.Shapes.Link
{
  public class LazyLinkHandle : AbstractHandle
  {
    int _Index = 0;
    int _Type = 0;
    public LazyLinkHandle(ILinkShape link, int index, int type) : base(link)
    {
      _Index = index;
      _Type = type;
    }

    public override System.Drawing.Point Location
    {
      get
      {
        // The owner is cast to ILinkShape on every read. An owner of any other kind throws
        // InvalidCastException here.
        ILinkShape ls = (ILinkShape)this.Owner;
        return ls.getPointAt(_Index);
      }
    }
    
    public int getIndex()
    {
      return _Index;
    }
    
    public override int  Type
    {
      get
      {
        return _Type;
      }
    }   
  }
}
