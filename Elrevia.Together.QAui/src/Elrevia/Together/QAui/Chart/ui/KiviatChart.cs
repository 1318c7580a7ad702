/*
 * Draws a radar chart in which every model point gets its own axis, placed on a base-10 log scale,
 * and turns mouse positions back into values. recalcView does all the layout: it sizes the square
 * chart area, builds one Axis per point with its end, upper-limit, lower-limit and value positions
 * and its decade tick marks, and collects the lower-limit polygon. update only draws what that
 * layout stored. valByPoint, isInSector and the hover handler hit-test against the same stored
 * points, so painting and hover text both reflect the last layout.
 */
using System;

using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections;

namespace Elrevia.Together.QAui.Chart.ui
{
	/// <summary>
	/// KiviatChart chart control.<br/>
	/// Use the Model property to change the data or the view properties. The chart takes care of updated graphics each time you modify the underlying Model.
	/// Or you can create the model first (import from xml, build a default one or use all the methods of the ChartSeries instance) and then assign the model to the control.
	/// The graphic changes would be handled autoamtically each time you modify the underlying model.
	/// </summary>
	/// <seealso cref="Elrevia.Together.QAui.Chart.Model.ChartSeries"/>
	/// <seealso cref="Chart"/>
	internal class KiviatChart: Chart
	{
		private System.Windows.Forms.MouseEventArgs myLastMouseMoveEvent;
		/// <summary>
		/// Radius in pixels of the value dots; it is also the base length of the tick strokes and
		/// the hit-test radius.
		/// </summary>
		private const int VALUE_RADIUS = 3;
		/// <summary>
		/// With mySz 160, myD is 96 and the axis is 80 pixels long, which is 5/3 of the 48 pixel
		/// circle radius. recalcView also treats this as the largest allowed ratio between a
		/// value's logarithm and its axis's upper-limit logarithm before it shrinks the whole
		/// chart.
		/// </summary>
		private static double K_AXIS_LEN_TO_MAX = 5.0d/3.0d; // factor to multiply to the physical length of the axis for it to match the value to fit.
		protected internal Point myCenter = new Point(0,0); // chart logical center coordinates
		protected internal int mySz; // square size of the chart
		/// <summary>
		/// The end of recalcView multiplies this by the fit scale, so update draws the circle
		/// through the scaled upper-limit points.
		/// </summary>
		protected internal int myD; // diameter of the circle denoting max value. radius =d/2
		/// <summary>
		/// These choose which side of the axis paintTick draws on; scale marks and the lower-limit
		/// mark use opposite sides so they can be told apart.
		/// </summary>
		private const int DOUBLE = 0; // no marks around point value
		private const int CLOCKWISE = 1; // one mark - clockwise from the point value
		private const int ANTICLOCKWISE = 2; // one mark -counter-clockwise from the point value
		private const int AXIS_H_GAP = 6;
		private double myAxisLen; // chart axis length = d/K_AXIS_LEN_TO_MAX
		/// <summary>
		/// Holds one PointF per axis, in axis order, and uses the centre when the lower limit is
		/// below 1.01; update fills it only when it has three or more points.
		/// </summary>
		private ArrayList myMinAreaPolygon = new ArrayList(); // array of point for the min values area
		private Axis[] myAxis; // axis to draw
		private Color myMinAreaPaint = Color.FromArgb(224,224,255); // the lower limit area color
		private Color myLowerPaint = Color.Blue; // the lower limits area color
		private Color myNormalPaint = Color.Green; // limits area color
		private Color myUpperPaint = Color.Red; // the upper limits area color
		/// <summary>
		/// This is a quarter of the angle between neighbouring axes, so the hover sectors of two
		/// neighbours never overlap.
		/// </summary>
		private double myAngleDiff; // tolerance based on Nnodes
		/// <summary>
		/// Creates a instance and initializes the GUI data.
		/// </summary>
		internal KiviatChart(): base(){
			Elrevia.Together.InternalAPI.IDEInterop.IdeService.Instance.InitLocale();
			// Wires the mouse-move handler that feeds the status bar.
			InitializeComponent();
			initKiviatChart();
		}
		internal KiviatChart(Elrevia.Together.QAui.Chart.Model.ChartSeries model): base(model){
			InitializeComponent();
			initKiviatChart();
		}

		/// <summary>
		/// Walks the axes in order and returns the short label of the first one whose limit, value
		/// or mark point is under p, or whose sector holds p; otherwise it returns null.
		/// </summary>
		public virtual string getAbbriviationText(Point p){
			for (int i = 0; i < myAxis.Length; i++) {
				if(valByPoint(p, i) != null || isInSector(p, myAxis[i])){
					return Model.getPointLabel(i);
				}
			}
			return null;
		}
		/// <summary>
		/// Initializations of the component state.
		/// </summary>
		private void initKiviatChart() {
			
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			// 
			// KiviatChart
			// 
			this.Name = "KiviatChart";
			this.MouseMove += new MouseEventHandler(this.KiviatChart_MouseMove);
		}
		/// <summary>
		/// Control draws itself.
		/// </summary>
		/// <param name="pea">PaintEventArgs</param>
		override protected void OnPaint(PaintEventArgs pea){
			// Any exception while drawing is traced and not rethrown, so a failure leaves a partly
			// drawn control instead of propagating out of the paint event.
			try {
				update(pea.Graphics);
			} catch (Exception e) {
				if(Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) Tracer.Trace(Tracer.ERROR, e);
			}
		}
		/// <summary>
		/// Control draws itself.
		/// </summary>
		/// <param name="g">Graphics that has to be drawn on.</param>
		public virtual void update(Graphics g) {
			checkView();
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.TextRenderingHint = TextRenderingHint.AntiAlias;
			using (Brush background = new SolidBrush(myBackground)) {
				g.FillRectangle(background, 0, 0, this.Width, this.Height);
			}
			// recalcView does not rebuild the axis array when there are no points, so drawing
			// stops here after printing the control's name in the middle.
			if (Model.NumPoints == 0) {
				printErrorSrting("KiviatChart", g); return;
			}
			

			// A fillable polygon needs at least three corners; with two axes, a small dot marks
			// the centre instead.
			if(myMinAreaPolygon.Count > 2) {
				GraphicsPath gp = new GraphicsPath();
				PointF[] points = new PointF[myMinAreaPolygon.Count];
				for (int i = 0; i < myMinAreaPolygon.Count; i++) {
					points[i] = (PointF)myMinAreaPolygon[i];
				}
				gp.AddPolygon(points);
				using (Brush minArea = new SolidBrush(myMinAreaPaint)) {
					g.FillPath(minArea, gp);
				}
				gp.Dispose();
			}
			// The red circle of diameter myD passes through every axis's upper-limit point,
			// because both use the same scaled radius.
			g.DrawEllipse(Pens.Red, myCenter.X - myD/2, myCenter.Y - myD/2, myD, myD);
			int axisNo = Model.NumPoints;
			if(axisNo == 2) {
				int rr=2;
				using (Brush centre = new SolidBrush(myAxisPaint)) {
					g.FillEllipse(centre, myCenter.X - rr, myCenter.Y-rr, rr*2, rr*2);
				}
			}
			// Starting from the last axis's value point makes the first segment drawn close the
			// value polygon back to axis 0.
			Point pLast = myAxis[myAxis.Length-1].myPointVals;
			for (int n = 0; n < axisNo; n++) {
				g.DrawLine(Pens.Gray, myCenter.X , myCenter.Y , myAxis[n].myPointEnd.X, myAxis[n].myPointEnd.Y);
				using (Brush labelPaint = new SolidBrush(myPointLabelPaint)) {
					g.DrawString(Model.getPointLabel(n), Font, labelPaint, myAxis[n].myLegendRect.X, myAxis[n].myLegendRect.Y);
				}
				// Scale marks get a one-sided tick and the lower-limit point gets a tick on the
				// other side; paintTick skips points at the centre, so a lower limit below 1.01
				// shows no tick.
				int count = myAxis[n].markCount();
				Brush tickPaint = new SolidBrush(myAxisPaint);
				for (int j = 0; j < count; j++) {
					paintTick(g, myAxis[n].markAt(j), tickPaint, CLOCKWISE);
				}
				paintTick(g, myAxis[n].myPointMin, tickPaint, ANTICLOCKWISE);
				tickPaint.Dispose();
				using (Pen seriesPen = new Pen(getSeriesPaint())) {
					g.DrawLine(seriesPen,  pLast.X, pLast.Y, myAxis[n].myPointVals.X, myAxis[n].myPointVals.Y);
				}
				pLast = myAxis[n].myPointVals;
				double val = Model.getValue(n);
				double lower = Model.getLowerLimit(n);
				double upper = Model.getUpperLimit(n);
				Color col;
				// The upper check wins when both apply, and a limit of 0 or less turns its check
				// off. With lower 5 and upper 20, a value of 20 is red, 5 is blue and 12 is green;
				// with both limits at 0, every dot is green.
				if (upper > 0 && val >= upper) {
					col = myUpperPaint;
				} else {
					if (lower > 0 && val <= lower) {
						col = myLowerPaint;
					} else {
						col = myNormalPaint;
					}
				}
				using (Brush dot = new SolidBrush(col)) {
					g.FillEllipse(dot, myAxis[n].myPointVals.X-VALUE_RADIUS, myAxis[n].myPointVals.Y-VALUE_RADIUS, VALUE_RADIUS*2, VALUE_RADIUS*2);
				}
				g.DrawEllipse(Pens.Black, myAxis[n].myPointVals.X-VALUE_RADIUS, myAxis[n].myPointVals.Y-VALUE_RADIUS, VALUE_RADIUS*2, VALUE_RADIUS*2);
			}
		}

		/// <summary>
		/// Paints the tick symbol at the given point.
		/// </summary>
		/// <param name="g2">Graphics</param>
		/// <param name="p">Point</param>
		/// <param name="c">Brush</param>
		/// <param name="clock">tick around the axis: DOUBLE, CLOCKWISE or ANTICLOCKWISE</param>
		protected internal virtual void paintTick(Graphics g2, Point p, Brush c, int clock) {
			// do not draw the axis cross center
			if (p.X == myCenter.X && p.Y == myCenter.Y) {
				// A point at the centre has no direction, and the division by its distance below
				// would be by zero.
				return;
			}
			Pen pen = new Pen(c, 1);
			float t_x = p.X - myCenter.X;
			float t_y = p.Y - myCenter.Y;
			// The offset is the unit direction from the centre times VALUE_RADIUS, lengthened by
			// 1.5 for one-sided ticks, and (-t_y, t_x) is at right angles to the axis. For a point
			// 30 pixels left of the centre, t becomes (-4.5, 0): a CLOCKWISE tick runs from 4.5
			// pixels above the point down to it, and an ANTICLOCKWISE tick runs from the point to
			// 4.5 pixels below it.
			float abs = (float)Math.Sqrt(t_x*t_x+t_y*t_y);
			t_x = t_x * VALUE_RADIUS/ abs;
			t_y = t_y * VALUE_RADIUS/ abs;
			if(clock != DOUBLE) {
				t_x*=1.5F;
				t_y*=1.5F;
			}
			if(clock == DOUBLE) {
				g2.DrawLine(pen, p.X-t_y, p.Y+t_x, p.X+t_y, p.Y-t_x);
			}else if(clock==ANTICLOCKWISE) {
				g2.DrawLine(pen, p.X, p.Y, p.X+t_y, p.Y-t_x);
			}else if(clock == CLOCKWISE) {
				g2.DrawLine(pen, p.X-t_y, p.Y+t_x, p.X, p.Y);
			}
			pen.Dispose();
		}
		protected internal override Color getSeriesPaint(){
			return Color.Black;
		}
		/// <summary>
		/// Prints the given string centered horizontally in the middle of the client area.
		/// </summary>
		/// <param name="s">string to print</param>
		/// <param name="g">Graphics used for printing</param>
		protected internal virtual void printErrorSrting(string s, Graphics g){
			// The text's top edge sits at half the height, so the string appears just below the
			// vertical middle.
			int W = (int)g.MeasureString(s, this.Font).Width;
			int x = (this.Width-W) / 2;
			int y = this.Height / 2;
			g.DrawString(s, this.Font, Brushes.Black, x, y);
		}

		/// <summary>
		/// Calculates the point at the given distance from the center along the given angle.
		/// </summary>
		/// <param name="p">Point</param>
		/// <param name="val">double</param>
		/// <param name="angle">double</param>
		private Point transform(Point p, double val, double angle){
			// Both offsets are subtracted from the centre, so angle 0 points left and positive
			// angles turn towards screen up; val 24 at angle PI/2 gives (centre.X, centre.Y - 24).
			// Point is a struct, so p arrives as a copy and callers must keep the returned value.
			float x = (float)(val *Math.Cos(angle));
			float y = (float)(val * Math.Sin(angle));
			p.X = (int)Math.Round(myCenter.X - x);
			p.Y = (int)Math.Round(myCenter.Y - y);
			return p;
		}
		/// <summary>
		/// Update the point coordinates in the client area according to the view properties:<br/>
		/// chart size <br/>
		/// Inner and outer distance between the client margins and the logical cartesian coordinates centered at [0,0].
		/// <br/>The value of [WID,LEN] is the size of the client, the chart size is min(WID-outer - inner, LEN - outer - inner).<br/>
		/// The chart occupies the whole client now.
		/// </summary>
		protected internal override void recalcView() {
			base.recalcView();
			Font mf = this.PointFont;
			int ascent = mf.Height;
			// The square side leaves room for the widest label horizontally and for a label line
			// plus gap above and below. For a 300x200 control with labels up to 60 wide and a 14
			// pixel line, the side is min(236, 160) = 160, the centre is (150, 100), myD is 96 and
			// the axis length is 80.
			mySz = Math.Min(this.Width - myMaxPointLabelWidth - 4, this.Height - ascent * 2 - 2*AXIS_H_GAP);
			mySz -= mySz%2;
			myCenter.X = (this.Width - mySz) / 2 + mySz / 2;
			myCenter.Y = (this.Height - mySz) / 2 + mySz / 2;
			myD = (int)(mySz / K_AXIS_LEN_TO_MAX);
			myD -= myD%2;
			myAxisLen = mySz/2;
			int axisNo = Model.NumPoints;
			// With no axes, the axis array and polygon keep their previous contents.
			if (axisNo == 0) {
				return;
			}
			myAxis = new Axis[axisNo];
			double axisAngle = 2 * Math.PI / axisNo;
			myAngleDiff = axisAngle/4;
			// calculate the max&min area points
			myMinAreaPolygon = new ArrayList();
			double scale=1;
			// The fit scale compares each value's log with its own axis's upper-limit log. With
			// that limit at 100 and a value of 100000, the ratio is 2.5, above 5/3, so scale
			// becomes 0.667 and every distance below shrinks by that factor; scale never rises
			// above 1.
			for (int n = 0; n < axisNo; n++) {
				double lmax = Math.Log(Model.getUpperLimit(n)); 
				double val = Math.Log(Model.getValue(n)); 
				if(lmax > 0 && val/lmax > K_AXIS_LEN_TO_MAX) {
					double valNorm = K_AXIS_LEN_TO_MAX / (val/lmax);
					scale = Math.Min(scale, valNorm);
				}
			}
			for (int i = 0; i < axisNo; i++) {
				myAxis[i] = new Axis(this);
				myAxis[i].myAngle = axisAngle * i;
				myAxis[i].myPointEnd = transform(myAxis[i].myPointEnd, myAxisLen, myAxis[i].myAngle);
				myAxis[i].myPointMax = transform(myAxis[i].myPointMax, scale*myD / 2, myAxis[i].myAngle);
				double usc = Model.getUpperLimit(i);
				// ud is the pixel length of one decade, chosen so that log10 of the upper limit
				// reaches the scaled circle: myD 96, upper limit 100 and scale 1 give 48 / 2 = 24
				// pixels per decade.
				double ud = myD / 2d / (Math.Log(usc) / Math.Log(10)) * scale;
				// A mark goes at every whole decade that fits on the axis: 24, 48 and 72 pixels
				// for 10, 100 and 1000 in the example. A ud below 1 adds none; that includes a
				// negative ud from an upper limit below 1.
				if(ud >= 1) {
					for(int m=1; ud*m <= myAxisLen; m++) {
						Point p = new Point(0,0);
						p = transform(p, ud*m, myAxis[i].myAngle);
						myAxis[i].addMark(p);
					}
				}
				double lsc = Model.getLowerLimit(i);
				// Limits below 1.01 sit at the centre instead of at a log distance near zero or
				// below it; otherwise a lower limit of 10 lands one decade out, 24 pixels in the
				// example.
				if(lsc < 1.01){
					myMinAreaPolygon.Add(new PointF(myCenter.X,myCenter.Y));
					myAxis[i].myPointMin = myCenter;
				}else{
					double ld = Math.Log(lsc) / Math.Log(10) * ud;
					myAxis[i].myPointMin = transform(myAxis[i].myPointMin, ld, myAxis[i].myAngle);
					myMinAreaPolygon.Add(new PointF(myAxis[i].myPointMin.X, myAxis[i].myPointMin.Y));
				}
				double val = Model.getValue(i);
				myAxis[i].myPointVals  = new Point(0,0);
				if(val < 1.01){
					myAxis[i].myPointVals = myCenter;
				}else{
					// Values below 1.01 also stay at the centre; a value of 1000 is three decades,
					// so it lands 72 pixels out in the example.
					val = Math.Log(val)/ Math.Log(10) * ud;
					myAxis[i].myPointVals = transform(myAxis[i].myPointVals , val, myAxis[i].myAngle);
				}
				// This Graphics is used only to measure the label width in the point font.
				Graphics g = this.CreateGraphics();
				int W=(int)g.MeasureString(Model.getPointLabel(i), mf).Width;
				g.Dispose();
				myAxis[i].myLegendRect.Width = W;
				myAxis[i].myLegendRect.Height = ascent;
				// x-coordinate
				myAxis[i].myLegendRect.X = myAxis[i].myPointEnd.X - W/2;
				// y-coordinate
				if (myAxis[i].myPointEnd.Y > myCenter.Y) {
					myAxis[i].myLegendRect.Y = myAxis[i].myPointEnd.Y + AXIS_H_GAP;
				} else {
					myAxis[i].myLegendRect.Y = myAxis[i].myPointEnd.Y - ascent - AXIS_H_GAP;
				}
			}
			// This step comes last because ud above already applied scale to the unscaled myD;
			// from here on, myD is the drawn circle's diameter.
			myD = (int)(myD * scale);
		}
		/// <summary>
		/// Indicates wether the Point p is in the specified axis' angle segment or not 
		/// </summary>
		/// <param name="p">Point</param>
		/// <param name="a">Axis</param>
		/// <returns>boolean</returns>
		private bool isInSector(Point p, Axis a){
			double dd = getAngle(p);
			// Compares angles, both measured by the convention shared by transform and
			// getAngle, taking the shorter way round the circle.
			double d = Math.Abs(a.myAngle - dd);
			d = Math.Min(d, 2 * Math.PI - d);
			return d < myAngleDiff;
		}
		/// <summary>
		/// Returns the angle of the given point around the chart center, between 0 and 2*PI.
		/// </summary>
		/// <param name="p">Point</param>
		/// <returns>double</returns>
		private double getAngle(Point p){
			// The offsets are centre minus point, mirroring transform, so a point straight above
			// the centre gives PI/2. Atan2 returns -PI to PI, and the step below moves that into 0
			// to 2 PI.
			int x = myCenter.X - p.X;
			int y = myCenter.Y - p.Y;
			double a = Math.Atan2(y,x);
			if(a < 0) {
				a += 2 * Math.PI;
			}
			return a;
		}
		/// <summary>
		/// Indicates wether the given Point has a close value for the selected unit 
		/// </summary>
		/// <param name="p">Point the selected point </param>
		/// <param name="axisNo">int</param>
		/// <returns>the value the point is close to, or null</returns>
		public virtual PointValue valByPoint(Point p, int axisNo){
			// The checks run upper limit, lower limit, value, then marks, and the first hit wins;
			// a value dot lying on a limit point therefore reports the limit.
			if(chkPoint(p, myAxis[axisNo].myPointMax, VALUE_RADIUS)){
				return new PointValue(Model.getUpperLimit(axisNo));
			}
			if(chkPoint(p, myAxis[axisNo].myPointMin, VALUE_RADIUS)){
				return new PointValue(Model.getLowerLimit(axisNo));
			}
			if(chkPoint(p, myAxis[axisNo].myPointVals, VALUE_RADIUS)){
				return new PointValue(Model.getValue(axisNo));
			}
			int count = myAxis[axisNo].markCount();
			for (int j = 0; j < count; j++) {
				if (chkPoint(p, myAxis[axisNo].markAt(j), VALUE_RADIUS)) {
					// Mark j sits at decade j+1, so the first mark reads 10 and the third reads
					// 1000.
					double val = Math.Pow(10, j+1);
					return new PointValue(val);
				}
			}
			return null;
		}

		/// <summary>
		/// Indicates wether the pointCandidate is in the neighbourhood of the pointChecked 
		/// </summary>
		/// <param name="pointCandidate">Point which coordinates are verified</param>
		/// <param name="pointChecked">Point </param>
		/// <param name="r">tolerance radius</param>
		/// <returns>boolean that indicates wether the candidate is inside the neighbourhood of the checked point</returns>
		private bool chkPoint(Point pointCandidate, Point pointChecked, int r){
			// The hit box is a square of half side r + 2, which is 5 pixels for VALUE_RADIUS.
			// Rectangle.Contains leaves out the right and bottom edges, so around (100, 100) X may
			// run from 95 to 104.
			r += 2;// tolerance for easy clicking
			Rectangle rect = new Rectangle(pointChecked.X-r, pointChecked.Y-r, 2*r, 2*r);
			return rect.Contains(pointCandidate);
		}
		#region old code
		/// <summary>
		/// Returns the tooltip location: the cursor position moved by 10 pixels, or [0,0] when there is no tooltip text.
		/// </summary>
		/// <param name="ev">Current mouse position and button pressed, clicks, etc.</param>
		public virtual Point getToolTipLocation(MouseEventArgs ev){
			Point p = new Point(ev.X, ev.Y);
			if(getToolTipText(p) == null) {
				return new Point (0, 0);
			}
			p.X = p.X + 10;
			p.Y = p.Y + 10;
			return p;
		}
		#endregion
		private void KiviatChart_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
			myLastMouseMoveEvent = e;
			try {
				// Only non-null text is shown, so the status bar keeps the last message when the
				// pointer leaves every axis; errors are traced instead of thrown out of the event.
				string str = getToolTipText(new Point(e.X, e.Y));
				if(str!=null)
					Elrevia.Together.InternalAPI.IDEInterop.IdeService.Instance.StatusBarText = str;
			} catch (Exception ex) {
				if(Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) Tracer.Trace(Tracer.ERROR, ex);
			}
		}
		/// <summary>
		/// Returns the tooltip text for the given point. 
		/// </summary>
		/// <param name="p">Point where the cursor is</param>
		public virtual string getToolTipText(Point p){
			// Each axis is tested for points before its sector, but the axes are walked in order,
			// so an earlier axis's sector can win over a later axis's point.
			for (int i = 0; i < myAxis.Length; i++) {
				PointValue pv = valByPoint(p, i);
				if(pv != null){
					return Model.getPointLabel(i) +" = " + pv.Value;
				}
				if(isInSector(p, myAxis[i])) {
					return Model.getPointFullName(i);
				}
			}
			return null;
		}
	}
	/// <summary>
	/// Wraps a hit-test result so that valByPoint can return null when nothing is hit.
	/// </summary>
	internal class PointValue{
		public double Value;
		internal PointValue (double v){
			Value = v;
		}
	}
}
