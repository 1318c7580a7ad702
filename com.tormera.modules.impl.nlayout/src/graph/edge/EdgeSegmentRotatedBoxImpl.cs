/*
 * Models an edge segment drawn as a box that is placed by its center and turned by a rotation. The
 * rotation's cosine and sine are combined with a default angle into one effective turn.
 * rotatePoint applies that turn about the center to points taken from the unrotated bounds, and
 * getCorner, getInSegments, getOutSegments and paint all build on it. attachToLineSegment turns
 * the box to follow a line segment through rotateAlong, then moves the center along that line
 * toward the chosen affixment end. getTemplate and getCopy both carry over the rotation settings,
 * and getCopy also duplicates center and size.
 */
using System;

namespace com.tormera.modules.impl.nlayout.graph.edge
{
	using com.tormera.modules.nlayout.geometry;
	using com.tormera.modules.nlayout.graph.edge;
	using com.ms.vjsharp.cor;
	
	[JavaInterfaces("1;com/tormera/modules/nlayout/graph/edge/EdgeSegmentRotatedBox;")]
	public class EdgeSegmentRotatedBoxImpl:EdgeSegmentBoxImpl
		,EdgeSegmentRotatedBox
	{
		/// <summary>
		/// The only two affixment values setAffixment accepts; new boxes start with END_AFFIXMENT.
		/// </summary>
		private const sbyte BEGIN_AFFIXMENT = 1;
		private const sbyte END_AFFIXMENT = 2;
		
		/// <summary>
		/// Center of the box; getBounds, getX and getY yield null or 0 while it or the size is
		/// unset, and rotatePoint turns points about it.
		/// </summary>
		private java.awt.Point myCenter;
		/// <summary>
		/// Holds the cosine and sine of the box's turn; rotateAlong writes into this object in
		/// place.
		/// </summary>
		private Rotation myRotation;
		/// <summary>
		/// Angle in radians, since it is fed to Math.cos and Math.sin, which is subtracted from the
		/// rotation to give the effective turn.
		/// </summary>
		private double myDefaultRotation;
		private sbyte myAffixment;
		
		public EdgeSegmentRotatedBoxImpl():base((sbyte) 17, (java.awt.Dimension) null)
		{
			myRotation = new Rotation();
			myDefaultRotation = 0.0;
			myAffixment = EdgeSegmentRotatedBoxImpl.END_AFFIXMENT;
		}
		
		public EdgeSegmentRotatedBoxImpl(java.awt.Point center, java.awt.Dimension size):base((sbyte) 17, size)
		{
			myRotation = new Rotation();
			myDefaultRotation = 0.0;
			myAffixment = EdgeSegmentRotatedBoxImpl.END_AFFIXMENT;
			myCenter = center;
		}
		
		public virtual void  setCeneter(java.awt.Point center)
		{
			myCenter = center;
		}
		
		public virtual java.awt.Point  getCenter()
		{
			java.awt.Point temp_center = myCenter;
			return temp_center;
		}
		
		//#
		//# @return         The circumscribed rectangle
		//#
		public override java.awt.Rectangle  getBounds()
		{
			java.awt.Rectangle temp_rectangle;
			if (myCenter == null || mySize == null)
			{
				temp_rectangle = null;
			}
			else
			{
				// Unrotated rectangle centered on myCenter, with integer halving: center (10,10)
				// and size 5x4 give x 8, y 8, width 5, height 4.
				temp_rectangle = new java.awt.Rectangle(myCenter.x - mySize.width / 2, myCenter.y - mySize.height / 2, mySize.width, mySize.height);
			}
			return temp_rectangle;
		}
		
		/// <summary>
		/// Keeps the size, a copy of the rotation, the default angle and the affixment but leaves
		/// the center null, so the template has no bounds until a center is set.
		/// </summary>
		public override EdgeSegment getTemplate()
		{
			EdgeSegmentRotatedBox temp_EdgeSegmentRotatedBox = new EdgeSegmentRotatedBoxImpl(null, new java.awt.Dimension(getSize()));
			temp_EdgeSegmentRotatedBox.setRotation(myRotation.getCopy());
			temp_EdgeSegmentRotatedBox.setDefaultRotation(myDefaultRotation);
			temp_EdgeSegmentRotatedBox.setAffixment(myAffixment);
			EdgeSegment temp_EdgeSegment = temp_EdgeSegmentRotatedBox;
			return temp_EdgeSegment;
		}
		
		public virtual int  getX()
		{
			int temp_int;
			if (myCenter == null || mySize == null)
			{
				temp_int = 0;
			}
			else
			{
				// Same left edge as getBounds, or 0 when center or size is missing.
				temp_int = myCenter.x - mySize.width / 2;
			}
			return temp_int;
		}
		
		public virtual int  getY()
		{
			int temp_int;
			if (myCenter == null || mySize == null)
			{
				temp_int = 0;
			}
			else
			{
				temp_int = myCenter.y - mySize.height / 2;
			}
			return temp_int;
		}
		
		public virtual double  getCosRA()
		{
			// By the angle difference identity this is cos(r - d), where the rotation holds cos r
			// and sin r and d is the default angle; rotatePoint uses the same value.
			double temp_double = myRotation.getCos() * java.lang.Math.cos(myDefaultRotation) + myRotation.getSin() * java.lang.Math.sin(myDefaultRotation);
			return temp_double;
		}
		
		public virtual double  getSinRA()
		{
			// Likewise sin(r - d); with d = 0 it is just the rotation's sine.
			double temp_double = myRotation.getSin() * java.lang.Math.cos(myDefaultRotation) - myRotation.getCos() * java.lang.Math.sin(myDefaultRotation);
			return temp_double;
		}
		
		public virtual void  setRotation(Rotation rotation)
		{
			myRotation = rotation;
		}
		
		public virtual void  setDefaultRotation(double angle)
		{
			myDefaultRotation = angle;
		}
		
		public virtual double  getDefaultRotation()
		{
			double temp_double = myDefaultRotation;
			return temp_double;
		}
		
		public virtual void  setAffixment(sbyte affixment)
		{
			EdgeSegmentRotatedBoxImpl temp_EdgeSegmentRotatedBoxImpl = this;
			// Unknown values are ignored, so the previous affixment stays.
			if (temp_EdgeSegmentRotatedBoxImpl.isKnownAffixment(affixment))
			{
				myAffixment = affixment;
			}
		}
		
		public virtual sbyte getAffixment()
		{
			sbyte temp_byte = myAffixment;
			return temp_byte;
		}
		
		private bool isKnownAffixment(sbyte affixment)
		{
			int temp_int;
			if (affixment != EdgeSegmentRotatedBoxImpl.BEGIN_AFFIXMENT && affixment != EdgeSegmentRotatedBoxImpl.END_AFFIXMENT)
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
		
		public override bool intersectsWithRectangle(java.awt.Rectangle rect)
		{
			bool temp_boolean = false;
			return temp_boolean;
		}
		
		public override java.awt.Point getCorner(sbyte cornerName)
		{
			// The corner is taken from the unrotated bounds and then turned about the center in
			// place.
			java.awt.Point temp_point = BoxInfo.getCorner(getBounds(), cornerName);
			rotatePoint(temp_point);
			java.awt.Point temp_point2 = temp_point;
			return temp_point2;
		}
		
		/// <summary> The method will move  the segment in direction  of movement  because
		/// it inital position  was not updated but on the screen  was moved
		/// (sounds like a  bad designe of the things
		/// </summary>
		public override void applyParallelTranslation(java.awt.Point moveVector)
		{
			// Only the center moves and the rotation stays; myCenter must be set.
			myCenter.translate(moveVector.x, moveVector.y);
		}
		
		public override EdgeSegment getCopy()
		{
			// Center and size get new Point and Dimension objects and the rotation is taken
			// through getCopy; nulls stay null.
			EdgeSegmentRotatedBox temp_EdgeSegmentRotatedBox = new EdgeSegmentRotatedBoxImpl((myCenter != null) ? new java.awt.Point(myCenter) : null, (mySize != null) ? new java.awt.Dimension(mySize) : null);
			temp_EdgeSegmentRotatedBox.setRotation((myRotation != null) ? myRotation.getCopy() : null);
			temp_EdgeSegmentRotatedBox.setDefaultRotation(myDefaultRotation);
			temp_EdgeSegmentRotatedBox.setAffixment(myAffixment);
			EdgeSegment temp_EdgeSegment = temp_EdgeSegmentRotatedBox;
			return temp_EdgeSegment;
		}
		
		public override bool  isValid()
		{
			int temp_int;
			// Requires center, size and rotation to be present and the rotation itself to report
			// valid.
			if (myCenter == null || mySize == null || myRotation == null || !myRotation.isValid())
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
			// Ends of the left edge of the unrotated box, top then bottom, before rotation about
			// the center; myCenter and mySize must be set.
			java.awt.Point temp_point = new java.awt.Point(myCenter.x - mySize.width / 2, myCenter.y - mySize.height / 2);
			java.awt.Point temp_point2 = new java.awt.Point(myCenter.x - mySize.width / 2, myCenter.y + mySize.height / 2);
			rotatePoint(temp_point);
			rotatePoint(temp_point2);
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
			// Returns that one rotated edge as a single-element array.
			temp_arr_PlaneSegment[0] = new PlaneSegment(temp_point, temp_point2);
			PlaneSegment[] temp_arr_PlaneSegment2 = temp_arr_PlaneSegment;
			return temp_arr_PlaneSegment2;
		}
		
		public override PlaneSegment[] getOutSegments()
		{
			// Builds the same rotated left edge as getInSegments.
			java.awt.Point temp_point = new java.awt.Point(myCenter.x - mySize.width / 2, myCenter.y - mySize.height / 2);
			java.awt.Point temp_point2 = new java.awt.Point(myCenter.x - mySize.width / 2, myCenter.y + mySize.height / 2);
			rotatePoint(temp_point);
			rotatePoint(temp_point2);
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
			temp_arr_PlaneSegment[0] = new PlaneSegment(temp_point, temp_point2);
			PlaneSegment[] temp_arr_PlaneSegment2 = temp_arr_PlaneSegment;
			return temp_arr_PlaneSegment2;
		}
		
		//#
		//# @param      g   The Graphics on which the picture of the edge should be shown (for debug)
		//#
		public override void  paint(java.awt.Graphics g)
		{
			java.awt.Rectangle temp_rectangle = getBounds();
			// Nothing is drawn while center or size is unset.
			if (temp_rectangle == null)
			{
				return ;
			}
			java.awt.Point temp_point = BoxInfo.getCorner(temp_rectangle, BoxInfo.LEFT_TOP_CORNER);
			java.awt.Point temp_point2 = BoxInfo.getCorner(temp_rectangle, BoxInfo.RIGHT_TOP_CORNER);
			java.awt.Point temp_point3 = BoxInfo.getCorner(temp_rectangle, BoxInfo.LEFT_BOTTOM_CORNER);
			java.awt.Point temp_point4 = BoxInfo.getCorner(temp_rectangle, BoxInfo.RIGHT_BOTTOM_CORNER);
			// All four corners are turned about the center, then joined top-left, top-right,
			// bottom-right, bottom-left and back, outlining the rotated box.
			rotatePoint(temp_point);
			rotatePoint(temp_point2);
			rotatePoint(temp_point3);
			rotatePoint(temp_point4);
			g.drawLine(temp_point.x, temp_point.y, temp_point2.x, temp_point2.y);
			g.drawLine(temp_point2.x, temp_point2.y, temp_point4.x, temp_point4.y);
			g.drawLine(temp_point4.x, temp_point4.y, temp_point3.x, temp_point3.y);
			g.drawLine(temp_point3.x, temp_point3.y, temp_point.x, temp_point.y);
		}

		//#
		//# Rotate the box due to the given plane
		//# @param segment      a plane segment
		//#
		private void  rotateAlong(PlaneSegment segment)
		{
			PlaneLine temp_line = new PlaneLine(segment.getStartPoint(), segment.getEndPoint());
			// A line that PlaneLine reports as invalid leaves the rotation unchanged.
			if (!temp_line.isValid())
			{
				return ;
			}
			// Cosine takes the line's sinPHY and sine the negated cosPHY; if those are the sine
			// and cosine of the line angle φ, the box's rotation becomes φ minus 90 degrees.
			myRotation.setCos(temp_line.sinPHY());
			myRotation.setSin(- 1 * temp_line.cosPHY());
		}
		
		/// <summary> This method  aims to  calculate of position  of  the segment
		/// according to  the position of end points of adjacent line segment.
		/// Usually the segment is  placed on  the middle of line starting
		/// from left or right point of line.
		/// 
		/// </summary>
		public virtual void  attachToLineSegment(EdgeSegmentLine lineSegment)
		{
			EdgeSegmentRotatedBoxImpl temp_EdgeSegmentRotatedBoxImpl = this;
			java.awt.Point temp_point = lineSegment.getOutPoint();
			java.awt.Point temp_point2 = lineSegment.getInPoint();
			// Without both end points of the line the box is neither turned nor moved.
			if (temp_point == null || temp_point2 == null)
			{
				return ;
			}
			// A missing center is created so its coordinates can be assigned below.
			if (myCenter == null)
			{
				myCenter = new java.awt.Point(0, 0);
			}
			
			PlaneSegment temp_line = new PlaneSegment(temp_point, temp_point2);
			// The box is turned to follow the line before it is positioned; an invalid line skips
			// the turn, but positioning still goes on.
			temp_EdgeSegmentRotatedBoxImpl.rotateAlong(temp_line);
			
			// Fraction of the line's length covered by half the box width, capped at 1. For an out
			// point (0,0), an in point (100,0) and width 40 it is 0.2, so BEGIN_AFFIXMENT puts the
			// center at (20,0) and END_AFFIXMENT at (80,0), each half a width in from its end.
			double temp_double = java.lang.Math.min(((mySize.width / 2.0) / temp_line.getLength()), 1.0);
			
			if (myAffixment == EdgeSegmentRotatedBoxImpl.BEGIN_AFFIXMENT)
			{
				// Position based on left or begin point
				// at begin of the line
				myCenter.x = com.ms.vjsharp.util.Utilities.doubleToInt(temp_point.x * (1 - temp_double) + temp_point2.x * temp_double);
				myCenter.y = com.ms.vjsharp.util.Utilities.doubleToInt(temp_point.y * (1 - temp_double) + temp_point2.y * temp_double);
			}
			else
			{
				// This interpolation measures from the in point toward the out point, mirroring
				// the begin case.
				if (myAffixment == EdgeSegmentRotatedBoxImpl.END_AFFIXMENT)
				{
					// Position based on right or end point
					myCenter.x = com.ms.vjsharp.util.Utilities.doubleToInt(temp_point.x * temp_double + temp_point2.x * (1 - temp_double));
					myCenter.y = com.ms.vjsharp.util.Utilities.doubleToInt(temp_point.y * temp_double + temp_point2.y * (1 - temp_double));
				}
			}
		}

		//#
		//# Rotates the given point according to the value of rotation sinus and cosinus
		//# @param      p           a point to be rotated
		//#
		public virtual void  rotatePoint(java.awt.Point p)
		{
			// The point is modified in place; null points and a box without a center are left
			// untouched.
			if (p == null)
			{
				return ;
			}
			
			if (myCenter != null)
			{
				// Shift to coordinates relative to the center so the turn happens about it.
				p.x = p.x - myCenter.x;
				p.y = p.y - myCenter.y;
				
				double cos;
				double sin;
				
				// With no default angle the rotation values are used directly; otherwise they
				// match getCosRA and getSinRA.
				if (myDefaultRotation == 0)
				{
					cos = myRotation.getCos();
					sin = myRotation.getSin();
				}
				else
				{
					cos = myRotation.getCos() * java.lang.Math.cos(myDefaultRotation) + myRotation.getSin() * java.lang.Math.sin(myDefaultRotation);
					sin = myRotation.getSin() * java.lang.Math.cos(myDefaultRotation) - myRotation.getCos() * java.lang.Math.sin(myDefaultRotation);
				}
				
				// Standard rotation matrix. With center (10,10), cos 0 and sin 1, the point
				// (20,10) becomes relative (10,0), turns to (0,10) and ends at (10,20).
				double x = (p.x * cos - p.y * sin);
				double y = (p.y * cos + p.x * sin);
				// Results go back to int through Utilities.doubleToInt and are shifted back by the
				// center.
				p.x = com.ms.vjsharp.util.Utilities.doubleToInt(x) + myCenter.x;
				p.y = com.ms.vjsharp.util.Utilities.doubleToInt(y) + myCenter.y;
			}
		}
		
		public override string ToString()
		{
			string res = "";
			return res;
		}
		
		private string getAffixmentName(sbyte affixment)
		{
			// Maps the two affixment constants to text and anything else to unknown.
			switch (affixment)
			{
				
				case EdgeSegmentRotatedBoxImpl.BEGIN_AFFIXMENT: 
					
					return "start";
				
				case EdgeSegmentRotatedBoxImpl.END_AFFIXMENT: 
					
					return "end";
				
				default: 
					
					return "unknown";
				
			}
		}
	}
}
