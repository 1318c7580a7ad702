/*
 * Holds the layout of one chart axis as KiviatChart.recalcView computes it: the end, upper-limit,
 * lower-limit and value positions, the angle, the label rectangle and the decade marks. The chart
 * writes the public fields directly, then reads them to paint and to hit-test, and it builds new
 * Axis objects on every layout. Point and Rectangle are structs, which is why the chart reassigns
 * transformed points instead of changing them in place.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections;

namespace Elrevia.Together.QAui.Chart.ui{
	/// <summary>
	/// The axis of a kiviat chart. Is a multi direction axis having many Points on it. 
	/// </summary>
	internal class Axis
	{
		/// <summary>
		/// the chart owning this axis
		/// </summary>
		private KiviatChart enclosingInstance;
		/// <summary>
		/// the point where the scale point is
		/// </summary>
		public Point myPointVals = new Point(0,0);
		/// <summary>
		/// the lower limit point
		/// </summary>
		public Point myPointMin = new Point(0,0);
		/// <summary>
		/// the greatest visible point
		/// </summary>
		public Point myPointMax = new Point(0,0);
		/// <summary>
		/// represents the end of the axis
		/// </summary>
		public Point myPointEnd = new Point(0,0);
		/// <summary>
		/// the angle given to the current axis
		/// </summary>
		public double myAngle;
		/// <summary>
		/// the rectangle where the name of the parameter is painted
		/// </summary>
		public Rectangle myLegendRect = new Rectangle();
		/// <summary>
		/// the scale points that represents the marks on the axis
		/// </summary>
		private ArrayList myScaleMarks = new ArrayList();

		/// <summary>
		/// the chart owning this axis
		/// </summary>
		public KiviatChart Enclosing_Instance {
			get { return enclosingInstance; }
		}

		internal Axis(KiviatChart enclosingInstance) {
			this.enclosingInstance = enclosingInstance;
		}

		/// <summary>
		/// add a point to the scale ArrayList 
		/// </summary>
		/// <param name="p">the point to be added</param>
		public virtual void addMark(Point p) {
			// Marks are kept in the order added, outward from the centre, so index j is decade
			// j+1.
			myScaleMarks.Add(p);
		}

		/// <summary>
		/// get the numbers of scale points
		/// </summary>
		/// <returns>the count of marks </returns>
		public virtual int markCount() {
			return myScaleMarks.Count;
		}
		
		/// <summary>
		/// get the [idx]th point
		/// </summary>
		/// <param name="idx">the mark index</param>
		public virtual Point markAt(int idx) {
			// Unboxes the stored Point; an index outside 0 to markCount() - 1 makes ArrayList
			// throw.
			return (Point)myScaleMarks[idx];
		}
	}
}
