/*
 * A decorator that never takes part: isApplicable always returns Inapplicable, so the viewmap's
 * decorator pass leaves it unchanged, paint draws nothing, and getBounds is empty.
 */
using System.Drawing;

using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Viewmap.Decorator
{
	/// <summary> Decorator w/o any decoration...
	/// </summary>
	public class NoDecorator : IShapeDecorator
	{
		public NoDecorator()
		{
		}
		public DecoratorApplicability isApplicable(IDiagramElement diagel)
		{
			return DecoratorApplicability.Inapplicable;
		}
		
		public void  paint(IShape shape, IDiagramGraphics g)
		{
		}
		
		public System.Drawing.Rectangle getBounds(IShape shape)
		{
			return System.Drawing.Rectangle.Empty;
		}
	}
}
