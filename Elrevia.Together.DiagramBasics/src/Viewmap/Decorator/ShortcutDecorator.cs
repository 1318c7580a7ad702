/*
 * Marks a top-level element whose reference property Shortcut is "True" with a shortcut icon drawn
 * against the shape's DisplayBox. Its icon's location setters do nothing, like the lock
 * decorator's. Unlike that decorator, isApplicable never returns NotApplicable, so BaseViewmap's
 * pass may enable this decorator but never disables it.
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
	/// <summary> Decorator for shortcut flag ...
	/// </summary>
	public class ShortcutDecorator : IShapeDecorator
	{
		private ShortcutIcon decorationIcon;

		private class ShortcutIconStub : ShortcutIcon
		{
			internal ShortcutIconStub() : base(4, - 8, 9)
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
		public ShortcutDecorator()
		{
			DecorationIcon = new ShortcutIconStub();
		}
		public virtual DecoratorApplicability isApplicable(IDiagramElement diagel)
		{
			// Any other case, a non-top-level element or a Shortcut value other than exactly
			// "True", gives Inapplicable and leaves the decorator's current state untouched.
			if (DEUtil.isTopLevelElement(diagel) && System.Boolean.TrueString.Equals(diagel.getReferenceProperty("Shortcut")))
			{
				return DecoratorApplicability.Applicable;
			}
			return DecoratorApplicability.Inapplicable;
		}
		
		public virtual void  paint(IShape shape, IDiagramGraphics g)
		{
			DecorationIcon.paint(g, shape.DisplayBox);
		}
		
		public virtual System.Drawing.Rectangle getBounds(IShape shape)
		{
			return System.Drawing.Rectangle.Round(DecorationIcon.getBounds(shape.DisplayBox));
		}
		
		protected ShortcutIcon DecorationIcon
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
