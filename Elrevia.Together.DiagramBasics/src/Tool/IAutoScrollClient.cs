/*
 * A client exposes its diagram view and last point, and receives a scroll's location and delta.
 */
namespace Elrevia.Together.DiagramBasics.Tool
{
  using System.Drawing;
  using Elrevia.Together.OpenAPI3.Diagram;

  public interface IAutoScrollClient
  {
    IDiagramView DiagramView { get; set; }
    Point LastPoint { get; set; }
    void OnScroll(Point location, Point delta);
  }
}
