// Stands in for the platform's graphics artifacts: extra marks a shape hands the diagram to paint
// over it (IShape.getGraphicsArtifacts).
namespace Elrevia.Together.OpenAPI3.Diagram.Shape
{
	public partial interface IGraphicsArtifact
	{
		void paint(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g);
	}
}
