using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{
	/// <summary>
	/// Summary description for TransparentFigure.
	/// </summary>
	public class TransparentFigure : AbstractFigure
	{
	}
}
