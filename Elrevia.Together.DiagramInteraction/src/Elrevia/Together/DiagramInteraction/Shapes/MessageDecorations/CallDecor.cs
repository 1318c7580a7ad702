/*
 * Arrow decoration that only supplies ArrowDecor with the values 0.25, 14 and 12.
 */
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Link;

namespace Elrevia.Together.DiagramInteraction.Shapes.MessageDecorations
{
	public class CallDecor: ArrowDecor
	{
		public CallDecor() : base(0.25, 14, 12)
		{
		}
	}
}
