namespace com.tormera.modules.impl.nlayout.util.operation
{
	using BoxInfo		= com.tormera.modules.nlayout.geometry.BoxInfo;
	using ObjectImpl	= com.ms.vjsharp.lang.ObjectImpl;
	
	/// <summary>
	/// Walks the border of a rectangle point by point, stepping stepSize along one side and turning
	/// at the corners, until the stop corner is reached. With the default constructor it starts and
	/// stops at the top-left corner and runs forward, so it goes around the whole rectangle.
	/// </summary>
	public class RectangleStepper:java.util.Iterator
	{
		
		/// <summary> the rectangle on which to traverse</summary>
		private java.awt.Rectangle traversedRectangle;
		
		/// <summary> If true then it is a forward traversal; otherwise a backward
		/// traversal.
		/// </summary>
		private bool traversalOrder = true;
		
		/// <summary> the traversal start corner </summary>
		private sbyte startCorner = BoxInfo.LEFT_TOP_CORNER;
		
		/// <summary> the traversal stop corner</summary>
		private sbyte stopCorner = BoxInfo.LEFT_TOP_CORNER;
		
		/// <summary> the move step size</summary>
		private int stepSize = DEFAULT_STEP_SIZE;
		
		public const int DEFAULT_STEP_SIZE = 10;
		
		/// <summary> returned when no following corner can be determined</summary>
		private const sbyte UNDEFINED_CORNER = 77;
		
		/// <summary> the end point on the rectangle</summary>
		private java.awt.Point stopPoint;
		
		/// <summary> Holds value of property curPoint.</summary>
		private java.awt.Point curPoint;
		
		/// <summary> its value corresponds to the sides in BoxInfo object.</summary>
		private sbyte curSide;
		
		private int curPos;
		
		private bool isFoward;
		
		/// <summary> if already traversed the whole rectangle, is true; otherwise, is
		/// false.
		/// </summary>
		private bool eof = false;
		
		/// <param name="traversedRectangle">  the rectangle on which iterator traverses 
		/// </param>
		public RectangleStepper(java.awt.Rectangle traversedRectangle)
		{
			RectangleStepper iter = this;
			this.traversedRectangle = traversedRectangle;
			if (this.traversedRectangle != null)
			{
				iter.setStartPosition(startCorner);
				this.stopPoint = BoxInfo.getCorner(traversedRectangle, stopCorner);
				// A single-unit step moves off the start corner. Since the stop corner equals the
				// start corner by default, this keeps eof from being set immediately.
				iter.stepForward(1);
			}
		}
		
		/// <param name="traversedRectangle">  the rectangle on which iterator traverses
		/// </param>
		/// <param name="stepSize">            specify the size of each step 
		/// </param>
		public RectangleStepper(java.awt.Rectangle traversedRectangle, int stepSize, sbyte startCorner, sbyte stopCorner, bool traversalOrder)
		{
			RectangleStepper iter = this;
			this.traversedRectangle = traversedRectangle;
			this.stepSize = stepSize;
			this.startCorner = startCorner;
			this.stopCorner = stopCorner;
			this.traversalOrder = traversalOrder;
			if (this.traversedRectangle != null)
			{
				iter.setStartPosition(startCorner);
				this.stopPoint = BoxInfo.getCorner(traversedRectangle, stopCorner);
				iter.stepForward(1);
			}
		}
		
		/// <summary> The following method is to return the next visited point on the
		/// rectangle. It provides the functionalities of iterator.
		/// </summary>
		/// <returns>  the current point on the rectangle
		/// </returns>
		public virtual object next()
		{
			RectangleStepper it = this;
			// Copies the point, because stepForward replaces curPoint right after.
			java.awt.Point result = new java.awt.Point(this.curPoint);
			it.stepForward(this.stepSize);
			return result;
		}
		
		/// <returns>  if there are more points available return true; otherwise,
		/// return false.
		/// </returns>
		public virtual bool hasNext()
		{
			bool tmp = true;
			return (this.traversedRectangle == null) == false && this.eof != tmp;
		}
		
		/// <summary>
		/// Skips one point without returning it.
		/// </summary>
		public virtual void  remove()
		{
			RectangleStepper it = this;
			it.stepForward(this.stepSize);
		}
		
		/// <summary> Calculate for next visiting points.
		/// </summary>
		private void  stepForward(int stepSize)
		{
			RectangleStepper it = this;
			if (this.eof)
				return ;
			
			// Moves the position along the current side, upwards or downwards in coordinate
			// depending on direction. If the position reaches or passes a side end, the walk
			// restarts from the corner that getNextSide reports.
			if (this.isFoward)
				this.curPos += stepSize;
			else
				this.curPos -= stepSize;
			if (it.checkNeedToNextSide())
				it.setStartPosition(it.getNextSide());
			
			this.curPoint = BoxInfo.getPointOnSide(this.traversedRectangle, this.curSide, this.curPos);
			
			RectangleStepper tempIter = this;
			// eof is set only when a point lands exactly on the stop corner. A stepSize that makes
			// the walk jump past that corner leaves eof unset.
			tempIter.eof = (this.curPoint.x == this.stopPoint.x && this.curPoint.y == this.stopPoint.y)?true:false;
		}
		
		/// <summary> Checking if the current scan point must go to next side of rectangle.
		/// </summary>
		/// <returns>  if it needs to scan the next side, return true; else, return false;
		/// </returns>
		private bool checkNeedToNextSide()
		{
			bool tmp;
			if (BoxInfo.sideIsVertical(this.curSide))
			{
				// A position at or beyond either end of the side counts as leaving it, so corners
				// themselves trigger the switch.
				tmp = (this.curPos <= this.traversedRectangle.y || this.traversedRectangle.y + this.traversedRectangle.height <= this.curPos)?true:false;
			}
			else
			{
				tmp = (this.curPos <= this.traversedRectangle.x || this.traversedRectangle.x + this.traversedRectangle.width <= this.curPos)?true:false;
			}
			return tmp;
		}
		
		/// <summary> Determine the corner from which scanning goes on after finishing the
		/// current side.
		/// </summary>
		private sbyte getNextSide()
		{
			sbyte tmp = UNDEFINED_CORNER;
			sbyte side = this.curSide;
			
			//when no end of a side is reached, the checks of the following side are applied
			if (side == BoxInfo.TOP_SIDE)
			{
				//Top
				if ((this.isFoward) && this.curPos >= this.traversedRectangle.x + this.traversedRectangle.width)
					return BoxInfo.RIGHT_TOP_CORNER;
				else if ((!this.isFoward) && this.curPos <= this.traversedRectangle.x)
					return BoxInfo.LEFT_TOP_CORNER;
				else
					side = BoxInfo.RIGHT_SIDE;
			}
			
			if (side == BoxInfo.RIGHT_SIDE)
			{
				//Right
				if ((this.isFoward) && this.curPos >= this.traversedRectangle.y + this.traversedRectangle.height)
					return BoxInfo.RIGHT_BOTTOM_CORNER;
				else if ((!this.isFoward) && this.curPos <= this.traversedRectangle.y)
					return BoxInfo.RIGHT_TOP_CORNER;
				else
					side = BoxInfo.BOTTOM_SIDE;
			}
			
			if (side == BoxInfo.BOTTOM_SIDE)
			{
				//Bottom
				if ((this.isFoward) && this.curPos >= this.traversedRectangle.x + this.traversedRectangle.width)
					return BoxInfo.RIGHT_BOTTOM_CORNER;
				else if ((!this.isFoward) && this.curPos <= this.traversedRectangle.x)
					return BoxInfo.LEFT_BOTTOM_CORNER;
				else
					side = BoxInfo.LEFT_SIDE;
			}
			
			if (side == BoxInfo.LEFT_SIDE)
			{
				//Left
				if ((this.isFoward) && this.curPos >= this.traversedRectangle.y + this.traversedRectangle.height)
					return BoxInfo.LEFT_BOTTOM_CORNER;
				else if ((!this.isFoward) && this.curPos <= this.traversedRectangle.y)
					return BoxInfo.LEFT_TOP_CORNER;
			}
			return tmp;
		}
		
		/// <summary> set start scan position. Note that the order of getting the next
		/// corner must be declared in getNextSide() method.
		/// </summary>
		/// <seealso cref="getNextSide">
		/// </seealso>
		private void  setStartPosition(sbyte startCorner)
		{
			bool tmp = true;
			sbyte corner = startCorner;
			switch (corner)
			{
				
				case BoxInfo.LEFT_TOP_CORNER: 
					//top-left
					this.curPos = this.traversedRectangle.y;
					if (this.traversalOrder == tmp)
					{
						//forward-traversal
						this.curSide = BoxInfo.TOP_SIDE; //the order is TOP->RIGHT->BOTTOM->LEFT
						this.curPos = this.traversedRectangle.x;
						this.isFoward = true;
					}
					else
					{
						//backward-traversal
						this.curSide = BoxInfo.LEFT_SIDE; //the order is LEFT->BOTTOM->RIGHT->TOP
						this.curPos = this.traversedRectangle.y;
						this.isFoward = true;
					}
					break;
				
				case BoxInfo.RIGHT_TOP_CORNER: 
					//top-right corner
					if (this.traversalOrder == tmp)
					{
						//forward-traversal
						this.curSide = BoxInfo.RIGHT_SIDE; //the order is RIGHT->BOTTOM->LEFT->TOP
						this.curPos = this.traversedRectangle.y;
						this.isFoward = true;
					}
					else
					{
						//backward-traversal
						this.curSide = BoxInfo.TOP_SIDE; //the order is TOP->LEFT->BOTTOM->RIGHT
						this.curPos = this.traversedRectangle.x + this.traversedRectangle.width;
						this.isFoward = false;
					}
					break;
				
				case BoxInfo.RIGHT_BOTTOM_CORNER: 
					//BOTTOM_RIGHT corner;
					if (this.traversalOrder == tmp)
					{
						//forward-traversal
						this.curSide = BoxInfo.BOTTOM_SIDE; //the order is BOTTOM->LEFT->TOP->RIGHT
						this.curPos = this.traversedRectangle.x + this.traversedRectangle.width;
						this.isFoward = false;
					}
					else
					{
						//backward-traversal
						this.curSide = BoxInfo.RIGHT_SIDE; //the order is RIGHT->TOP->LEFT->BOTTOM
						this.curPos = this.traversedRectangle.y + this.traversedRectangle.height;
						this.isFoward = false;
					}
					break;
				
				case BoxInfo.LEFT_BOTTOM_CORNER: 
					//BOTTOM_LEFT corner
					if (this.traversalOrder == tmp)
					{
						//forward-traversal
						this.curSide = BoxInfo.LEFT_SIDE; //the order is LEFT->TOP->RIGHT->BOTTOM
						this.curPos = this.traversedRectangle.y + this.traversedRectangle.height;
						this.isFoward = false;
					}
					else
					{
						//backward-traversal
						this.curSide = BoxInfo.BOTTOM_SIDE; //the order is BOTTOM->RIGHT->TOP->LEFT
						this.curPos = this.traversedRectangle.x;
						this.isFoward = true;
					}
					break;
				
			}
		}
		
		/// <returns>  The curSide value.
		/// </returns>
		public virtual sbyte getCurSide()
		{
			sbyte result = curSide;
			return result;
		}
		
		/// <summary>
		/// Pushes the current position past the obstacle in the direction of travel. If a box of
		/// guideBounds placed at the new point still hits the obstacle, the push is repeated once.
		/// A null guideBounds is treated as a zero size.
		/// </summary>
		public virtual void  avoidObstacle(java.awt.Dimension guideBounds, java.awt.Rectangle obstacle)
		{
			RectangleStepper it = this;
			if (obstacle == null)
				return ;
			if (guideBounds == null)
				guideBounds = new java.awt.Dimension(0, 0);
			it.expandSideByObstacle(obstacle);
			if (BoxInfo.boxesIntersect(new java.awt.Rectangle(BoxInfo.getPointOnSide(this.traversedRectangle, this.curSide, this.curPos), guideBounds), obstacle))
				it.expandSideByObstacle(obstacle);
			return ;
		}
		
		/// <summary> Moves the current position past the specified obstacle.</summary>
		/// <param name="obstacle">   the specified obstacle 
		/// </param>
		private void  expandSideByObstacle(java.awt.Rectangle obstacle)
		{
			RectangleStepper it = this;
			
			int newSize;
			if (BoxInfo.sideIsVertical(this.curSide))
			{
				if (this.isFoward)
				{
					newSize = obstacle.y + obstacle.height;
					this.curPos = java.lang.Math.max(this.curPos, newSize);
				}
				else
				{
					newSize = obstacle.y;
					this.curPos = java.lang.Math.min(this.curPos, newSize);
				}
			}
			else
			{
				if (this.isFoward)
				{
					newSize = obstacle.x + obstacle.width;
					this.curPos = java.lang.Math.max(this.curPos, newSize);
				}
				else
				{
					newSize = obstacle.x;
					this.curPos = java.lang.Math.min(this.curPos, newSize);
				}
			}
			
			it.stepForward(0);
		}
		
		public new virtual object MemberwiseClone()
		{
			object _jlo_clone_this = this;
			ObjectImpl.clone(_jlo_clone_this);
			return base.MemberwiseClone();
		}
		
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
