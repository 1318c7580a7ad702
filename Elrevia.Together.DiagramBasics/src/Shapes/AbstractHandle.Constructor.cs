using Elrevia.Together.OpenAPI3.Diagram.Shape;
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes
{
  public abstract partial class AbstractHandle
  {
    /// <summary>
    /// A handle starts enabled, with the standard handle size.
    /// </summary>
    protected AbstractHandle(IShape owner)
    {
      this.ownerShape = owner;
      this._isEnabled = true;
      this.Size = new Size(HANDLESIZE, HANDLESIZE);
    }
  }
}
