using System;
using System.Windows.Forms;
using EnvDTE;
using Elrevia.Together;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.InternalAPI.IDEInterop;
using Elrevia.Together.InternalAPI.UI.Progress;
using Elrevia.Together.OpenAPI3.IDECore.Progress;

/// <summary>
/// Progress shown in the IDE status bar and, if cancelable, in a progress dialog.
/// </summary>
internal class ProgressImpl : IIdeProgress
{
  private int m_nCurrentCount = 0;
  private int m_nCurCountEx = 0;
  private int m_nTotal = 0;
  private int totalEX = 0;
  private string m_sLabel = null;
  private bool m_blnStarted = true;
  private bool m_blnCancelRequested = false;
  private bool m_blnAnimated = false;
  private EnvDTE._DTE m_dte = null;
  private string m_labelFormat;
  private ProgressDialog dialog = null;
  private Timer m_oTimer = null;
  private bool modal;
  private System.Windows.Forms.Form m_dummyForm = null;

  /// <summary>
  /// The status bar and dialog are scaled to at most 1000 steps; larger totals are mapped onto that
  /// range.
  /// </summary>
  private static int TOTAL_EXT = 1000;


  /// <summary>
  /// The constructor for managed and native code call underneath.
  /// </summary>
  /// <param name="dte">EnvDTE._DTE parameter to facilitate the COM call</param>
  /// <param name="cancelable">determines if the progress bar can be canceled midway</param>
  /// <param name="total">Total value representing 100%</param>
  /// <param name="labelFormat">Optional label format that further describes the operation</param>
  /// <param name="delay">Determines at what point the progress bar is displayed in milliseconds</param>
  /// <param name="animated">Determines if the IDE animated progress bar will be used.</param>
  public ProgressImpl(EnvDTE._DTE dte, bool cancelable, int total, string labelFormat, int delay, bool animated)
  {
    m_blnStarted = true;
    m_blnAnimated = animated;
    m_dte = dte;
    m_nTotal = total;
    // Example: total 5000 gives totalEX 1000, and Count 2500 becomes step 500; a total of 300
    // keeps a scale of 300.
    if (m_nTotal > TOTAL_EXT)
    {
      totalEX = TOTAL_EXT;
    }
    else
    {
      totalEX = m_nTotal;
    }
    m_labelFormat = labelFormat;

    if (animated)
      StartProgressBar();

    if (cancelable)
    {
      modal = true;

      // Other IDE windows are disabled for as long as the cancelable dialog may be open; Stop or a
      // dialog close turns this back.
      IdeService.Instance.DisableWindowsModal(true);

      // Create and show the ProgressDialog if cancellable
      dialog = new ProgressDialog(totalEX);
      dialog.Closing += new System.ComponentModel.CancelEventHandler(this.dialog_Closing);

      // Need some window to own the progress dialog to keep it on top
      // of the whole IDE.
      System.Windows.Forms.Form dummyForm = new System.Windows.Forms.Form();
      dummyForm.Text = "Dummy form";
      IdeService.Instance.AssignParent(dummyForm);

      dialog.Owner = dummyForm;
      m_dummyForm = dummyForm;

      // If there is a delay, set up a timer
      if (delay > 0)
      {
        m_oTimer = new System.Windows.Forms.Timer();
        m_oTimer.Interval = delay;
        m_oTimer.Tick += new EventHandler(this.OnTimer);
        m_oTimer.Enabled = true;
      }
      else
      { // Go ahead and show the dialog.
        ShowDialog();
      }
    }

  }

  /// <summary>
  /// The Cancel flag.  This property will get or set whether or not the user has
  /// cancelled the request.  The request is cancelable based upon the parameters
  /// passed into the constructor.  The host application can optionally use this
  /// property to determine if the caller wants the operation to be canceled.
  /// </summary>
  public bool CancelRequested
  {
    get { return m_blnCancelRequested; }
    set { m_blnCancelRequested = value; }
  }

  /// <summary>
  /// Current ticks performed...
  /// </summary>
  public int Count
  {
    get { return m_nCurrentCount; }
    set
    {
      m_nCurrentCount = value;
      // Integer division with no zero check: a total of 0 throws DivideByZeroException, and value
      // times totalEX is computed in int before dividing.
      m_nCurCountEx = value * totalEX / m_nTotal;

      UpdateProgressInfo();
    }
  }

  /// <summary>
  /// Gets or Sets the text to be displayed describing the step operation
  /// it is possible to change the format of this string...
  /// for example, we might want a string that describes the number of
  /// nodes within a file that has been traversed: ie "Reverse Engineering nodes:
  /// 80 of 200 (40%)". There are four parameters that can accept text.
  /// {0} is Count, {1} is Total, {2} is Label, and {3} is percentage.
  /// </summary>
  public string Label
  {
    get { return m_sLabel; }
    set
    {
      m_sLabel = value;
      UpdateProgressInfo();
    }
  }

  /// <summary>
  /// Updates the count and the label at once.
  /// </summary>
  /// <param name="count">new current value count</param>
  /// <param name="label">new label string</param>
  public void SetProgress(int count, string label)
  {
    m_nCurrentCount = count;
    m_nCurCountEx = count * totalEX / m_nTotal;
    m_sLabel = label;

    UpdateProgressInfo();
  }

  /// <summary>
  /// Will force the progress / status bar to clean up, should ALWAYS be
  /// called once complete. .NET (when managed ) will call this in the
  /// Dispose method of the IIdeProgress object.
  /// Exceptions: Never
  /// </summary>
  public void Stop()
  {
    // The status bar progress is cleared first so it never stays on screen after the operation
    // ends.
    m_dte.StatusBar.Progress(false, "", 1, 1);
    if (m_blnAnimated)
    {
      EndProgressBar();
    }

    // Clearing Started stops later updates and keeps a pending timer from showing the dialog.
    Started = false;
    if (modal)
    {
      IdeService.Instance.DisableWindowsModal(false);
      modal = false;
    }

    // Close the dialog
    if ((dialog != null) && !CancelRequested)
    {
      dialog.Close();
    }

    if (m_dummyForm != null)
    {
      m_dummyForm.Dispose();
      m_dummyForm = null;
    }
  }

  /// <summary>
  /// Started flag, used by .NET to determine whether or not to call the
  /// Stop() method.
  /// </summary>
  public bool Started
  {
    get { return m_blnStarted; }
    set { m_blnStarted = value; }
  }

  /// <summary>
  /// Helper method to show the dialog
  /// </summary>
  private void ShowDialog()
  {
    // A timer tick after Stop must not open the dialog.
    if (Started)
      dialog.Show();
  }

  /// <summary>
  /// The handler for the timer tick event.
  /// It will stop the timer and show the dialog
  /// </summary>
  /// <param name="sender">the calling object</param>
  /// <param name="e">the EventArgs</param>
  private void OnTimer(object sender, EventArgs e)
  {
    m_oTimer.Enabled = false;
    ShowDialog();
  }

  /// <summary>
  /// Helper method to update the progress info
  /// </summary>
  private void UpdateProgressInfo()
  {
    if (Started)
    {
      // The status bar gets the scaled step and scaled total, not the caller's count.
      m_dte.StatusBar.Progress(true, FormatLabel(), m_nCurCountEx, totalEX);

      // Update the dialog while not closing the dialog right now
      // calls to this function are synchronized against the ProgressImpl
      // object and Dispose... , the call to close the dialog came from Dispose
      // this function has been changed with the goal to never be invoked
      // from Dispose.
      lock (this)
      {
        if ((null != dialog) && !CancelRequested)
        {
          dialog.Progress(m_nCurCountEx, FormatLabel());
        }
      }
    }
  }

  /// <summary>
  /// Event handler for closing the dialog..which could ONLY be called
  /// with the cancel button.
  /// </summary>
  /// <param name="sender">the calling object</param>
  /// <param name="e">the cancelEvents args..all we really need to do is 
  /// set the flag to Cx the operation.</param>
  private void dialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
  {
    // Re-enables the IDE windows once, even if Stop runs later; the modal flag keeps this from
    // happening twice.
    if (modal) // be sure
    {
      IdeService.Instance.DisableWindowsModal(false);
      modal = false;
    }

    // Closing the dialog in any way counts as a cancel; the caller must poll CancelRequested and
    // stop the work itself.
    CancelRequested = true;
  }

  /// <summary>
  /// Helper method to format the label
  /// </summary>
  /// <returns>the formatter label</returns>
  protected string FormatLabel()
  {
    string retVal = null;

    if (m_labelFormat != null)
    {
      // Format arguments: {0} count, {1} total, {2} label, {3} percent; example 80 of 200 gives
      // 40. A total of 0 throws here as well.
      retVal = String.Format(m_labelFormat, Count, m_nTotal, Label, Count * 100 / m_nTotal);
    }
    else
    {
      // With no format, a null label shows as an empty string.
      retVal = (Label == null) ? "" : Label;
    }

    return retVal;
  }

  /// <summary>
  /// Helper method to tell the status bar there 
  /// is no idea how long this thing is gonna take, and show it.
  /// </summary>
  private void StartProgressBar()
  {
    m_dte.StatusBar.Animate(true, vsStatusAnimation.vsStatusAnimationGeneral);
  }

  /// <summary>
  /// Helper method to stop animating the status bar
  /// </summary>
  private void EndProgressBar()
  {
    m_dte.StatusBar.Animate(false, vsStatusAnimation.vsStatusAnimationGeneral);
  }
}
