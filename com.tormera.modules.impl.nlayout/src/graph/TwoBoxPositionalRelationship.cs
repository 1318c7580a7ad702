/*
 * Works out how a connector should attach two boxes by looking at where they sit relative to each
 * other. A caller supplies both rectangles through the constructor or init(Rectangle, Rectangle);
 * init then sorts the pair into one of four cases. The test is whether BoxInfo returns an x
 * intersection, a y intersection, both or neither. For each box it records an attach side code, an
 * attach group code, a direction and a default coordinate, which the getters return afterwards.
 * getCase later reads the start group to report a side case or a corner case.
 */
namespace com.tormera.modules.impl.nlayout.graph
{
	using BoxInfo=com.tormera.modules.nlayout.geometry.BoxInfo;
	using LineSegment=com.tormera.modules.nlayout.geometry.LineSegment;
	using BoxAttachPermission=com.tormera.modules.nlayout.graph.edge.BoxAttachPermission;
	using java.util;
    using System;
	public class TwoBoxPositionalRelationship
	{
		/// <summary>
		/// These values are powers of two, and getCase returns exactly one of them.
		/// </summary>
		public const sbyte SIDE_CASE = 1;
		public const sbyte CORNER_CASE = 2;
		public const sbyte INVALID_CASE = 4;
		private java.awt.Rectangle startBox;
		private java.awt.Rectangle endBox;
		private sbyte startAttachSide;
		private sbyte endAttachSide;
		private sbyte startAttachGroup;
		private sbyte endAttachGroup;
		private BoxAttachPermission startAttachPermission;
		private BoxAttachPermission endAttachPermission;
		private sbyte startDirection;
		private sbyte endDirection;
		/// <summary>
		/// These are the values held by startDirection and endDirection; the setters store any
		/// sbyte without checking it.
		/// </summary>
		public const sbyte INCREASE = 1;
		public const sbyte DECREASE = 2;
		private int defaultPointForStartGroup;
		private int defaultPointForEndGroup;
		/// <summary>
		/// This is a sentinel meaning no default point applies. It is set before init runs, and
		/// again when the two boxes intersect on both axes.
		/// </summary>
		public const int UNDEFINED_DEFAULT_POINT = int.MinValue;
		public TwoBoxPositionalRelationship()
		{
		    startBox = null;
		    endBox = null;
		    startAttachPermission=null;
		    endAttachPermission=null;
		    startDirection=INCREASE;
		    endDirection=INCREASE;
		    defaultPointForStartGroup=UNDEFINED_DEFAULT_POINT;
		    defaultPointForEndGroup=UNDEFINED_DEFAULT_POINT;
		    // Only this constructor seeds the sides and groups with setCurrentAttachSides. With
		    // the two-box constructor and a null box, they stay at their zero default.
		    setCurrentAttachSides();
            }
		
		public TwoBoxPositionalRelationship(java.awt.Rectangle startBox, java.awt.Rectangle endBox)
		{
		    this.startBox = null;
		    this.endBox = null;
		    startAttachPermission=null;
		    endAttachPermission=null;
		    startDirection=INCREASE;
		    endDirection=INCREASE;
		    defaultPointForStartGroup=UNDEFINED_DEFAULT_POINT;
		    defaultPointForEndGroup=UNDEFINED_DEFAULT_POINT;
		    init(startBox, endBox);
		}
		
		public virtual void  init(java.awt.Rectangle startBox, java.awt.Rectangle endBox)
		{
			this.startBox = startBox;
			this.endBox = endBox;
			init();
		}
		
		public virtual void init()
		{
			// With either box null, every result field keeps the value it already had. Nothing is
			// recomputed.
			if (startBox == null || endBox == null)
			{
				return ;
			}
			LineSegment xIntersection = BoxInfo.getBoxesXIntersection(startBox, endBox);
			LineSegment yIntersection = BoxInfo.getBoxesYIntersection(startBox, endBox);
			// Only the x ranges intersect, so the y positions decide the sides. Example:
			// start.y=100 and end.y=20 gives start side 12 and end side 16. Each group equals its
			// side.
			if (xIntersection != null && yIntersection == null)
			{
				if (startBox.y > endBox.y)
				{
					this.startAttachSide = 12;
					this.endAttachSide = 16;
				}
				else
				{
					this.startAttachSide = 16;
					this.endAttachSide = 12;
				}
				this.startAttachGroup = this.startAttachSide;
				this.endAttachGroup = this.endAttachSide;
				// Both ends share one direction. It is DECREASE only when the start box begins to
				// the right of the end box.
				if (startBox.x > endBox.x)
				{
					startDirection=DECREASE;
					endDirection=DECREASE;
				}
				else
				{
					startDirection=INCREASE;
					endDirection=INCREASE;
				}
		        // The default point for both groups is the centre of the shared x segment,
		        // converted to an int.
		        this.defaultPointForStartGroup=com.ms.vjsharp.util.Utilities.floatToInt(xIntersection.getCenter());
		        this.defaultPointForEndGroup=this.defaultPointForStartGroup;
			}
			else if (xIntersection == null && yIntersection != null)
			{
				// This is the same idea with the axes swapped. The x order picks the sides, the y
				// order picks the direction, and the y intersection centre is the default point.
				if (startBox.x > endBox.x)
				{
					this.startAttachSide = 18;
					this.endAttachSide = 14;
				}
				else
				{
					this.startAttachSide = 14;
					this.endAttachSide = 18;
				}
				this.startAttachGroup = this.startAttachSide;
				this.endAttachGroup = this.endAttachSide;

                if(startBox.y > endBox.y)
                {
                    startDirection=DECREASE;
                    endDirection=DECREASE;
                }
                else
                {
                    startDirection=INCREASE;
                    endDirection=INCREASE;
                }
		        this.defaultPointForStartGroup=com.ms.vjsharp.util.Utilities.floatToInt(yIntersection.getCenter());
		        this.defaultPointForEndGroup=this.defaultPointForStartGroup;
			}
			else if (xIntersection == null && yIntersection == null)
			{
				// This is the vector from the start box centre to the end box's top-left corner.
				// Example: start (0,0,40,20) and end at (100,50) gives (100-20, 50-10) = (80,40),
				// so the first branch runs. If either component is exactly 0, no branch matches
				// and the earlier values remain.
				java.awt.Point boxPositionInfo = new java.awt.Point(endBox.x-(startBox.x+startBox.width/2), endBox.y-(startBox.y+startBox.height/2));

				if (boxPositionInfo.x > 0 && boxPositionInfo.y > 0)
				{
					this.startAttachSide = 16;
					this.endAttachSide = 18;
					this.startAttachGroup = 15;
					this.endAttachGroup = 11;
					
						startDirection=DECREASE;
						endDirection=INCREASE;

				    // The default point for the start group is the start box's right edge x. For
				    // the end group it is the end box's top y.
				    this.defaultPointForStartGroup=startBox.x + startBox.width;
				    this.defaultPointForEndGroup=endBox.y;
				}
				else if (boxPositionInfo.x > 0 && boxPositionInfo.y < 0)
				{
					this.startAttachSide = 14;
					this.endAttachSide = 16;
					this.startAttachGroup = 13;
					this.endAttachGroup = 17;
					
						startDirection=INCREASE;
						endDirection=INCREASE;

				    // Here the start group takes the start box's top y, and the end group takes
				    // the end box's left x.
				    this.defaultPointForStartGroup=startBox.y;
				    this.defaultPointForEndGroup=endBox.x;
				}
				else if (boxPositionInfo.x < 0 && boxPositionInfo.y > 0)
				{
					this.startAttachSide = 18;
					this.endAttachSide = 12;
					this.startAttachGroup = 17;
					this.endAttachGroup = 13;
					
						startDirection=DECREASE;
						endDirection=DECREASE;

    				// The defaults here are the start box's bottom y and the end box's right edge
    				// x.
    				this.defaultPointForStartGroup=startBox.y + startBox.height;
				    this.defaultPointForEndGroup=endBox.x + endBox.width;
				}
				else if (boxPositionInfo.x < 0 && boxPositionInfo.y < 0)
				{
					this.startAttachSide = 12;
					this.endAttachSide = 14;
					this.startAttachGroup = 11;
					this.endAttachGroup = 15;
					
						startDirection=INCREASE;
						endDirection=DECREASE;

				    // The defaults here are the start box's left x and the end box's bottom y.
				    this.defaultPointForStartGroup=startBox.x;
				    this.defaultPointForEndGroup=endBox.y + endBox.height;
				}
			}
			else if (xIntersection != null && yIntersection != null)
			{
				// The boxes intersect on both axes, so no default point applies. Every pairing of
				// a start side with an end side is scored instead.
				startDirection=INCREASE;
				endDirection=INCREASE;
				this.defaultPointForStartGroup=UNDEFINED_DEFAULT_POINT;
				this.defaultPointForEndGroup=UNDEFINED_DEFAULT_POINT;
			   // The TreeMap keeps the scores in ascending order. When two pairs have the same
			   // score, put replaces the earlier pair, so the pair met last in iteration wins.
			   TreeMap theAttachListOrderedBySide = new TreeMap();
				java.util.Iterator sideAIterator = BoxInfo.getSidesIterator();
				while (sideAIterator.hasNext())
				{
					java.lang.Byte attachedSideA = (java.lang.Byte) sideAIterator.next();
					java.util.Iterator sideBIterator = BoxInfo.getSidesIterator();
					while (sideBIterator.hasNext())
					{
						java.lang.Byte attachedSideB = (java.lang.Byte) sideBIterator.next();
						java.awt.Point currentAttach = new java.awt.Point(attachedSideA.intValue(), attachedSideB.intValue());

						// A result of -1 means the two sides do not share a constant coordinate,
						// and that pair is left out of the map.
						int currentSideConstantCoordinateDeviation = sideConstantCoordinateDeviation((sbyte) currentAttach.x, (sbyte) currentAttach.y);

						if (currentSideConstantCoordinateDeviation != -1)
						{
							theAttachListOrderedBySide.put(new java.lang.Integer(currentSideConstantCoordinateDeviation), currentAttach);
						}
					}
				}
				
				// firstKey returns the smallest deviation, which belongs to the two sides whose
				// constant coordinates lie closest together.
				java.lang.Integer smallestSideDeviationCoordinate = (java.lang.Integer) theAttachListOrderedBySide.firstKey();
				if (smallestSideDeviationCoordinate == null)
				{
					setCurrentAttachSides();
				}
				else
				{
					java.awt.Point smallestAttachSides = (java.awt.Point) theAttachListOrderedBySide.get(smallestSideDeviationCoordinate);
					
					if (smallestAttachSides == null)
					{
						setCurrentAttachSides();
					}
					else
					{
						// The closest pair becomes the attach sides, and each group is set equal
						// to its side.
						startAttachSide = (sbyte) smallestAttachSides.x;
						endAttachSide = (sbyte) smallestAttachSides.y;
						
						startAttachGroup=startAttachSide;
						endAttachGroup=endAttachSide;
					}
				}
			}
			// When no permission has been set for a box, the allowed list is every side that
			// BoxInfo reports.
			java.util.ArrayList allowedStart=getSidesToCheck(startAttachPermission);
			java.util.ArrayList allowedEnd=getSidesToCheck(endAttachPermission);

			if(!allowedStart.contains(new java.lang.Byte(startAttachSide))){
			}
			if(allowedEnd.contains(new java.lang.Byte(endAttachSide))){
			}
		}

	   /// <summary>
	   /// Sets Default boxes attaching sides.
	   /// </summary>		
		private void  setCurrentAttachSides()
		{
			// The no-arg constructor uses this as its starting state. init also falls back to it
			// in the intersecting case.
			startAttachGroup = 12;
			endAttachGroup = 12;
			startAttachSide=startAttachGroup;
			endAttachSide=endAttachGroup;
		}
		
		/// <summary>
		/// Returns how much two boxes sides that have the same attach side coordinate differ
		/// by that attach side coordinate.
		/// Returns -1 if attach sides compared (like left side of one box and top side of another)
		/// have different constant coordinate.
		/// </summary>
		private int sideConstantCoordinateDeviation(sbyte attachedSideA, sbyte attachedSideB)
		{
			// Example: if startBox's coordinate for side A is 10 and endBox's for side B is 30,
			// the result is 20. Math.Abs keeps every real result at zero or above, so -1 stays
			// distinct.
			int theDifference;
			if (BoxInfo.getSideConstantCoordinate(attachedSideA) != BoxInfo.getSideConstantCoordinate(attachedSideB))
			{
				theDifference = -1;
			}
			else
			{
				theDifference = System.Math.Abs(BoxInfo.getSideConstantCoordinateValue(startBox, attachedSideA) - BoxInfo.getSideConstantCoordinateValue(endBox, attachedSideB));
			}
			
			return theDifference;
		}
		
		public virtual sbyte getStartAttachSide()
		{
			sbyte result = this.startAttachSide;
			return result;
		}
		
		public virtual sbyte getEndAttachSide()
		{
			sbyte result = this.endAttachSide;
			return result;
		}
		
		public virtual sbyte getStartAttachGroup()
		{
			sbyte result = this.startAttachGroup;
			return result;
		}
		
		public virtual sbyte getEndAttachGroup()
		{
			sbyte result = this.endAttachGroup;
			return result;
		}
		
		public virtual java.awt.Rectangle getStartBox()
		{
			java.awt.Rectangle result = this.startBox;
			return result;
		}
		
		public virtual java.awt.Rectangle getEndBox()
		{
			java.awt.Rectangle result = this.endBox;
			return result;
		}
		
		public virtual bool isValid()
		{
			// This checks only that both boxes are set. It does not check whether init assigned
			// any sides.
			bool result = startBox != null && endBox != null;
			return result;
		}

		public virtual sbyte getCase()
		{
		    sbyte result;
		    // The corner test runs first, and only the start group is examined; the end group does
		    // not affect the result.
		    if (BoxInfo.cornerIsValid(startAttachGroup))
		        result=CORNER_CASE;
		        else
		        if (BoxInfo.sideIsValid(startAttachGroup))
		                    result=SIDE_CASE;
		                    else
		                    result=INVALID_CASE;
				return result;
		       }
		
		public virtual void  setStartBoxAttachPermission(BoxAttachPermission startBoxAttachPermission)
		{
			this.startAttachPermission = startBoxAttachPermission;
		}
		
		public virtual void  setEndBoxAttachPermission(BoxAttachPermission endBoxAttachPermission)
		{
			this.endAttachPermission = endBoxAttachPermission;
		}

		public virtual BoxAttachPermission getStartBoxAttachPermission()
		{
			BoxAttachPermission result = this.startAttachPermission;
			return result;
		}

		public virtual BoxAttachPermission getEndBoxAttachPermission()
		{
			BoxAttachPermission result = this.endAttachPermission;
			return result;
		}

		public virtual void  setStartDirection(sbyte direction)
		{
			this.startDirection = direction;
		}
		public virtual sbyte getStartDirection()
		{
			sbyte result = this.startDirection;
			return result;
		}

		public virtual void  setEndDirection(sbyte direction)
		{
			this.endDirection = direction;
		}
		public virtual sbyte getEndDirection()
		{
			sbyte result = this.endDirection;
			return result;
		}
		public virtual int getDefaultPointForStartGroup()
		{
			int value = this.defaultPointForStartGroup;
			return value;
		}
		public virtual int getDefaultPointForEndGroup()
		{
			int value = this.defaultPointForEndGroup;
			return value;
		}

		private java.util.ArrayList getSidesToCheck(BoxAttachPermission permission)
		{
		    java.util.ArrayList result;
		    // A null permission falls back to the full side list from BoxInfo.
		    if(permission!=null)
		        result=permission.getSidesAvailableToAttach();
		        else
		        result=BoxInfo.getSides();
		    return result;
		}
		
		public  override System.String ToString()
		{
			System.String result = "";
			return result;
		}

		public virtual System.Object MemberwiseClone()
		{
			System.Object objCopy = com.ms.vjsharp.lang.ObjectImpl.clone((System.Object) this);
			
			return objCopy;
		}
	}
}
