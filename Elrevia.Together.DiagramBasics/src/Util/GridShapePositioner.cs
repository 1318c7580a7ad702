using Elrevia.Together.OpenAPI3.Diagram.Shape;
using System.Collections;
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Util
{
	/// <summary>
	/// Finds a free place on the diagram for a shape.
	/// </summary>
	public class GridShapePositioner
	{
		/// <summary>
		/// Default used only until the constructor sets it.
		/// </summary>
		private int _columnWidth = 500;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="maxWidth">in pixels</param>
		public GridShapePositioner( int maxWidth )
		{
			_columnWidth = maxWidth;
		}

		/// <summary>
		/// Locate a free space to place shape
		/// </summary>
		public Point locateShape(IShape shape, IEnumerator shapeEnum)
		{
			try 
			{
				// Default 100 by 100 probe for shapes that are not node shapes.
				Rectangle rect = new Rectangle(0, 0, 100, 100);

				if (shape is INodeShape)
				{
					rect = new Rectangle( Point.Empty, ((INodeShape)shape).getPreferredSize() );

					// The 10-pixel margin is split 5 on each side by the +5 offset on return.
					rect.Width += 10;
					rect.Height += 10;
				}

				int curPosX = 0;
				int curPosY = 0;

				// Loops until a free spot is found; the only other exit is an exception.
				while (true)
				{
					// Moving past the column width wraps to a new row 2 pixels lower, scanning in
					// 2-pixel steps.
					if (curPosX >= _columnWidth)
					{
						curPosX = 0;
						curPosY += 2;
					}

					bool found = true;
					rect = new Rectangle(curPosX, curPosY, rect.Width, rect.Height);

					while (shapeEnum.MoveNext())
					{
						INodeShape s = shapeEnum.Current as INodeShape;
						// Only node shapes count as obstacles, and the shape being placed is
						// skipped.
						if ((s != null) && (s != shape) && rect.IntersectsWith(s.DisplayBox))
						{
							found = false;
							break;
						}
					}

					if (found)
					{
						return new Point(rect.Location.X + 5, rect.Location.Y + 5);
					}
					else
					{
						// Reset rewinds the enumerator so the next candidate is checked against
						// all shapes again.
						shapeEnum.Reset();
						curPosX += 2;
					}
				}

			} 
			catch (System.Exception)	//shapeEnum enumeration has been changed during the method's execution
			{
				// Point.Empty doubles as the failure result, matching a real placement at (0,0)
				// only if the offset were removed.
				return Point.Empty;
			}
		}
	}
}
