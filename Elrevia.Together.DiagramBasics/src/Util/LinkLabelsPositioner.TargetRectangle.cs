using System;
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Util
{
	public partial class LinkLabelsPositioner
	{
		/// <summary>
		/// Sets the two rectangles around the end shape that a label near that end may sit on:
		/// the first leaves room for the label's width beside the shape, the second only for its
		/// height, so a label under a nearly vertical segment stays close to it.
		/// </summary>
		private static Rectangle getTheMostCorrectedRectangle(Rectangle shapeBounds, Size labelSize)
		{
			_targetRectangle = Rectangle.Inflate(shapeBounds, labelSize.Width, labelSize.Height);
			_targetRectangle2 = Rectangle.Inflate(shapeBounds, labelSize.Height, labelSize.Height);
			return _targetRectangle;
		}

		/// <summary>
		/// The point where the line from the centre of the shape towards the current segment end
		/// leaves the target rectangle.
		/// </summary>
		private static Point getTheMostCorrectedPointPositionOnRectangle(Rectangle shapeBounds, Rectangle target)
		{
			Point centre = new Point(shapeBounds.X + shapeBounds.Width / 2, shapeBounds.Y + shapeBounds.Height / 2);
			return getTheMostCorrectedPointPositionOnRectangle(target, centre, _endPoint);
		}
	}
}
