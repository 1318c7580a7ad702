/*
 * Static helpers that convert between unzoomed coordinates and zoomed display coordinates by
 * multiplying by, or dividing by, a scale factor. Each composite overload (point, size, rectangle,
 * array) applies the scalar overload of the same family to every component. Three families differ
 * only in how the product is made integral: scale keeps it as float, roundScale rounds to nearest,
 * and ceilScale rounds up, while unscale divides and rounds to nearest. The class holds no state,
 * and the Font, Pen and event overloads each return a newly built object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elrevia.Together.DiagramBasics.Util
{
	/// <summary> Helper class for zooming ...
	/// </summary>
	public class ZoomHelper
	{
		public static int unscale(int x, float myScale)
		{
			// The int is divided as a float and then rounded with Math.Round's round-half-to-even
			// rule, so unscale(5, 2f) yields 2.5 and returns 2, while unscale(7, 2f) yields 3.5
			// and returns 4.
			return (int)Math.Round((double)(x / myScale));
		}

		public static Point unscale(Point toScale, float myScale)
		{
			return new Point(unscale(toScale.X, myScale), unscale(toScale.Y, myScale));
		}

		public static Size unscale(Size toScale, float myScale)
		{
			return new Size(unscale(toScale.Width, myScale), unscale(toScale.Height, myScale));
		}

		public static Rectangle unscale(Rectangle toScale, float myScale)
		{
			return new Rectangle(unscale(toScale.X, myScale), unscale(toScale.Y, myScale), 
				unscale(toScale.Width, myScale), unscale(toScale.Height, myScale));
		}

		public static int roundScale(int x, float myScale)
		{
			// Halves round to the even neighbour, so roundScale(3, 1.5f) gives 4.5 and returns 4,
			// and roundScale(5, 1.5f) gives 7.5 and returns 8.
			return (int)Math.Round((double)(x * myScale));
		}

		public static int roundScale(float x, float myScale)
		{
			return (int)Math.Round((double)(x * myScale));
		}

		public static int ceilScale(int x, float myScale)
		{
			// Any fractional part rounds up, so ceilScale(3, 1.5f) gives 4.5 and returns 5.
			return (int)Math.Ceiling((double)(x * myScale));
		}

		public static float scale(int x, float myScale)
		{
			return x * myScale;
		}

		public static float scale(float x, float myScale)
		{
			return x * myScale;
		}

		public static Point roundScale(Point toScale, float myScale)
		{
			return new Point(roundScale(toScale.X, myScale), roundScale(toScale.Y, myScale));
		}

		public static Point ceilScale(Point toScale, float myScale)
		{
			return new Point(ceilScale(toScale.X, myScale), ceilScale(toScale.Y, myScale));
		}

		public static PointF scale(Point toScale, float myScale)
		{
			return new PointF(scale(toScale.X, myScale), scale(toScale.Y, myScale));
		}

		public static PointF scale(PointF toScale, float myScale)
		{
			return new PointF(scale(toScale.X, myScale), scale(toScale.Y, myScale));
		}

		public static Size roundScale(Size toScale, float myScale)
		{
			return new Size(roundScale(toScale.Width, myScale), roundScale(toScale.Height, myScale));
		}

		public static Size ceilScale(Size toScale, float myScale)
		{
			return new Size(ceilScale(toScale.Width, myScale), ceilScale(toScale.Height, myScale));
		}

		public static SizeF scale(Size toScale, float myScale)
		{
			return new SizeF(scale(toScale.Width, myScale), scale(toScale.Height, myScale));
		}

		public static SizeF scale(SizeF toScale, float myScale)
		{
			return new SizeF(scale(toScale.Width, myScale), scale(toScale.Height, myScale));
		}

		public static Rectangle roundScale(Rectangle rect, float myScale)
		{
			return new Rectangle(roundScale(rect.X, myScale), roundScale(rect.Y, myScale), roundScale(rect.Width, myScale), roundScale(rect.Height, myScale));
		}

		public static Rectangle roundScale(RectangleF rect, float myScale)
		{
			return new Rectangle(roundScale(rect.X, myScale), roundScale(rect.Y, myScale), roundScale(rect.Width, myScale), roundScale(rect.Height, myScale));
		}

		public static Rectangle ceilScale(Rectangle rect, float myScale)
		{
			// Only width and height are rounded up; X and Y are rounded to nearest. The rectangle
			// (3, 3, 3, 3) at scale 1.5 therefore becomes (4, 4, 5, 5).
			return new Rectangle(roundScale(rect.X, myScale), roundScale(rect.Y, myScale), ceilScale(rect.Width, myScale), ceilScale(rect.Height, myScale));
		}

		public static RectangleF scale(Rectangle rect, float myScale)
		{
			return new RectangleF(scale(rect.X, myScale), scale(rect.Y, myScale), scale(rect.Width, myScale), scale(rect.Height, myScale));
		}

		public static RectangleF scale(RectangleF rect, float myScale)
		{
			return new RectangleF(scale(rect.X, myScale), scale(rect.Y, myScale), scale(rect.Width, myScale), scale(rect.Height, myScale));
		}

		public static PointF[] scale(Point[] toScale, float myScale)
		{
			// The result has the same length as the input, so an empty array gives an empty array.
			PointF[] scaleResult = new PointF[toScale.Length];
			for (int i = 0; i < toScale.Length; i++)
			{
				scaleResult[i] = scale(toScale[i], myScale);
			}
			return scaleResult;
		}

		public static PointF[] scale(PointF[] toScale, float myScale)
		{
			PointF[] scaleResult = new PointF[toScale.Length];
			for (int i = 0; i < toScale.Length; i++)
			{
				scaleResult[i] = scale(toScale[i], myScale);
			}
			return scaleResult;
		}

		public static Font scale(Font toScale, float myScale)
		{
			// The result keeps the unit of the source font, so its Size is scaled in that unit.
			return new Font(toScale.Name, scale(toScale.Size, myScale), toScale.Style, toScale.Unit);
		}

		public static Pen scale(Pen toScale, float myScale)
		{
			// The width is kept at no less than 1, so a pen of width 1 at scale 0.5 would compute
			// 0.5 but is created with width 1.
			float scaledWidth = scale(toScale.Width, myScale);
			if (scaledWidth < 1.0f)
			{
				scaledWidth = 1.0f;
			}
			Pen scaleResult = new Pen(toScale.Color, scaledWidth);
			// Of the source pen, only its color, scaled width and any non-solid dash settings
			// carry over to the new pen.
			if (toScale.DashStyle != System.Drawing.Drawing2D.DashStyle.Solid)
			{
				scaleResult.DashStyle = toScale.DashStyle;
				scaleResult.DashPattern = toScale.DashPattern;
			}
			return scaleResult;
		}

		public static MouseEventArgs scale(MouseEventArgs toScale, float myScale)
		{
			// Despite the name, the coordinates are divided by the scale, turning display
			// positions back into unzoomed ones. At scale 2, X = 200 becomes 100. Button, clicks
			// and delta pass through unchanged.
			return new MouseEventArgs(toScale.Button, toScale.Clicks, unscale(toScale.X, myScale), unscale(toScale.Y, myScale), toScale.Delta);
		}

		public static DragEventArgs scale(DragEventArgs toScale, float myScale)
		{
			// As with mouse events, X and Y are divided by the scale, while data, key state and
			// both effects are copied unchanged.
			return new DragEventArgs(toScale.Data, toScale.KeyState, unscale(toScale.X, myScale), unscale(toScale.Y, myScale), toScale.AllowedEffect, toScale.Effect);
		}
	}
}
