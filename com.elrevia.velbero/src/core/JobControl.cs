/*
 * Tracks the progress of a long job as a percentage and a cancel flag. Reporting the task name and
 * the percentage is left to a subclass through start and complete. update adds up fractions scaled
 * by a factor that setScale narrows multiplicatively, and each update reports the rounded running
 * total.
 */
using System;
namespace com.elrevia.velbero.core
{
    /// <summary> 
    /// Job controller. This object allows to monitor a progress of some task,
    /// explain where is processing at this time and allows to cancel processing
    /// of underlying task.
    /// </summary>
	public abstract class JobControl
	{
		private bool canceled;
		private double scale;
		private double completed;
		
		public JobControl()
		{
			scale = 1;
			completed = 0;
		}
		
		/// <summary> 
		/// Start processing of a new task. This methods should be called only
		/// once per underlying task.
		/// </summary>
		/// <param name="task">Task identifier.</param>
		public abstract void  start(System.String task);
		
		/// <summary> 
		/// Update information about actual progress.
		/// </summary>
		/// <param name="completed">Progress of actual task in range of (0, 100).</param>
		public abstract void  complete(int completed);
		
		/// <summary> 
		/// Cancel current progress. This method can be called from both sides -
		/// job controller and underlying implementation can cancel current job.
		/// </summary>
		public void  cancel()
		{
			// Sets a flag only; nothing stops the job here, so the running code has to check
			// isCanceled.
			this.canceled = true;
		}
		
		/// <summary> 
		/// Wether a job was canceled. This method can be called multiple-times
		/// after canceling given job - it should be handled in underlying implementation.
		/// </summary>
		/// <returns>Wether a job was canceled.</returns>
		public bool isCanceled()
		{
			return this.canceled;
		}
		
		/// <summary> 
		/// Update progress. This methods ensure correct value of progress and scaling.
		/// </summary>
		/// <param name="delta">Update in (0, 1).</param>
		public void  update(double delta)
		{
			// Example: scale 0.5 and delta 0.2 add 100 * 0.2 * 0.5 = 10 points; the total is
			// rounded half up, so a total of 10.5 is reported as 11.
			this.completed += 100 * delta * this.scale;
			complete((int) Math.Floor(this.completed + 0.5));
		}
		
		/// <summary> 
		/// Set scale of progress.
		/// </summary>
		/// <param name="scale">Scale in (0, 1> range.</param>
		public void  setScale(double scale)
		{
			// Multiplies rather than replaces: setScale(0.5) twice leaves a scale of 0.25, and
			// nothing here sets it back to 1.
			this.scale *= scale;
		}
	}
}
