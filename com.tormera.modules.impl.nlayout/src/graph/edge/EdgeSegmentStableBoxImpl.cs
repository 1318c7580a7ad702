/*
 * Models an edge segment drawn as an unrotated box, placed by its top-left position and its size.
 * Its bounds come straight from those two values, and its corners, its entering left side and its
 * leaving right side are all read off those bounds through BoxInfo. getTemplate keeps only the
 * size, while getCopy also duplicates the position.
 */
namespace com.tormera.modules.impl.nlayout.graph.edge
{
	using com.tormera.modules.nlayout.geometry;
	using com.tormera.modules.nlayout.graph.edge;
	using com.ms.vjsharp.cor;
	
	[JavaInterfaces("1;com/tormera/modules/nlayout/graph/edge/EdgeSegmentStableBox;")]
	public class EdgeSegmentStableBoxImpl:EdgeSegmentBoxImpl
		,EdgeSegmentStableBox
	{
		/// <summary>
		/// Top-left corner of the box; getBounds, getCopy, getInSegments, getOutSegments, paint and
		/// applyParallelTranslation all need it set.
		/// </summary>
		private java.awt.Point myPosition;
		
		public EdgeSegmentStableBoxImpl():base((sbyte) 3, (java.awt.Dimension) null)
		{
		}
		
		public EdgeSegmentStableBoxImpl(java.awt.Point position, java.awt.Dimension size):base((sbyte) 3, size)
		{
			myPosition = position;
		}
		
		public virtual void  setPosition(java.awt.Point position)
		{
			myPosition = position;
		}
		
		public virtual java.awt.Point  getPosition()
		{
			java.awt.Point temp_position = myPosition;
			return temp_position;
		}
		
		//#
		//# @return         The circumscribed rectangle
		//#
		public override java.awt.Rectangle  getBounds()
		{
			// The position is the rectangle's top-left corner and the size its extent, so no
			// centering takes place.
			java.awt.Rectangle temp_rectangle = new java.awt.Rectangle(myPosition, mySize);
			return temp_rectangle;
		}
		
		public override EdgeSegment getTemplate()
		{
			// Only the size is kept; the position stays null until it is set.
			EdgeSegment temp_EdgeSegment = new EdgeSegmentStableBoxImpl(null, new java.awt.Dimension(getSize()));
			return temp_EdgeSegment;
		}
		
		public override bool intersectsWithRectangle(java.awt.Rectangle rect)
		{
			bool temp_boolean = false;
			return temp_boolean;
		}
		
		public override java.awt.Point getCorner(sbyte cornerName)
		{
			// Corners are taken straight from the bounds, with no rotation.
			java.awt.Point temp_point = BoxInfo.getCorner(getBounds(), cornerName);
			return temp_point;
		}
		
		/// <summary> The method will move  the segment in direction  of movement  because
		/// it inital position  was not updated but on the screen  was moved
		/// (sounds like a  bad designe of the things
		/// </summary>
		public override void applyParallelTranslation(java.awt.Point moveVector)
		{
			// Moves the stored position point in place by the vector.
			myPosition.translate(moveVector.x, moveVector.y);
		}
		
		public override EdgeSegment getCopy()
		{
			// New Point and Dimension objects, so moving the copy leaves this box unchanged.
			EdgeSegment temp_EdgeSegment = new EdgeSegmentStableBoxImpl(new java.awt.Point(getPosition()), new java.awt.Dimension(getSize()));
			return temp_EdgeSegment;
		}
		
		public override bool  isValid()
		{
			int temp_int;
			// Valid as soon as both position and size are present.
			if (myPosition == null || mySize == null)
			{
				temp_int = 0;
			}
			else
			{
				temp_int = 1;
			}
			bool temp_boolean = (temp_int != 0);
			return temp_boolean;
		}
		
		public override PlaneSegment[] getInSegments()
		{
			PlaneSegment[] temp_arr_PlaneSegment;
			int temp_int = 1;
			if (temp_int >= 0)
			{
				temp_arr_PlaneSegment = new PlaneSegment[temp_int];
			}
			else
			{
				throw new java.lang.NegativeArraySizeException();
			}
			// The entering side is the box's left edge.
			temp_arr_PlaneSegment[0] = BoxInfo.getSide(getBounds(), BoxInfo.LEFT_SIDE);
			PlaneSegment[] temp_arr_PlaneSegment2 = temp_arr_PlaneSegment;
			return temp_arr_PlaneSegment2;
		}
		
		public override PlaneSegment[] getOutSegments()
		{
			PlaneSegment[] temp_arr_PlaneSegment;
			int temp_int = 1;
			if (temp_int >= 0)
			{
				temp_arr_PlaneSegment = new PlaneSegment[temp_int];
			}
			else
			{
				throw new java.lang.NegativeArraySizeException();
			}
			// The leaving side is the box's right edge.
			temp_arr_PlaneSegment[0] = BoxInfo.getSide(getBounds(), BoxInfo.RIGHT_SIDE);
			PlaneSegment[] temp_arr_PlaneSegment2 = temp_arr_PlaneSegment;
			return temp_arr_PlaneSegment2;
		}
		
		//#
		//# @param      g   The Graphics on which the picture of the edge should be shown (for debug)
		//#
		public override void  paint(java.awt.Graphics g)
		{
			// Draws the box outline from its position and size.
			g.drawRect(myPosition.x, myPosition.y, mySize.width, mySize.height);
		}
	}
}
