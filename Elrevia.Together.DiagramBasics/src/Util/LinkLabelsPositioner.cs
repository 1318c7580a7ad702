using System;
using System.Collections;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Util
{
	/// <summary>
	/// This class is responsible for positioning link labels
	/// </summary>
	public partial class LinkLabelsPositioner
	{
		#region Static fields 
		/// <summary>
		/// Shared static state between the position helpers; calls are not reentrant or thread
		/// safe.
		/// </summary>
		private static Point _startPoint;		//start point of the <i>showing</i> line segment
		private static Point _endPoint;			//end point of the <i>showing</i> line segment
		private static Rectangle _targetRectangle;	//rectangle with initial line segment points as angles
		private static Rectangle _targetRectangle2; //another rectangle with initial line segment points as angles
		/// <summary>
		/// Set by setRelativePoints and read by labelLocation, so the set must come first.
		/// </summary>
		private static int _positionInQuadrant;	//[1..4]denotes angle bisector quadrant in which the showing line segment resides 
		#endregion

		#region Constants
		/// <summary>
		/// Group keys of the labels list; each selects where on the link its group goes.
		/// </summary>
		private const int POSITION_SOURCE_BOTTOM = 0;
		private const int POSITION_SOURCE_TOP = 1;
		private const int POSITION_ON_LINE = 2;
		private const int POSITION_CONSTRAINT = 3;
		private const int POSITION_DESTINATION_BOTTOM = 4;
		private const int POSITION_DESTINATION_TOP = 5;

		/// <summary>
		/// Quadrant values; they share numbers with the group positions above but are a separate
		/// set.
		/// </summary>
		private const int POSITION_BOTTOM_RIGHT = 1;
		private const int POSITION_BOTTOM_LEFT = 2;
		private const int POSITION_TOP_LEFT = 3;
		private const int POSITION_TOP_RIGHT = 4;
		#endregion

		#region Static methods
		public static void updateLabelPositions(SortedList labels,ILinkShape link)
		{
			IDictionaryEnumerator groupEnum = labels.GetEnumerator();

			while (groupEnum.MoveNext())
			{
				// Each value of the sorted list is a Hashtable of labels, and the key must be a
				// boxed int position.
				ICollection curGroup = ((Hashtable)groupEnum.Value).Values;
				updateLabelsGroup(curGroup,(int)groupEnum.Key,link);
			}
		}

		public static void updateLabelsGroup(ICollection group, int position, ILinkShape link)
		{
			Size groupSize = calculateGroupSize(group);
			Point location = calculateGroupLocation(position,groupSize,link);

			Rectangle groupLocation = new Rectangle(location,groupSize);
			positionLabelsInGroup(group,groupLocation,position);
		}

		/// <summary>
		/// Calculate location of the group of link labels
		/// </summary>
		/// <param name="positionParam">One of the POSITION_XXX label positions</param>
		/// <param name="groupSize">GrpupSize is needed to find starting label point</param>
		/// <returns></returns>
		private static Point calculateGroupLocation(int positionParam, Size groupSize, ILinkShape link)
		{
			switch (positionParam)
			{
				case POSITION_ON_LINE:
				case POSITION_CONSTRAINT:
					return getLabelLocationOnLine(positionParam, groupSize, link);

				case POSITION_SOURCE_BOTTOM:
					return getLabelLocationSourceBottom(groupSize, link);

				case POSITION_SOURCE_TOP:
					return getLabelLocationSourceTop(groupSize, link);

				case POSITION_DESTINATION_BOTTOM:
					return getLabelLocationDestinationBottom(groupSize, link);

				case POSITION_DESTINATION_TOP:
					return getLabelLocationDestinationTop(groupSize, link);

				default:
					return Point.Empty;
			}
		}

		/// <summary>
		/// Position labels in a group one after another
		/// </summary>
		/// <param name="group">Collection of labels</param>
		/// <param name="targetRectangle">Rectangle group is positioned in</param>
		/// <param name="position">PositionParam</param>
		private static void positionLabelsInGroup(ICollection group,
			Rectangle targetRectangle, int position)
		{
			// Labels stack downward from the group top, each placed at the running Y.
			int curMinY = targetRectangle.Y;	//non-vertical coordinate is the same for the labels group that is defined and calculated previously

			IEnumerator enumer = group.GetEnumerator();
			while (enumer.MoveNext())
			{
				INodeShape curLabel = (INodeShape)enumer.Current;
				if (curLabel != null)
				{
					Size curLabelSize = curLabel.Size;

					if (position == POSITION_SOURCE_TOP || position == POSITION_SOURCE_BOTTOM)
					{
						//position labels empty on the right
						curLabel.Location = new Point(targetRectangle.X,curMinY);
					} 
					else if (position == POSITION_CONSTRAINT || position == POSITION_ON_LINE)
					{
						//position labels on center of their rectangle bounds
						int dx = (int)System.Math.Round((double)((targetRectangle.Width - curLabelSize.Width)/(float)2));
						curLabel.Location = new Point(targetRectangle.X + dx,curMinY);
					}
					else if (position == POSITION_DESTINATION_BOTTOM || position == POSITION_DESTINATION_TOP)
					{
						//position labels empty on the left
						curLabel.Location = new Point(targetRectangle.Right - curLabelSize.Width,curMinY);
					}

					// Skipped for null entries, matching calculateGroupSize so the stack height
					// equals the group height.
					curMinY += curLabelSize.Height;
				}
			}
		}

		/// <summary>
		/// Calculate group size as a bounding rectangle of the group of active labels
		/// </summary>
		/// <param name="group">Labels group</param>
		/// <returns>Group bounding box</returns>
		private static Size calculateGroupSize(ICollection group)
		{
			Size groupSize = Size.Empty;

			IEnumerator enumerator = group.GetEnumerator();
			while (enumerator.MoveNext())
			{
				INodeShape curLabel = (INodeShape)enumerator.Current;
				if (curLabel != null)
				{
					Size curLabelSize = curLabel.Size;
					if (groupSize.Width < curLabelSize.Width)
					{
						groupSize.Width = curLabelSize.Width;
					}
					groupSize.Height = groupSize.Height + curLabelSize.Height;
				} 
			}
			return groupSize;
		}

		/// <summary>
		/// Get label location for label with constraint or with label on link
		/// </summary>
		/// <param name="where">One of POSITION_ON_LINE or POSITION_CONSTRAINT</param>
		/// <param name="labelSize">Label shape size</param>
		/// <returns>Starting point for shape to be included in new positions</returns>
		private static Point getLabelLocationOnLine(int where, Size labelSize, ILinkShape link)
		{
			double allLinkLength = 0;

			Point curPoint = Point.Empty;
			Point prevPoint = Point.Empty;

			//calculate the whole link length
			int i;
			// Needs at least two points; with fewer, both points stay Empty and the label goes
			// near the origin.
			for (i=1; i<link.pointCount();++i)
			{
				curPoint = link.getPointAt(i-1);
				prevPoint =link.getPointAt(i);
				allLinkLength += distanceBetweenPoints(curPoint,prevPoint);
			}

			double desiredLinkLength = allLinkLength/2;

			allLinkLength = 0;
			double curLinkLength = 0;
			double lengthBetweenPoints = 0;

			//calculate which link segment contains the middle of the link
			for (i=1; i<link.pointCount();++i)
			{
				curPoint = link.getPointAt(i-1);
				prevPoint = link.getPointAt(i);

				lengthBetweenPoints = distanceBetweenPoints(curPoint,prevPoint); 
				// Finds the segment holding the link's half-length; curLinkLength is how far into
				// that segment the middle lies.
				if (allLinkLength + lengthBetweenPoints > desiredLinkLength)
				{
					curLinkLength = desiredLinkLength - allLinkLength;
					break;
				}
				allLinkLength += lengthBetweenPoints;
			}
			int x = curPoint.X;
			int	y = curPoint.Y;
			
			//interpolation between points
			double coef = lengthBetweenPoints / curLinkLength;

			// A zero offset gives an infinite coef and leaves x unchanged at the segment start;
			// NaN comes from a zero-length segment.
			if (!double.IsNaN(coef) && coef != 0)
			{
				x = (int)(curPoint.X + (prevPoint.X - curPoint.X) / coef);
				y = (int)(curPoint.Y + (prevPoint.Y - curPoint.Y) / coef);
			}

			//define the quadrant of the segment
			setRelativePoints(Rectangle.Empty, curPoint, prevPoint);
			
			int pos = where == POSITION_ON_LINE ? POSITION_BOTTOM_RIGHT : POSITION_BOTTOM_LEFT;
			labelLocation(pos, labelSize, ref x, ref y);

			return new Point(x,y);
		}

		/// <summary>
		/// Calculate label size and position for POSITION_SOURCE_BOTTOM
		/// </summary>
		/// <param name="labelSize">Size of the shape label</param>
		/// <param name="link">Link to position label in</param>
		/// <returns>Starting label point</returns>
		private static Point getLabelLocationSourceBottom( Size labelSize, ILinkShape link )
		{
			_startPoint = link.getPointAt(0);
			_endPoint = link.getPointAt(1);

			// Result unused here; the call fills the target rectangle fields read just after.
			getTheMostCorrectedRectangle(link.SourceShape.DisplayBox, labelSize);
			setRelativePoints(link.SourceShape.DisplayBox, _startPoint, _endPoint);

			// Even quadrants use the second target rectangle, odd ones the first; the source top
			// case uses the reverse choice.
			Rectangle rectPtr = _positionInQuadrant % 2 == 0 ? _targetRectangle2 : _targetRectangle;	//rect to pass in
			// Result unused; the call is kept for its effect on shared state.
			getTheMostCorrectedPointPositionOnRectangle(link.SourceShape.DisplayBox, rectPtr);
			_endPoint = getTheMostCorrectedPointPositionOnRectangle(rectPtr, _startPoint, _endPoint);

			int x = _endPoint.X;
			int y = _endPoint.Y;

			labelLocation(POSITION_BOTTOM_RIGHT, labelSize, ref x, ref y);
			
			return new Point(x,y);
		}

		/// <summary>
		/// Calculate label size and position for SOURCE_TOP
		/// </summary>
		/// <param name="labelSize">Size of the shape label</param>
		/// <param name="link">Link to position label in</param>
		/// <returns>Starting label point</returns>
		private static Point getLabelLocationSourceTop(Size labelSize, ILinkShape link)
		{
			_startPoint = link.getPointAt(0);
			_endPoint = link.getPointAt(1);

			getTheMostCorrectedRectangle(link.SourceShape.DisplayBox, labelSize);
			setRelativePoints(link.SourceShape.DisplayBox, _startPoint, _endPoint);

			Rectangle rect = _positionInQuadrant % 2 != 0 ? _targetRectangle2 : _targetRectangle;
			getTheMostCorrectedPointPositionOnRectangle(link.SourceShape.DisplayBox, rect);
			_endPoint = getTheMostCorrectedPointPositionOnRectangle(rect, _startPoint, _endPoint);

			int x = _endPoint.X;
			int y = _endPoint.Y;
			labelLocation(POSITION_BOTTOM_LEFT, labelSize, ref x, ref y);
			
			return new Point(x,y);
		}

		/// <summary>
		/// Calculate label size and position for POSITION_DESTINATION_BOTTOM
		/// </summary>
		/// <param name="labelSize">Size of the shape label</param>
		/// <param name="link">Link to position label in</param>
		/// <returns>Starting label point</returns>
		private static Point getLabelLocationDestinationBottom(Size labelSize, ILinkShape link)
		{
			// The destination cases walk the link backward from its last point.
			_startPoint = link.getPointAt(link.pointCount()-1);
			_endPoint = link.getPointAt(link.pointCount()-2);

			getTheMostCorrectedRectangle(link.DestinationShape.DisplayBox, labelSize);
			setRelativePoints(link.DestinationShape.DisplayBox, _startPoint, _endPoint);

			Rectangle rect = _positionInQuadrant % 2 != 0 ? _targetRectangle2 : _targetRectangle;
			getTheMostCorrectedPointPositionOnRectangle(link.DestinationShape.DisplayBox, rect);
			_endPoint = getTheMostCorrectedPointPositionOnRectangle(rect, _startPoint, _endPoint);

			int x = _endPoint.X;
			int y = _endPoint.Y;

			labelLocation(POSITION_BOTTOM_LEFT, labelSize, ref x, ref y);

			return new Point(x,y);
		}

		/// <summary>
		/// Calculate label size and starting point for label at POSITION_DESTINATION_TOP
		/// </summary>
		/// <param name="labelSize">Size of the shape label</param>
		/// <param name="link">Link to position label in</param>
		/// <returns>Starting point for the first label in the group</returns>
		private static Point getLabelLocationDestinationTop(Size labelSize, ILinkShape link)
		{
			_startPoint = link.getPointAt(link.pointCount()-1);
			_endPoint = link.getPointAt(link.pointCount()-2);

			getTheMostCorrectedRectangle(link.DestinationShape.DisplayBox, labelSize);
			setRelativePoints(link.DestinationShape.DisplayBox, _startPoint, _endPoint);

			Rectangle rectPtr = _positionInQuadrant % 2 == 0 ? _targetRectangle2 : _targetRectangle;	//rect to pass in
			getTheMostCorrectedPointPositionOnRectangle(link.DestinationShape.DisplayBox, rectPtr);
			_endPoint = getTheMostCorrectedPointPositionOnRectangle(rectPtr, _startPoint, _endPoint);


			int x = _endPoint.X;
			int y = _endPoint.Y;

			labelLocation(POSITION_BOTTOM_RIGHT, labelSize, ref x, ref y);
			
			return new Point(x,y);
		}

		/// <summary>
		/// Find rectangle intersection with a line, where rectangle is a guide
		/// for label on link segment
		/// </summary>
		/// <param name="owningRect">Rectangle to check intersection with</param>
		/// <param name="p1">First line point</param>
		/// <param name="p2">Second line point</param>
		/// <returns>Most probable intersection point</returns>
		private static Point getTheMostCorrectedPointPositionOnRectangle(Rectangle owningRect, Point p1, Point p2)
		{
			// Bisects the segment until the ends are within 2 pixels; p1 must be inside the
			// rectangle and p2 outside for the result to sit on its edge.
			while (distanceBetweenPoints(p1, p2) > 2) 
			{
				int dcenterx = (int)Math.Round((p1.X+p2.X)/2.0);
				int dcentery = (int)Math.Round((p1.Y+p2.Y)/2.0);
				Point center = new Point (dcenterx,dcentery);
				if (owningRect.Contains(center)) 
				{
					p1 = center;
				} 
				else 
				{
					p2 = center;
				}
			}
			// Returns the outside end, so the point lies just beyond the rectangle edge.
			return p2;
		}

		/// <summary>
		/// Define in which of the angle bisector quadrants the specified line segment resides
		/// </summary>
		/// <param name="empty">Rectangle of the owning shape or System.Drawing.Rectangle.Empty.</param>
		/// <param name="p1">First line point.</param>
		/// <param name="p2">Second line point.</param>
		private static void setRelativePoints( Rectangle empty, Point p1, Point p2 )
		{
			int a = 0 , c = 0;

			// When the owning shape contains the second point, the direction is reversed so the
			// quadrant points away from the shape.
			if (empty != Rectangle.Empty && empty.Contains(p2) ) 
			{
				a = p1.X - p2.X;
				c = p1.Y - p2.Y;
			} 
			else 
			{
				a = p2.X - p1.X;
				c = p2.Y - p1.Y;
			}
			// A zero offset on an axis counts as the right or bottom side.
			if (a >= 0) 
			{
				_positionInQuadrant = c >= 0 ? POSITION_BOTTOM_RIGHT : POSITION_TOP_RIGHT;
			} 
			else 
			{
				_positionInQuadrant = c >= 0 ? POSITION_BOTTOM_LEFT : POSITION_TOP_LEFT;
			}
		}

		/// <summary>
		/// Transform initial position from rectangle bounded by (left-top) - (position parameter offset)
		/// </summary>
		/// <param name="sizeParam">Rectangle size</param>
		/// <param name="leftPtr">Left point of rectangle</param>
		/// <param name="topPtr">Top point of rectangle</param>
		/// <param name="dispositionParam">Position parameter - bottom-right or bottom-left</param>
		private static void labelLocation(int dispositionParam, Size sizeParam, ref int leftPtr, ref int topPtr)
		{
			switch(dispositionParam)
			{
				// Shifts the label's top-left corner by the quadrant so the label sits to one side
				// of the line without crossing it.
				case POSITION_BOTTOM_RIGHT:
				{
					switch(_positionInQuadrant)	
					{
						case POSITION_BOTTOM_RIGHT:
						{
							topPtr = topPtr - sizeParam.Height;
							break;
						}

						case POSITION_BOTTOM_LEFT: break;
						case POSITION_TOP_LEFT:
						{
							leftPtr = leftPtr - sizeParam.Width;
							break;
						}

						case POSITION_TOP_RIGHT:
						{
							leftPtr = leftPtr - sizeParam.Width;
							topPtr = topPtr - sizeParam.Height;
							break;
						}
					}
					return;
				}

				case POSITION_BOTTOM_LEFT:
				{
					switch(_positionInQuadrant)	
					{
						case POSITION_BOTTOM_RIGHT:
						{
							leftPtr = leftPtr - sizeParam.Width;
							break;
						}

						case POSITION_BOTTOM_LEFT:
						{
							leftPtr = leftPtr - sizeParam.Width;
							topPtr = topPtr - sizeParam.Height;
							break;
						}

						case POSITION_TOP_LEFT:
						{
							topPtr = topPtr - sizeParam.Height;
							break;
						}

						case POSITION_TOP_RIGHT: break;
					}
					return;
				}
			}
			// Any other disposition leaves the coordinates unchanged.
			return;		
		}
			
		#region Little helpers
		/// <summary>
		/// Length between the two points
		/// </summary>
		/// <returns>The computed length </returns>
		private static double distanceBetweenPoints(Point p1, Point p2)
		{
			// Products are int, so offsets over about 46340 per axis overflow before the square
			// root.
			return Math.Sqrt((p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y));
		}
	}
	#endregion
	#endregion
}
