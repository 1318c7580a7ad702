namespace com.elrevia.velbero.core
{
	using System;
	
	/// <summary>
	/// 
	/// As the task is being performed the class can be queried to check the status of the job.
	/// If necessary, the task should be abandoned as early as possible.
	/// 
	/// <code>
	/// JobControl monitor = LoadManager.getJobControl();
	/// 
	/// for(int i = 0; i &lt; class.getMethods().length; ++i) {
	///     if(monitor != null) {
	///         if(monitor.isCanceled())
	///             throw new CanceledException();
	///         monitor.update(1.0 / class.getMethods().length);
	///     }
	///     check(class.getMethods()[i]);
	/// }
	/// </code>
	/// </summary>
	
	public abstract class JobControl
	  : System.Object
	{
		/// <summary>
		/// Starts false and is only ever set by cancel(); nothing resets it, so one instance serves
		/// one job.
		/// </summary>
		private bool	   canceled;
		/// <summary>
		/// Multiplied, never replaced, by setScale, so nested scales compound: 0.5 then 0.2 gives
		/// 0.1.
		/// </summary>
		private double	   scale = 1.0;
		private double	   completed = 0.0;
		
		public abstract void start(System.String task);
		public abstract void complete(int completed);
		
		/// <summary>
		/// Notifies the job that is has been canceled.
		/// </summary>
		public void  cancel()
		{
			canceled = true;
		}
		
		/// <summary>
		/// Checks whether the job has been canceled.
		/// </summary>
		public bool  isCanceled()
		{
			return canceled;
		}
		
		/// <summary>
		/// Notifies the job that some progress has been made.
		/// </summary>
		/// <param name="delta">will be multiplied by the scale passed to setScale to
		/// define the progress the job has made</param>
		public void  update(double delta)
		{
			// Progress accumulates as a percentage: with scale 0.5, ten updates of 0.1 end at 50.
			completed += 100.0 * delta * scale;
			// Reports the rounded running total, not the delta, so complete() receives 0 to 100
			// only if the deltas and scales sum to at most 1.
			complete((int) java.lang.Math.round(completed));
		}
		
		/// <summary>
		/// Scales the current progress of the job by a factor specified by the argument
		/// The progress is being normalized so it ranges from 0 to 100%.
		/// </summary>
		public void  setScale(double scale)
		{
			// Compounds with the current scale instead of replacing it, so a caller narrowing
			// progress for a sub-task must undo it by passing the reciprocal.
			this.scale *= scale;
		}
	}
}
