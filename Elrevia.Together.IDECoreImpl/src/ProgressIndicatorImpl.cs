using EnvDTE;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.ServiceProvider;
using Elrevia.Together.OpenAPI3.IDECore.Progress;

/// <summary>
/// Summary description for IIdeProgressIndicator.
/// </summary>
internal class ProgressIndicatorImpl : IIdeProgressIndicator
{
  /// <summary>
  /// Fetched once in the constructor; every progress created here shares this DTE.
  /// </summary>
  private  EnvDTE._DTE  m_dte;

  /// <summary>
  /// The constructor
  /// </summary>
  public ProgressIndicatorImpl()
  {
    m_dte = ServiceProvider.Instance.GetService(typeof(_DTE)) as EnvDTE._DTE;
  }

  /// <summary>
  /// The only actual method for this API.. Will start the whole process rollnig,
  /// and we'll return you the handle to the IdeProgress dude, so you
  /// can start tearing up the individual counts, and labels.
  /// </summary>
  /// <param name="cancelable">set to Cx capable</param>
  /// <param name="total">100%</param>
  /// <param name="messageFormat">optional formatter...overrides label</param>
  /// <param name="delay">delay the display of the modal window the specified
  /// milliseconds (if > 0)</param>
  /// <param name="animated">set to animated progress bar</param>
  /// <returns></returns>
  public IIdeProgress Start(bool cancelable, int total, string messageFormat, int delay, bool animated)
  {
    // Each call makes a new independent progress; the caller must call Stop on it to clear the
    // status bar and re-enable the IDE windows.
    ProgressImpl progress = new ProgressImpl(m_dte, cancelable, total, messageFormat, delay, animated);
    return progress;
  }

  public  IIdeProgress Start(bool cancelable, int total, string messageFormat, int delay)
  {
    // Without the animated argument the status bar animation is off.
    return Start(cancelable, total, messageFormat, delay, false);
  }

  public  IIdeProgress Start(bool cancelable, int total, string messageFormat)
  {
    // A delay of 0 shows a cancelable dialog at once.
    return Start(cancelable, total, messageFormat, 0,false);
  }

}
