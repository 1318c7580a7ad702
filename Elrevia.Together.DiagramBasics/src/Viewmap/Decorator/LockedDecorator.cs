/*
 * Marks a top-level diagram element with a lock icon when the element, or the root node of its
 * diagram, has its ReadOnly property set to true. isApplicable answers Applicable, NotApplicable
 * or Inapplicable. paint and getBounds both pass the shape's DisplayBox to the single icon created
 * in the constructor.
 */
using System;
using System.Drawing;

using Elrevia.Together.DiagramBasics.Shapes.Icons;
using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Viewmap.Decorator
{
	/// <summary> Decorator for readonly flag ...
	/// </summary>
	public class LockedDecorator : IShapeDecorator
	{
		private LockedIcon decorationIcon;

		/// <summary>
		/// The icon's location setters are overridden with empty bodies, so any assignment to
		/// AbsLocation or RelLocation has no effect on it.
		/// </summary>
		private class LockedIconStub : LockedIcon
		{
			internal LockedIconStub() : base(- 16, - 8, 12)
			{
				
			}
			
			public override PointF AbsLocation
			{
				set
				{
				}
				
			}
			public override PointF RelLocation
			{
				set
				{
				}
				
			}
		}
		public LockedDecorator()
		{
			DecorationIcon = new LockedIconStub();
		}
		public DecoratorApplicability isApplicable(IDiagramElement diagel)
		{
			if (DEUtil.isTopLevelElement(diagel))
			{
				// The comparison is an exact, case-sensitive match with "True", so a value of
				// "true" or a null property does not count.
				if (System.Boolean.TrueString.Equals(diagel.getEntityProperty("ReadOnly")) || System.Boolean.TrueString.Equals(diagel.Diagram.RootDiagramNode.getEntityProperty("ReadOnly")))
				{
					return DecoratorApplicability.Applicable;
				}
				return DecoratorApplicability.NotApplicable;
			}
			// For inner elements the result is Inapplicable, which BaseViewmap's decorator pass
			// treats as neither enable nor disable.
			return DecoratorApplicability.Inapplicable;
		}
		
		public void  paint(IShape shape, IDiagramGraphics g)
		{
			DecorationIcon.paint(g, shape.DisplayBox);
		}
		
		public System.Drawing.Rectangle getBounds(IShape shape)
		{
			// The icon's float bounds are rounded to the nearest integer rectangle.
			return System.Drawing.Rectangle.Round(DecorationIcon.getBounds(shape.DisplayBox));
		}
		
		protected LockedIcon DecorationIcon
		{
			get
			{
				return this.decorationIcon;
			}
			set
			{
				this.decorationIcon = value;
			}
			
		}
	}
}
