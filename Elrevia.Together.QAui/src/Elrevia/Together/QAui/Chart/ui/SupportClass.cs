/*
 * Collects static helpers in the style of java.awt for fonts, graphics paths, rectangles and
 * per-Graphics drawing state. GetAscent and GetTextSize measure text, and RectangleSupport grows
 * or resets rectangles passed by reference. GraphicsManager keeps one property record per Graphics
 * object in a shared table; any setter creates the record when it is missing, and every getter
 * returns defaults until one exists. SupportClass, RectangleSupport and GraphicsManager have
 * private constructors and are used through their static members.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
namespace Elrevia.Together.QAui.Chart.ui{
	/// <summary>
	/// Converts several java.awt.Font methods not present in System.Drawing.Font
	/// </summary>
	internal class SupportClass
	{
		/*Support class*/

		private SupportClass()
		{
		}

		/// <summary>
		/// Scales the family's design ascent to the font size as size × cell ascent / em height.
		/// The size is cut to a whole number first, so a 12.75 size font with ascent 1854 and em
		/// height 2048 gives 12 × 1854 / 2048 = 10, in the font's size unit.
		/// </summary>
		public static int GetAscent(Font font){
			FontFamily ff = font.FontFamily;
			int ascent = ff.GetCellAscent(font.Style);
			int ascentScaled = ((int)font.Size * ascent)/ff.GetEmHeight(font.Style);
			return ascentScaled;
		}
		/// <summary>
		/// Adds a point to the specified GraphicsPath.
		/// </summary>
		/// <param name="graphPath">Graphic path in which the point is to be added</param>
		/// <param name="x">The X coordinate to be added</param>
		/// <param name="y">The Y coordinate to be added</param>
		public static void AddPointToGraphicsPath(GraphicsPath graphPath,int x,int y)
		{
			// AddPolygon appends a new closed figure, so the earlier figures stay in the path and
			// the new figure repeats all of their points followed by (x, y).
			PointF[] points = new PointF[graphPath.PointCount + 1];
			if (graphPath.PointCount > 0 ) //If there are other points, copy them
				graphPath.PathPoints.CopyTo(points, 0);
			points[graphPath.PointCount]=new Point(x,y);
			graphPath.AddPolygon(points);
		}

		/*Rectangle.Support class*/
		internal class RectangleSupport
		{
			private RectangleSupport()
			{
			}
			/// <summary>
			/// Rectangle is a struct, so it is passed by ref for the changes to reach the caller.
			/// </summary>
			public static void ReshapeRectangle(ref Rectangle rectangle,int x,int y,int width,int height)
			{
				rectangle.X=x;
				rectangle.Y=y;
				rectangle.Width=width;
				rectangle.Height=height;
			}
			public static void AddXYToRectangle(ref Rectangle rectangle,int newX,int newY)
			{
				// Grows the rectangle to include the point, computing width and height from the
				// old X and Y before overwriting them. For (10, 10, 5, 5) and point (2, 20), the
				// result is (2, 10, 13, 10), with the point on the new bottom edge.
				int aux1=System.Math.Min(rectangle.X,newX);
				int aux2=System.Math.Min(rectangle.Y,newY);
				rectangle.Width=System.Math.Max(rectangle.X+rectangle.Width,newX)-aux1;
				rectangle.Height=System.Math.Max(rectangle.Y+rectangle.Height,newY)-aux2;
				rectangle.X=aux1;
				rectangle.Y=aux2;
			}
			public static void AddRectangleToRectangle(ref Rectangle rectangle,Rectangle newRectangle)
			{
				// Forms the union of both rectangles, in the same order of steps as above.
				int aux1=System.Math.Min(rectangle.X,newRectangle.X);
				int aux2=System.Math.Min(rectangle.Y,newRectangle.Y);
				rectangle.Width=System.Math.Max(rectangle.X+rectangle.Width,newRectangle.X+newRectangle.Width)-aux1;
				rectangle.Height=System.Math.Max(rectangle.Y+rectangle.Height,newRectangle.Y+newRectangle.Height)-aux2;
				rectangle.X=aux1;
				rectangle.Y=aux2;
			}
			public static void SetBoundsRectangle(ref Rectangle rectangle,Rectangle newRectangle)
			{
				ReshapeRectangle(ref rectangle,newRectangle.X,newRectangle.Y,newRectangle.Width,newRectangle.Height);
			}
			public static void AddPointToRectangle(ref Rectangle rectangle,Point newPoint)
			{
				AddXYToRectangle(ref rectangle,newPoint.X,newPoint.Y);
			}
		}

		/*GraphicsManager Class*/
		internal class GraphicsManager
		{
			/// <summary>
			/// Shared by the whole process and keyed by Graphics instance; only the setters add
			/// entries.
			/// </summary>
			public static GraphicsHashTable manager = new GraphicsHashTable();
			internal class GraphicsHashTable : Hashtable
			{
				public void SetBackColor(Graphics graphic,Color color)
				{
					// Each setter updates the existing record, or creates one that holds defaults
					// for every property but the one given.
					if (this[graphic] != null)
						((GraphicsProperties)this[graphic]).BackColor=color;
					else
					{
						GraphicsProperties graphProperties = new GraphicsProperties();
						graphProperties.BackColor = color;
						this.Add(graphic, graphProperties); 
					}
				}
				public Color GetBackColor(Graphics graphic)
				{
					// With no record, the getters return white for back and text colour, black for
					// brush, pen and colour, and a font like a new record's.
					if (this[graphic] != null)
						return ((GraphicsProperties)this[graphic]).BackColor;
					return Color.White;
				}
				public void SetTextColor(Graphics graphic,Color color)
				{
					if (this[graphic] != null)
						((GraphicsProperties)this[graphic]).TextColor=color;
					else
					{
						GraphicsProperties graphProperties = new GraphicsProperties();
						graphProperties.TextColor = color;
						this.Add(graphic, graphProperties);
					}
				}
				public Color GetTextColor(Graphics graphic)
				{
					if (this[graphic] != null)
						return ((GraphicsProperties)this[graphic]).TextColor;
					return Color.White;
				}
				public void SetBrush(Graphics graphic,SolidBrush brush)
				{
					if (this[graphic] != null)
						((GraphicsProperties)this[graphic]).GraphicBrush=brush;
					else
					{
						GraphicsProperties graphProperties = new GraphicsProperties();
						graphProperties.GraphicBrush = brush;
						this.Add(graphic, graphProperties);
					}
				}
				public SolidBrush GetBrush(Graphics graphic)
				{
					if (this[graphic] != null)
						return ((GraphicsProperties)this[graphic]).GraphicBrush;
					// Without a record, each call makes a new brush.
					return new SolidBrush(Color.Black);
				}
				public void SetPen(Graphics graphic,Pen pen)
				{
					if (this[graphic] != null)
						((GraphicsProperties)this[graphic]).GraphicPen=pen;
					else
					{
						GraphicsProperties graphProperties = new GraphicsProperties();
						graphProperties.GraphicPen = pen;
						this.Add(graphic,graphProperties);
					}
				}
				public Pen GetPen(Graphics graphic)
				{
					if (this[graphic] != null)
						return ((GraphicsProperties)this[graphic]).GraphicPen;
					return Pens.Black;
				}
				public void SetFont(Graphics graphic,Font font)
				{
					if (this[graphic] != null)
						((GraphicsProperties)this[graphic]).GraphicFont=font;
					else
					{
						GraphicsProperties graphProperties = new GraphicsProperties();
						graphProperties.GraphicFont = font;
						this.Add(graphic, graphProperties);
					}
				}
				public Font GetFont(Graphics graphic)
				{
					if (this[graphic] != null)
						return ((GraphicsProperties)this[graphic]).GraphicFont;
					return new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
				}
				public void SetColor(Graphics graphic,Color color)
				{
					// Changes the record's own pen and brush objects in place, so a pen or brush
					// given earlier to SetPen or SetBrush takes on the new colour too.
					if (this[graphic] != null)
					{
						((GraphicsProperties)this[graphic]).GraphicPen.Color=color;
						((GraphicsProperties)this[graphic]).GraphicBrush.Color=color;
						((GraphicsProperties)this[graphic]).color=color;
					}
					else
					{
						GraphicsProperties graphProperties = new GraphicsProperties();
						graphProperties.GraphicPen.Color = color;
						graphProperties.GraphicBrush.Color = color;
						graphProperties.color = color;
						this.Add(graphic, graphProperties); 
					}
				}
				public Color GetColor(Graphics graphic)
				{
					if (this[graphic] != null)
						return ((GraphicsProperties)this[graphic]).color;
					return Color.Black;
				}

				/// <summary>
				/// Default drawing state for one Graphics; each record holds its own brush, pen and
				/// font objects.
				/// </summary>
				private class GraphicsProperties
				{
					public Color color = Color.Black;
					public Color BackColor = Color.White;
					public Color TextColor = Color.Black;
					public SolidBrush GraphicBrush = new SolidBrush(Color.Black);
					public Pen GraphicPen = new Pen(Color.Black);
					public Font GraphicFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
				}
			}
			private GraphicsManager()
			{
			}

			public static Graphics CreateGraphics(Graphics oldGraphics)
			{
				IntPtr hDC = oldGraphics.GetHdc();
				Graphics newGraphics = Graphics.FromHdc(hDC);
				oldGraphics.ReleaseHdc(hDC);
				return newGraphics;
			}
			public static Point GetTextSize(Graphics graphics,Font graphicsFont,string text)
			{
				// Packs the measured size into a Point, with width in X and height in Y, both
				// truncated: 37.8 by 13.6 becomes (37, 13).
				SizeF textSize = graphics.MeasureString(text,graphicsFont);
				Point textPoint = new Point();
				textPoint.X = (int)textSize.Width;
				textPoint.Y = (int)textSize.Height;
				return textPoint;
			}
			public static Point GetTextSize(Graphics graphics,Font graphicsFont,string text,int width,StringFormat format)
			{
				// Does the same, but measures the text wrapped to the given width with the given
				// format.
				SizeF textSize = graphics.MeasureString(text,graphicsFont,width,format);
				Point textPoint = new Point();
				textPoint.X = (int)textSize.Width;
				textPoint.Y = (int)textSize.Height;
				return textPoint;
			}
		}//*end of graphicsManager*//
	}//*end of support class*//
}//*end of namespace*//
