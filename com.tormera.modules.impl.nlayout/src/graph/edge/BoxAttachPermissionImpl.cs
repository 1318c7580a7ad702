using System;
using ArrayList = java.util.ArrayList;
using HashMap = java.util.HashMap;
namespace com.tormera.modules.impl.nlayout.graph.edge
{
	using BoxInfo = com.tormera.modules.nlayout.geometry.BoxInfo;
	using LineSegment = com.tormera.modules.nlayout.geometry.LineSegment;
	using BoxAttachPermission = com.tormera.modules.nlayout.graph.edge.BoxAttachPermission;
	using PlaneSegment = com.tormera.modules.nlayout.geometry.PlaneSegment;
	using Rectangle = java.awt.Rectangle;
	using Point = java.awt.Point;
	
	/// <summary>
	/// Records which parts of each box side a connector may attach to. For each side the map holds
	/// null for the whole side, an empty list for none, or segments in relative 0..1 coordinates.
	/// </summary>
	public class BoxAttachPermissionImpl : BoxAttachPermission
	{
		/// <summary>
		/// These side codes are used as map keys and compared against the sides of BoxInfo. They
		/// must match what BoxInfo.sideIsValid accepts.
		/// </summary>
		private const sbyte SIDE_LEFT = 18;
		private const sbyte SIDE_TOP = 12;
		private const sbyte SIDE_RIGHT = 14;
		private const sbyte SIDE_BOTTOM = 16;
		
		private HashMap attachIntervals;
		
		/// <summary> Intervals are set to default.
		/// </summary>
		public BoxAttachPermissionImpl()
		{
			attachIntervals = new HashMap();
			// Null for every side means the whole box is available.
			addAllSidesToMap();
		}
		
		public BoxAttachPermissionImpl(HashMap sidePermissions)
		{
			attachIntervals = new HashMap();
			
			if (sidePermissions == null)
			{
				addAllSidesToMap();
			}
			else
			{
				// The caller's map is used directly, not copied; the empty map made just above is
				// discarded.
				attachIntervals = sidePermissions;
			}
		}
		
		private void  addAllSidesToMap()
		{
			attachIntervals.put(new java.lang.Byte(SIDE_LEFT), null);
			attachIntervals.put(new java.lang.Byte(SIDE_TOP), null);
			attachIntervals.put(new java.lang.Byte(SIDE_RIGHT), null);
			attachIntervals.put(new java.lang.Byte(SIDE_BOTTOM), null);
		}
		
		/// <summary> Gets copy of the atach permission settings.
		/// <p/>
		/// Changes made to the returned object do not affect the original one.
		/// <p/>
		/// 
		/// @return
		/// 
		/// </summary>
		/// <returns> copy of the attach permission settings.
		/// 
		/// </returns>
		public virtual BoxAttachPermission getCopy()
		{
			HashMap sideToIntervalsMap = new HashMap();
			
			// Copies only the sides that BoxInfo lists, so any other keys in the map are dropped
			// from the copy.
			java.util.Iterator it = BoxInfo.getSidesIterator();
			
			while (it.hasNext())
			{
				java.lang.Byte b = (java.lang.Byte) it.next();
				sbyte sideNo = b.byteValue();
				
				sideToIntervalsMap.put(b, getSideCopy(sideNo));
			}
			
			return new BoxAttachPermissionImpl(sideToIntervalsMap);
		}
		
		/// <summary> Gets copy of attach intervals.
		/// 
		/// </summary>
		/// <param name="sideNo">
		/// box side number.
		/// 
		/// </param>
		/// <returns> copy of the attach intervals.
		/// 
		/// </returns>
		private ArrayList getSideCopy(sbyte sideNo)
		{
			if (!BoxInfo.sideIsValid(sideNo))
			{
				return null;
			}
			ArrayList attachIntervals = (ArrayList) this.attachIntervals.get(new java.lang.Byte(sideNo));
			
			if (attachIntervals == null)
			{
				// Null is kept as null, so a wholly available side stays wholly available in the
				// copy.
				return null;
			}
			
			ArrayList intervalsCopy = new ArrayList();
			
			for (int i = 0; i < attachIntervals.size(); i++)
			{
				// Each segment is copied, so changing the copy leaves this object unaffected.
				intervalsCopy.add(((LineSegment) attachIntervals.get(i)).getCopy());
			}
			
			return intervalsCopy;
		}
		
		/// <summary> Sets availability for a side.
		/// <p/>
		/// If <code>true</code> - whole side is allowed to attach.
		/// <p/>
		/// If <code>false</code> - whole side is not allowed to attach.
		/// <p/>
		/// 
		/// @param
		/// 
		/// </summary>
		/// <param name="sideNo">
		/// box side number.
		/// 
		/// </param>
		/// <param name="available">
		/// availability.
		/// 
		/// </param>
		/// <returns> <code>true</code> if side can be changed.
		/// <p/>
		/// <code>false</code> if availability cannot be set.
		/// 
		/// </returns>
		public virtual bool setSideAvailability(sbyte sideNo, bool available)
		{
			if (!BoxInfo.sideIsValid(sideNo))
			{
				return false;
			}
			
			if (available)
			{
				// Null marks the whole side usable and discards any intervals set earlier.
				attachIntervals.put(new java.lang.Byte(sideNo), null);
			}
			else
			{
				// An empty list marks the side as fully closed to attaching.
				attachIntervals.put(new java.lang.Byte(sideNo), new ArrayList());
			}
			
			return true;
		}
		
		/// <summary> Is side wholly available for attaching.
		/// 
		/// </summary>
		/// <param name="sideNo">
		/// box side number.
		/// 
		/// </param>
		/// <returns> <code>true</code> if side is wholly aviliable.
		/// <p/>
		/// <code>false</code> if side side is not wholly availablem or side is incorrect
		/// (can be checked by {@link BoxInfo#sideIsValid(byte) sideIsValid(byte side)}).
		/// 
		/// </returns>
		public virtual bool isSideWhollyAvailable(sbyte sideNo)
		{
			if (!BoxInfo.sideIsValid(sideNo))
			{
				return false;
			}
			
			return attachIntervals.get(new java.lang.Byte(sideNo)) == null;
		}
		
		public virtual bool isBoxWhollyAvailable()
		{
			return isSideWhollyAvailable(SIDE_LEFT) && isSideWhollyAvailable(SIDE_TOP) && isSideWhollyAvailable(SIDE_RIGHT) && isSideWhollyAvailable(SIDE_BOTTOM);
		}
		
		/// <summary> Is side wholly disavailable for attaching.
		/// 
		/// </summary>
		/// <param name="sideNo">
		/// box side number.
		/// 
		/// </param>
		/// <returns> <code>true</code> if side is wholly depricated or side is incorrect
		/// (can be checked by {@link BoxInfo#sideIsValid(byte) sideIsValid(byte side)}).
		/// <p/>
		/// <code>false</code> otherwise.
		/// 
		/// </returns>
		public virtual bool isSideWhollyDepricated(sbyte sideNo)
		{
			if (!BoxInfo.sideIsValid(sideNo))
			{
				return true;
			}
			
			ArrayList intervals = (ArrayList) attachIntervals.get(new java.lang.Byte(sideNo));
			// A null list means wholly available, so it does not count as closed.
			return intervals != null && intervals.size() == 0;
		}
		
		/// <summary> Adds a new attach segment to the list of available segments and thus restricts the pounce ability
		/// of the side.
		/// 
		/// </summary>
		/// <param name="sideNo">
		/// box side number.
		/// 
		/// </param>
		/// <param name="newSegment">
		/// new segment of the side of the box with relative attach coordinates.
		/// 
		/// </param>
		/// <returns>  <code>false</code> if box side number is incorrect or line segment parameter is null or out of range, otherwise - <code>true</code>.
		/// 
		/// </returns>
		public virtual bool addAttachIntervalToSide(sbyte sideNo, LineSegment newSegment)
		{
			if (!BoxInfo.sideIsValid(sideNo))
			{
				return false;
			}
			
			// Both ends must lie in 0..1, since they are fractions of the side length.
			if (newSegment == null || !pointIsValid(newSegment.getMin()) || !pointIsValid(newSegment.getMax()))
			{
				return false;
			}
			
			ArrayList intervals = (ArrayList) attachIntervals.get(new java.lang.Byte(sideNo));
			
			// The first interval turns a wholly available side into one restricted to the listed
			// intervals. After the first add, only those intervals are allowed.
			if (intervals == null)
			{
				intervals = new ArrayList();
				attachIntervals.put(new java.lang.Byte(sideNo), intervals);
			}
			// Overlapping or duplicate intervals are stored as given.
			return intervals.add(newSegment);
		}
		
		private bool pointIsValid(float coord)
		{
			return (coord >= 0f) && (coord <= 1f);
		}
		
		/// <summary> Gets info about intervals that can be attached to on a certain side of the box.
		/// 
		/// </summary>
		/// <param name="sideNo">
		/// box side number.
		/// 
		/// </param>
		/// <returns> list of attach intervals on a certain side.
		/// <p/>
		/// Returned value can be <code> <pre>
		/// 1) Not null. List with not depricated intervals
		/// 2) Not null. List with no intervals - depricated side.
		/// 3) Null. New ArrayList will not be created. Avaliable segment is the whole side.
		/// 
		/// </pre> </code> or null if side number is incorrect.
		/// 
		/// </returns>
		public virtual ArrayList getAttachIntervals(sbyte sideNo)
		{
			if (!BoxInfo.sideIsValid(sideNo))
			{
				return null;
			}
			
			// Returns the stored list itself, so changes to it alter this object.
			return (ArrayList) attachIntervals.get(new java.lang.Byte(sideNo));
		}
		
		/// <summary> Gets info about available sectors on box side in absolute coordinates.
		/// 
		/// </summary>
		/// <param name="rect">
		/// box bounds.
		/// 
		/// </param>
		/// <param name="sector">
		/// relative sector.
		/// 
		/// </param>
		/// <returns> absolute sector.
		/// 
		/// </returns>
		private LineSegment getAbsLineSegment(Rectangle rect, sbyte side, LineSegment sector)
		{
			if (rect == null || sector == null)
			{
				return null;
			}
			
			LineSegment absSegment = null;
			if (side == SIDE_LEFT || (side == SIDE_RIGHT))
			{
				// Vertical sides scale by height. For example, y=100, height=50 and a segment of
				// 0.2..0.6 give 110..130. The cast truncates toward zero.
				absSegment = new LineSegment(rect.y + (int) (rect.height * sector.getMin()), rect.y + (int) (rect.height * sector.getMax()));
			}
			else if (side == SIDE_TOP || (side == SIDE_BOTTOM))
			{
				// Horizontal sides scale by width from rect.x.
				absSegment = new LineSegment(rect.x + (int) (rect.width * sector.getMin()), rect.x + (int) (rect.width * sector.getMax()));
			}
			return absSegment;
		}
		
		/// <summary> Converts relative side coordinates to absolute side coordinates.
		/// 
		/// </summary>
		/// <param name="rect">
		/// box bounds.
		/// 
		/// </param>
		/// <param name="sideNo">
		/// box side number.
		/// 
		/// </param>
		/// <returns> list with absolute segment coordinates.
		/// 
		/// </returns>
		public virtual ArrayList getSideLineSegments(Rectangle rect, sbyte sideNo)
		{
			if (rect == null || !BoxInfo.sideIsValid(sideNo))
			{
				return null;
			}
			
			ArrayList relSectors = getAttachIntervals(sideNo);
			ArrayList absSectors = new ArrayList();
			
			if (relSectors == null)
			{
				// the whole side is available
				LineSegment side = BoxInfo.getSideLine(rect, sideNo);
				absSectors.add(side);
			}
			else
			{
				LineSegment absSector;
				
				java.util.Iterator it = relSectors.iterator();
				
				while (it.hasNext())
				{
					absSector = getAbsLineSegment(rect, sideNo, (LineSegment) it.next());
					
					if (absSector == null)
					{
						// Skips segments that are null, so a side may yield fewer segments than it
						// holds.
						continue ;
					}
					
					absSectors.add(absSector);
				}
			}
			
			return absSectors;
		}
		
		private PlaneSegment getAbsSideSegment(Rectangle rect, sbyte sideNo, LineSegment sector)
		{
			if (rect == null || sector == null)
			{
				return null;
			}
			
			float istart = sector.getMin();
			float iend = sector.getMax();
			
			PlaneSegment seg = null;
			
			switch (sideNo)
			{
				
				case SIDE_LEFT:
					seg = new PlaneSegment(new Point(rect.x, rect.y + (int) (rect.height * istart))
							, new Point(rect.x, rect.y + (int) (rect.height * iend)));
					break;
				
				case SIDE_TOP:
					seg = new PlaneSegment(new Point(rect.x + (int) (rect.width * istart), rect.y)
							, new Point(rect.x + (int) (rect.width * iend), rect.y));
					break;
				
				case SIDE_RIGHT:
					// The right edge lies at x + width; the bottom edge likewise lies at y +
					// height.
					Point start = new Point(rect.x + rect.width, rect.y + (int) (rect.height * istart));
					Point end = new Point(rect.x + rect.width, rect.y + (int) (rect.height * iend));
					seg = new PlaneSegment(start, end);
					break;
				
				case SIDE_BOTTOM:
					seg = new PlaneSegment(new Point(rect.x + (int) (rect.width * istart), rect.y + rect.height)
							, new Point(rect.x + (int) (rect.width * iend), rect.y + rect.height));
					break;
			}
			
			return seg;
		}
		
		/// <summary> Converts relative side coordinates to absolute side coordinates.
		/// 
		/// </summary>
		/// <param name="rect">
		/// box bounds.
		/// 
		/// </param>
		/// <param name="sideNo">
		/// box side number.
		/// 
		/// </param>
		/// <returns> list with absolute segment coordinates.
		/// 
		/// </returns>
		public virtual ArrayList getSidePlaneSegments(Rectangle rect, sbyte sideNo)
		{
			if (rect == null || !BoxInfo.sideIsValid(sideNo))
			{
				return null;
			}
			
			ArrayList relSectors = getAttachIntervals(sideNo);
			ArrayList absSectors = new ArrayList();
			
			if (relSectors == null)
			{
				// the whole side is available
				PlaneSegment side = BoxInfo.getSide(rect, sideNo);
				absSectors.add(side);
			}
			else
			{
				PlaneSegment absSector;
				
				java.util.Iterator it = relSectors.iterator();
				
				while (it.hasNext())
				{
					absSector = getAbsSideSegment(rect, sideNo, (LineSegment) it.next());
					
					if (absSector == null)
					{
						continue ;
					}
					
					absSectors.add(absSector);
				}
			}
			
			return absSectors;
		}
		
		/// <summary> Gets sides available to attach.
		///
		/// @return
		///
		/// </summary>
		/// <returns> list of box side numbers that are available to attach (depricated sides are not included).
		/// <p/>
		/// If list is empty - all sides are depricated and nothing can be attached.
		///
		/// </returns>
		public virtual ArrayList getSidesAvailableToAttach()
		{
			ArrayList sMs = new ArrayList();
			
			java.util.Iterator it = this.attachIntervals.keySet().iterator();
			
			ArrayList attachIntervals;
			System.Object key;
			
			while (it.hasNext())
			{
				key = it.next();
				
				attachIntervals = (ArrayList) this.attachIntervals.get(key);
				
				// A side is listed when it is wholly available or has at least one interval. The
				// order follows HashMap key order, not any side order.
				if (attachIntervals == null || attachIntervals.size() != 0)
				{
					sMs.add(key);
				}
			}
			
			return sMs;
		}
		
		override public System.String ToString()
		{
			return "";
		}
	}
}
