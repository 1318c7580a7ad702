namespace com.tormera.modules.impl.nlayout.util.operation
{
	using ObjectImpl		= com.ms.vjsharp.lang.ObjectImpl;
	using PlaneSegment	= com.tormera.modules.nlayout.geometry.PlaneSegment;
	
	/// <summary> According to two end points and step size, traverse each point on the
	/// segment between two end points. The step size is counted as segment length
	/// instead of index so each point is stepSize pixels away from its
	/// neighbours.
	/// </summary>
	public class PlaneSegmentStepper:java.util.Iterator
	{
		private java.awt.Point startPoint;
		private java.awt.Point stopPoint;
		private double segmentSize;
		private double roundActualStepSize;
		private double travelPercentage = 0.0;
		
		public const int DEFAULF_STEP_SIZE = 10;
		
		public const double START_MOVEMENT = 0.0d;
		
		public const double STOP_MOVEMENT = 1.0d;
		
		public PlaneSegmentStepper(java.awt.Point startPoint, java.awt.Point stopPoint, int stepSize)
		{
			this.startPoint = startPoint;
			this.stopPoint = stopPoint;
			if (!isVaildState())
				return ;
			
			segmentSize = PlaneSegment.getSegmentLength(startPoint, stopPoint);
			
			// Converts the step in pixels into a fraction of the segment. For example, a step of
			// 10 on a segment of length 100 gives 0.1 per step, which yields 11 points from 0.0 to
			// 1.0. With null endpoints this stays 0, and then hasNext never turns false.
			roundActualStepSize = (double) stepSize / segmentSize;
		}
		
		private bool isVaildState()
		{
			return (startPoint == null || stopPoint == null)?false:true;
		}
		
		/// <returns>  true while the stop point has not been passed 
		/// </returns>
		public virtual bool hasNext()
		{
			// The test is inclusive, so the stop point itself is produced when the fractions land
			// exactly on 1.0. Floating-point accumulation can leave the last fraction just above
			// 1.0 and skip it.
			return (travelPercentage <= STOP_MOVEMENT) ?true:false;
		}
		
		private void  moveForward()
		{
			travelPercentage += roundActualStepSize;
		}
		
		/// <returns>  the next available point in this series
		/// </returns>
		public virtual object next()
		{
			PlaneSegmentStepper iter = this;
			
			// Linear interpolation between the two endpoints. Each coordinate is truncated toward
			// zero by the cast to int.
			java.awt.Point tempPoint = new java.awt.Point((int) ((startPoint.x * (1.0 - travelPercentage)) + (stopPoint.x * (travelPercentage))), (int) ((startPoint.y * (1.0 - travelPercentage)) + (stopPoint.y * (travelPercentage))));
			
			iter.moveForward();
			
			return tempPoint;
		}
		
		/// <summary>
		/// Skips one point without returning it.
		/// </summary>
		public virtual void  remove()
		{
			PlaneSegmentStepper iter = this;
			iter.moveForward();
		}
		
		public virtual void  restart()
		{
			this.travelPercentage = 0.0;
		}
		
		public static void  main(string[] agrv)
		{
			PlaneSegmentStepper it = new PlaneSegmentStepper(new java.awt.Point(0, 0), new java.awt.Point(100, 100), PlaneSegmentStepper.DEFAULF_STEP_SIZE);
			while (it.hasNext())
			{
				java.lang.System.@out.println(it.next());
			}
			com.ms.vjsharp.util.Utilities.cleanupAfterMainReturns();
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
