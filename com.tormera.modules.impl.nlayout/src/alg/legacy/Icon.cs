/*
 * Models a rectangular icon attached to one segment of an edge, holding layout flags, grid
 * positions, a base point and an inner vector. Its orientation is a sine/cosine pair, either read
 * from the parent edge's segment or set from two points by setSinCosForLine. setParent and
 * setSegment must come before getDirectedSin or getDirectedCos, which read the points at segment
 * and segment + 1. shift and transponate move or mirror the rectangle together with its base
 * point, so the attached point stays in step. A processed flag lets a traversal mark icons it has
 * visited.
 */
using System;
using com.ms.vjsharp.cor;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;
using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	public partial class Icon:GRectangle, LayoutIcon,Processible
	{
		/// <summary>
		/// Starts as a zero-sized rectangle, undirected, ungrouped and unselected, with no base
		/// point or inner vector, then passes itself to setObject.
		/// </summary>
		public Icon() : base(0, 0, 0, 0, (float) 0, (float) 0, null)
		{
			isDirected_Renamed = false;
			iconsDistCorrection_Renamed_Field = 0;
			_grouped = false;
			_selected = false;
			basePoint_Renamed_Field = null;
			innerVector_Renamed_Field = null;
			myDebugName = "";
			setObject(this);
		}
		/// <summary>
		/// Hides the inherited member of the same name, so setUserObject and getUserObject work on
		/// this field only.
		/// </summary>
		private new System.Object userObject;
		
		[JavaFlags(17)]
		public void  setDirected(bool f)
		{
			isDirected_Renamed = f;
		}
		[JavaFlags(17)]
		public void  setGrouped(bool f)
		{
			_grouped = f;
		}
		[JavaFlags(17)]
		public void  setHorPos(int pos)
		{
			horPos_Renamed_Field = pos;
		}
		[JavaFlags(17)]
		public void  setVertPos(int pos)
		{
			vertPos_Renamed_Field = pos;
		}
		[JavaFlags(17)]
		public void  setIconsDistCorrection(int correction)
		{
			iconsDistCorrection_Renamed_Field = correction;
		}
		[JavaFlags(17)]
		public bool isDirected()
		{
			return isDirected_Renamed;
		}
		[JavaFlags(17)]
		public bool isGrouped()
		{
			return _grouped;
		}
		[JavaFlags(17)]
		public int getHorPos()
		{
			return horPos_Renamed_Field;
		}
		[JavaFlags(17)]
		public int getVertPos()
		{
			return vertPos_Renamed_Field;
		}
		[JavaFlags(17)]
		public int getIconsDistCorrection()
		{
			return iconsDistCorrection_Renamed_Field;
		}
		[JavaFlags(17)]
		public void  setSelected(bool f)
		{
			_selected = f;
		}
		[JavaFlags(17)]
		public bool isSelected()
		{
			return _selected;
		}
		[JavaFlags(17)]
		public LayoutPoint getBasePoint()
		{
			return basePoint_Renamed_Field;
		}
		[JavaFlags(17)]
		public LayoutPoint getInnerVector()
		{
			return innerVector_Renamed_Field;
		}
		[JavaFlags(17)]
		public float getDirectedSin()
		{
			// The direction runs from the next point back to the current one. For example, current
			// (0,0) and next (3,4) give dx -3, dy -4, length 5 and sine -0.8.
			Point next = parent_Renamed.getPointAt(segment_Renamed + 1);
			Point current = parent_Renamed.getPointAt(segment_Renamed);
			int dx = current.x - next.x;
			int dy = current.y - next.y;
			float result;
			// Two equal points give no direction, so the sine falls back to 0, matching the cosine
			// fallback of 1.
			if (dx == 0 && dy == 0)
				result = (float) 0;
			else
			{
				float length = (float) System.Math.Sqrt(dx * dx + dy * dy);
				result = dy / length;
			}
			return result;
		}
		[JavaFlags(17)]
		public float getDirectedCos()
		{
			Point next = parent_Renamed.getPointAt(segment_Renamed + 1);
			Point current = parent_Renamed.getPointAt(segment_Renamed);
			int dx = current.x - next.x;
			int dy = current.y - next.y;
			float result;
			// A zero-length segment falls back to cosine 1. For example, current (0,0) and next
			// (3,4) give a cosine of -0.6.
			if (dx == 0 && dy == 0)
				result = (float) 1;
			else
			{
				float length = (float) System.Math.Sqrt(dx * dx + dy * dy);
				result = dx / length;
			}
			return result;
		}
		public virtual void setUserObject(System.Object obj)
		{
			userObject = obj;
		}
		public virtual System.Object getUserObject()
		{
			return this.userObject;
		}
		/// <summary>
		/// Cleared by unprocess, so a new pass can reuse the flag.
		/// </summary>
		bool processed = false;
		
		[JavaFlags(17)]
		public void  process()
		{
			processed = true;
		}
		[JavaFlags(17)]
		public void  unprocess()
		{
			processed = false;
		}
		[JavaFlags(17)]
		public bool isProcessed()
		{
			return processed;
		}
		Edge parent_Renamed;
		
		[JavaFlags(17)]
		public Edge getParent()
		{
			return parent_Renamed;
		}
		[JavaFlags(17)]
		public void  setParent(Edge edge)
		{
			parent_Renamed = edge;
		}
		int segment_Renamed;
		
		[JavaFlags(17)]
		public int getSegment()
		{
			return segment_Renamed;
		}
		[JavaFlags(17)]
		public void  setSegment(int segment)
		{
			segment_Renamed = segment;
		}
		[JavaFlags(17)]
		sealed override public bool Equals(System.Object obj)
		{
			return (obj == this);
		}
		[JavaFlags(17)]
		public void  setBasePoint(Point p)
		{
			basePoint_Renamed_Field = p;
		}
		[JavaFlags(17)]
		public void  setInnerVector(Point v)
		{
			innerVector_Renamed_Field = v;
		}
		[JavaFlags(17)]
		public void  setInnerVector(int x, int y)
		{
			innerVector_Renamed_Field = new Point(x, y);
		}
		[JavaFlags(17)]
		public void  setSinCosForLine(Point p1, Point p2)
		{
			// Unlike getDirectedSin, the direction here runs from p1 to p2. For example, p1 (0,0)
			// and p2 (3,4) give sine 0.8 and cosine 0.6. An undirected icon always gets sine 0 and
			// cosine 1.
			if (isDirected())
			{
				int dx = p2.x - p1.x;
				int dy = p2.y - p1.y;
				if (dx == 0 && dy == 0)
				{
					setSin((float) 0);
					setCos((float) 1);
				}
				else
				{
					float length = (float) System.Math.Sqrt(dx * dx + dy * dy);
					setSin(dy / length);
					setCos(dx / length);
				}
			}
			else
			{
				setSin((float) 0);
				setCos((float) 1);
			}
		}
		[JavaFlags(17)]
		sealed override public void  shift(int dx, int dy)
		{
			
			// The base point moves with the rectangle, but the inner vector is left unchanged.
			base.shift(dx, dy);
			if (basePoint_Renamed_Field != null)
				basePoint_Renamed_Field.shift(dx, dy);
		}
		[JavaFlags(17)]
		sealed override public void  transponate()
		{
			int x = getX();
			int y = getY();
			int width = getWidth();
			int height = getHeight();
			// An undirected icon mirrors across the diagonal by swapping its coordinates and its
			// sizes. A directed icon keeps width and height and swaps sine and cosine instead.
			if (!isDirected())
			{
				setX(y);
				setY(x);
				setWidth(height);
				setHeight(width);
			}
			else
			{
				float sin = getSin();
				float cos = getCos();
				// Floor of value plus 0.5 rounds half up. For example, x 10, y 20, height 4 and
				// cosine 1 give a new X of 24 and a new Y of 10.
				setX((int) System.Math.Floor(y + height * cos + 0.5f));
				setY((int) System.Math.Floor(x - height * sin + 0.5f));
				setSin(cos);
				setCos(sin);
			}
			if (basePoint_Renamed_Field != null)
				basePoint_Renamed_Field.transponate();
			if (innerVector_Renamed_Field != null)
				innerVector_Renamed_Field.transponate();
		}
		public override System.String ToString()
		{
			System.String result = "";
			
			return result;
		}
		#region nonpublic
		internal bool isDirected_Renamed;
		internal int iconsDistCorrection_Renamed_Field;
		internal bool _grouped;
		internal bool _selected;
		internal Point basePoint_Renamed_Field;
		internal Point innerVector_Renamed_Field;
		internal int horPos_Renamed_Field;
		internal int vertPos_Renamed_Field;
		#endregion
	}
}
