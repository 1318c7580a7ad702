using System;

using Elrevia.Together;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.IDECore.Output;

/// <summary>
/// A pane of the IDE Output window.
/// </summary>
internal class OutputPane : IIdeOutputPane
{
  EnvDTE._DTE m_objDTE = null;
  string m_sName = null;

  /// <summary>
  /// Ctor
  /// </summary>
  /// <param name="objDTE">DTE</param>
  /// <param name="sName">Pane name</param>
  public OutputPane(object objDTE, string sName)
  {
    // Stored as _DTE; if the object passed is not a _DTE this field is null and every later call
    // fails on it.
    m_objDTE = objDTE as EnvDTE._DTE;
    m_sName = sName;
  }

  /// <summary>
  /// Output
  /// </summary>
  /// <param name="sText">text</param>
  public void OutputText(string sText)
  {
    OutputText(sText, true);
  }
  public void OutputText(string sText, bool blnActivate)
  {
    EnvDTE.OutputWindowPane objPane = GetIdePane();
    if (objPane != null)
    {
      //need NL at the EOL
      objPane.OutputString(sText + "\n"); // Gets translated to \r\n by the OutputString method on PC.
      // Passing false writes text without moving the Output window to this pane.
      if (blnActivate)
      {
        objPane.Activate();
      }
    }
  }

  /// <summary>
  /// Activate the pane
  /// </summary>
  public void Activate()
  {
    EnvDTE.OutputWindowPane objPane = GetIdePane();
    if (objPane != null)
    {
      objPane.Activate();
    }
  }

  /// <summary>
  /// Clear the pane
  /// </summary>
  public void Clear()
  {
    EnvDTE.OutputWindowPane objPane = GetIdePane();
    if (objPane != null)
    {
      objPane.Clear();
    }
  }

  /// <summary>
  /// Returns the IDE pane associated
  /// if not found, the pane will be created
  /// </summary>
  /// <returns>pane</returns>
  private EnvDTE.OutputWindowPane GetIdePane()
  {
    EnvDTE.OutputWindowPane objIdePane = null;

    // The Output window is looked up by its kind GUID,
    // since other lang's have different names for the Output Pane.
    //
    string sGuid = "{34E76E81-EE4A-11D0-AE2E-00A0C90FFFC3}";

    EnvDTE.Window objWindow = m_objDTE.Windows.Item(sGuid);
    if (objWindow != null)
    {
      EnvDTE.OutputWindow objOuput = objWindow.Object as EnvDTE.OutputWindow;
      if (objOuput != null)
      {
        // The IDE pane is found by name on each call, so the wrapper works again after the pane
        // has been recreated under the same name.
        try
        {
          objIdePane = objOuput.OutputWindowPanes.Item(m_sName);
        }
        catch (ArgumentException)
        {
          objIdePane = null;
        }
        // When Item does not return a pane, a pane with this name is added, so writing never needs
        // the pane to exist first.
        if (objIdePane == null)
        {
          objIdePane = objOuput.OutputWindowPanes.Add(m_sName);
        }
      }
    }
    return objIdePane;
  }
}
