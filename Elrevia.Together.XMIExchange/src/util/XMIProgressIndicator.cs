/*
 * Shares one progress display across a multi-step operation. getProgress returns a lazily created
 * single instance, and the overload with arguments resets its step count, label format and first
 * label. Each start stops any running indicator, opens a new one through IdeCoreAccess, advances
 * the current step and reapplies the stored label, so the step number shown rises with every
 * start. setProgress checks for a cancel request before updating label and count.
 */
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.IDECore.Progress;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace Elrevia.Together.XMIExchange.util
{
	public class XMIProgressIndicator
	{
		public static bool CANCELABLE;

		public static int COUNT;

		public static string PATTERN;

		private IIdeProgress myProgress;

		/// <summary>
		/// True whenever no indicator is running; setLabel and setCountValue then only store or
		/// drop their input.
		/// </summary>
		private bool myStopped;

		private static XMIProgressIndicator ourInstance;

		private int myStepsCount;

		private int myCurrentStep;

		private int myCounterTotal;

		private string myLabel;

		private string myLabelFormat;

		[global::com.ms.vjsharp.cor.JavaFlags(4)]
		public XMIProgressIndicator()
		{
			myProgress = null;
			myStopped = true;
			myCurrentStep = 0;
			// With this default format, step 2 of 5 labelled "Parsing" reads "Step 2 of 5:
			// Parsing".
			myLabelFormat = "Step {0} of {1}: {2}";
		}

		public static XMIProgressIndicator getProgress()
		{
			if (ourInstance == null)
			{
				ourInstance = new XMIProgressIndicator();
			}
			return ourInstance;
		}

		[global::com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/IllegalStateException;")]
		public static XMIProgressIndicator getProgress(int stepsCount, string labelFormat, string firstStepLabel)
		{
			getProgress();
			ourInstance.myStepsCount = stepsCount;
			ourInstance.myLabelFormat = labelFormat;
			ourInstance.myLabel = firstStepLabel;
			// Reset to 0 so the next start shows step 1.
			ourInstance.myCurrentStep = 0;
			return ourInstance;
		}

		public virtual void start()
		{
			stop();
			// The range is one more than myCounterTotal: after start(10) the indicator is opened
			// with 11.
			myProgress = IdeCoreAccess.IdeProgressIndicator.Start(CANCELABLE, myCounterTotal + 1, PATTERN);
			myStopped = false;
			myCurrentStep++;
			setLabel(myLabel);
		}

		public virtual void start(int count)
		{
			myCounterTotal = count;
			start();
		}

		public virtual void stop()
		{
			// Stop is called only on an indicator still running, so a second stop call just clears
			// the fields again.
			if (myProgress != null && !myStopped && myProgress.Started)
			{
				myProgress.Stop();
			}
			myProgress = null;
			myStopped = true;
		}

		public virtual void setLabel(string label)
		{
			myLabel = label;
			// The label is kept even while stopped so the next start can display it.
			if (myStopped)
			{
				return;
			}
			if (label == null)
			{
				label = "";
			}
			myProgress.Label = composeLabel(label);
		}

		public virtual void setCountValue(int count)
		{
			if (myStopped)
			{
				return;
			}
			myProgress.Count = count;
		}

		public virtual void setProgress(string label, int count)
		{
			if (myProgress != null && myProgress.CancelRequested)
			{
				// Cancellation reaches the caller as a CancelException before either label or
				// count is changed.
				throw new CancelException("canceled");
			}
			setLabel(label);
			setCountValue(count);
		}

		public virtual void setStepsCount(int count)
		{
			myStepsCount = count;
			myCurrentStep = 0;
		}

		[global::com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual string composeLabel(string label)
		{
			// Uses .NET string.Format, so the format takes {0} as the current step, {1} as the
			// step count and {2} as the label.
			return string.Format(myLabelFormat, new object[] { global::com.ms.vjsharp.lang.StringImpl.valueOf(myCurrentStep), global::com.ms.vjsharp.lang.StringImpl.valueOf(myStepsCount), label });
		}

		public virtual void setCounterTotal(int total)
		{
			myCounterTotal = total;
		}

		public virtual int getCurStepTotal()
		{
			return myCounterTotal;
		}

		public virtual int getCurStepCount()
		{
			// Needs a started indicator: after stop, myProgress is null.
			return myProgress.Count;
		}
	}
}
