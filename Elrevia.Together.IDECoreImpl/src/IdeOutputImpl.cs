using System;

using EnvDTE;
using Elrevia.Together;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.ServiceProvider;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.IDECore.Output;

/// <summary>
/// Summary description for IIdeOutput.
/// </summary>
internal class IdeOutputImpl : IIdeOutput
{
  /// <summary>
  /// Obtained once in the constructor from the service provider; stays null if the service is not a
  /// _DTE.
  /// </summary>
  EnvDTE._DTE m_objDTE = null;

  /// <summary>
  /// Hash(PaneName, pane)
  /// </summary>
  System.Collections.Hashtable m_objPaneHash = new System.Collections.Hashtable();

  /// <summary>
  /// Ctor
  /// </summary>
  public IdeOutputImpl()
  {
    object objDTE = Elrevia.Together.OpenAPI3.ServiceProvider.ServiceProvider.Instance.GetService(typeof(_DTE));
    m_objDTE = objDTE as EnvDTE._DTE;
  }

  /// <summary>
  /// Will get the default Pane (usually Build)
  /// </summary>
  public IIdeOutputPane DefaultPane
  {
    get
    {
      // The default pane name comes from resources, so it follows the UI language of the
      // resources.
      string sPaneName = ResourcesAccess.ResManager.CallerResourceProvider().GetString("DefaultOutputPane");
      return GetOutputPane(sPaneName);
    }
  }

  /// <summary>
  /// Indexer
  /// </summary>
  public IIdeOutputPane this[string sName]
  {
    get
    {
      return GetOutputPane(sName);
    }
  }

  /// <summary>
  /// Remove a pane by name
  /// This is not directly supported by the OutputWindow object
  /// so we just have to create a new pane with the same name
  /// </summary>
  /// <param name="sName">Pane Name</param>
  public IIdeOutputPane Add(string sName)
  {
    // Add drops the cached wrapper so the pane is looked up again; an IDE pane with the same name
    // is reused, not replaced.
    IIdeOutputPane objPane = m_objPaneHash[sName] as IIdeOutputPane;

    if (objPane != null)
    {
      m_objPaneHash.Remove(sName);
    }

    objPane = GetOutputPane(sName);
    return objPane;
  }

  /// <summary>
  /// Visible - mapped to OutputWindow.Visible
  /// </summary>
  public bool Visible
  {
    get
    {
      bool blnVisible = false;

      // The Output window is looked up by its kind GUID
      string sGuid = "{34E76E81-EE4A-11D0-AE2E-00A0C90FFFC3}";

      // Looked up by the Output window kind Guid, which does not change with the IDE display
      // language.
      Window objWindow = m_objDTE.Windows.Item(sGuid);
      if (objWindow != null)
      {
        blnVisible = objWindow.Visible;
      }
      return blnVisible;
    }
    set
    {
      // The Output window is looked up by its kind GUID
      string sGuid = "{34E76E81-EE4A-11D0-AE2E-00A0C90FFFC3}";

      Window objWindow = m_objDTE.Windows.Item(sGuid);
      if (objWindow == null)
      {
        // With no Output window, setting Visible does nothing.
        return;
      }
      objWindow.Visible = value;
    }
  }

  /// <summary>
  /// Create a new pane
  /// </summary>
  /// <param name="sName">Pane Name</param>
  /// <returns>new pane</returns>
  private IIdeOutputPane GetOutputPane(string sName)
  {
    IIdeOutputPane objPane = m_objPaneHash[sName] as IIdeOutputPane;

    if (objPane == null)
    {
      OutputWindowPane objIdePane = null;

      // The Output window is looked up by its kind GUID,
      // since other lang's have different names for the Output Pane.
      string sGuid = "{34E76E81-EE4A-11D0-AE2E-00A0C90FFFC3}";

      Window objWindow = m_objDTE.Windows.Item(sGuid);
      if (objWindow != null)
      {
        // Window.Object is a late-bound COM object; the cast yields null if it is not the Output
        // window.
        EnvDTE.OutputWindow objOuput = objWindow.Object as EnvDTE.OutputWindow;

        if (objOuput != null)
        {
          // Item throws for a name that does not exist, so the failure is swallowed and handled as
          // a missing pane.
          try
          {
            objIdePane = objOuput.OutputWindowPanes.Item(sName);
          }
          catch (Exception)
          {
          }

          if (objIdePane == null)
          {
            objIdePane = objOuput.OutputWindowPanes.Add(sName);
          }

          // The wrapper keeps only the DTE and the name, and looks the IDE pane up again on every
          // call.
          objPane = new OutputPane(m_objDTE, sName);

          // A wrapper is cached only when the Output window was found; otherwise null is returned
          // and the next call tries again.
          m_objPaneHash[sName] = objPane;
        }
      }
    }
    return objPane;
  }
}
