/*
 * Abstract base for an IIdeService on the Visual Studio automation model (EnvDTE): toolbox, menu,
 * dialog and browser operations are left abstract, while solution queries, text selection and
 * diagram opening are implemented here. Most methods fetch the _DTE object from
 * ServiceProvider.Instance on each call and swallow exceptions, returning null, false or zero
 * instead. Window activation events are hooked once, lazily, from OpenDiagram or GetProjectItem,
 * and feed lastActiveDocument, which ActivateLastActiveWindow reactivates. Callers use zero-based
 * character offsets while EnvDTE absolute offsets are one-based, so conversions add or subtract
 * one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.IDECore.Project;
using Elrevia.Together.OpenAPI3.ServiceProvider;
using Elrevia.Together.InternalAPI.IDEInterop;
using Elrevia.Together.IDECoreImpl.Project;
using Elrevia.Together.IDECoreImpl.Actions;
using Elrevia.SCI;
using Elrevia.SCI.VS;
using EnvDTE;

namespace Elrevia.Together.IDECoreImpl {
  /**
   * A common base for all IDEs providers.
   */

  public abstract class IdeServiceBase : IIdeService {
    /// <summary>
    /// View kind passed to ProjectItem.Open when a window with a TextSelection is wanted for
    /// selecting source text.
    /// </summary>
    private const string TEXT_WINDOW_KIND_GUID = "{7651A701-06E5-11D1-8EBD-00A0C90F26EA}";
    /// <summary>
    /// View kind used by OpenDiagram both for project items and for files opened through
    /// ItemOperations.
    /// </summary>
    private const string VIEW_KIND_GUID = "{00000000-0000-0000-0000-000000000000}";
    /// <summary>
    /// Assigned only by HookWindowEvents; other methods declare a local of the same name that
    /// shadows it.
    /// </summary>
    private _DTE dteObject;
    /// <summary>
    /// Non-null once the activation handler is attached, which makes HookWindowEvents return early
    /// on later calls.
    /// </summary>
    private WindowEvents windEvents;
    /// <summary>
    /// Null until the first activation event arrives, so ActivateLastActiveWindow does nothing
    /// before then.
    /// </summary>
    private Window lastActiveDocument;
    /// <summary>
    /// Maps a file name to the window opened for it when the file is not a project item; written
    /// only in OpenDiagram.
    /// </summary>
    private Hashtable editorWindows = new Hashtable();
    
    #region toolbox methods
    
    public abstract int ToolBox_GetSelectedItemCode();

    public abstract void ToolBox_ResetToPointer();

    public abstract void ToolBox_Refresh();

    public abstract void ToolBox_ActionCompleted();
    #endregion
        
    #region menu methods
    
    public abstract int Menu_AddItem(RootMenu Where, String Text, int Position, bool BeginGroup, MenuItemClickHandler ClickHandler);

    public abstract int Menu_AddGroup(RootMenu Where, String Text, int Position, bool BeginGroup);

    public abstract int Menu_AddItem(int MenuGroupId, String Text, int Position, bool BeginGroup, MenuItemClickHandler ClickHandler);

    public abstract void Menu_EnableItem(int MenuItemId, bool Enable);

		public abstract void Menu_RemoveItem(int MenuItemId);

    #endregion
    
    #region 100% Implemented
    
    
    /// <summary>
    /// Always allows the edit and reports it as in-memory, whatever the file or flags.
    /// </summary>
    public QueryEditResult QEQS_QueryEditFile(String FileName, QueryEditFlags Flags, bool NoSaveAs, out QueryEditResultFlags ResultFlags) {
      ResultFlags = QueryEditResultFlags.QER_INMEMORY;
      return QueryEditResult.QER_EditOK;
    }

    public QuerySaveResult QEQS_QuerySaveFile(String FileName, bool NoSaveAs) {
      return QuerySaveResult.QSR_SaveOK;
    }

    public abstract void RefreshPropertyBrowser();

    public abstract bool CheckOutFile(String FullFileName);

    public void ActivateLastActiveWindow() {
      if (lastActiveDocument != null)
        lastActiveDocument.Activate();
    }

    public void RemoveProjectItem(string file) {
      try {
        _DTE dteObject = (_DTE)ServiceProvider.Instance.GetService(typeof(_DTE));
        ProjectItem projectItem = dteObject.Solution.FindProjectItem(file);
        if (projectItem != null) {
          projectItem.Remove();
        }
      } catch (Exception) {}
    }
    
    /// <summary>
    /// Null when there is no active document or it does not belong to a project item.
    /// </summary>
    public string GetActiveDocumentProjectName() {
      _DTE dteObject = (_DTE)ServiceProvider.Instance.GetService(typeof(_DTE));
      Document doc = dteObject.ActiveDocument;
      if (doc != null) {
        ProjectItem item = doc.ProjectItem;
        if (item != null)
          return item.ContainingProject.Name;
      }
      return null;
    }
    
    /// <summary>
    /// When the solution has no existing file on disk, the first project's file path is used
    /// instead; any exception in that fallback leaves the value read from Solution.FullName.
    /// </summary>
    public string GetSolutionPath() {
      _DTE dteObject = (_DTE)ServiceProvider.Instance.GetService(typeof(_DTE));
      string solutionPath = dteObject.Solution.FullName;
      try {
        if (solutionPath == null || !File.Exists(solutionPath)) {
          int projCount = dteObject.Solution.Projects.Count;
          IEnumerator proj = dteObject.Solution.Projects.GetEnumerator();
          if (proj.MoveNext()) {
            EnvDTE.Project prj = proj.Current as EnvDTE.Project;
            if (prj != null)
              solutionPath = prj.FullName;
          }
        }
      }
      catch {}
      return solutionPath;
    }

    /// <summary>
    /// Yields the directory only when the path names an existing file, e.g. "C:\Work\App.sln" gives
    /// "C:\Work"; otherwise the path comes back unchanged, possibly null.
    /// </summary>
    public string GetSolutionFolder() {
      string path = GetSolutionPath();
      if (path != null && File.Exists(path))
        path = Path.GetDirectoryName(path);
      return path;
    }

    /// <summary>
    /// Same rule as GetSolutionFolder, e.g. "C:\Work\App.sln" gives "App".
    /// </summary>
    public string GetSolutionName() {
      string path = GetSolutionPath();
      if (path != null && File.Exists(path))
        path = Path.GetFileNameWithoutExtension(path);
      return path;
    }

    /// <summary>
    /// The domain of the element's unique name is used as the project key; false when the domain or
    /// project is missing, else the subclass's CheckOutFile result for the project file.
    /// </summary>
    public bool CheckOutProjectFor(Element Element) {
      string domain = Element.getUniqueName().getDomain();
      if (domain != null) {
        IIdeProject project = IdeCoreAccess.ProjectManager.IdeGroup.GetProject(domain);
        if (project != null)
          return CheckOutFile(project.FileName);
      }
      return false;
    }

    public abstract bool FileMonitoringEnable { set; }
    
    public abstract void ShowModelExplorer(bool Activate);

    public abstract void ShowHelpTopicFromKeyword(String Keyword);

    public abstract void ShowErrorMessageBox(String Caption, String Text);

    public abstract DialogResult CloseDiagram(String FileName, SaveChanges SaveFlag);

    public abstract void DisableWindowsModal(bool fEnable);
    
    public abstract void AssignParent(Control DialogControl);
    
    public abstract void OpenURLInInternalBrowser(String URL);

    // an editor has been closed. We update whatever we can update here.
    private void editor_Closed(Window prevWindow, Window currentWindow) {
      lastActiveDocument = currentWindow;
    }

    /// <summary>
    /// Selects a range: with StartOffset 10 and EndOffset 15, the caret goes to absolute offset 11
    /// and five characters to the right are selected, then the top of the selection is scrolled to
    /// the pane top; failures are ignored.
    /// </summary>
    public void SelectElement(object Element, int StartOffset, int EndOffset) {
      SciObject sciEl = Element as SciObject;
      if (sciEl == null)
        return;
      ProjectItem item = GetProjectItem(sciEl);
      if (item == null)
        return;
      
      Window win = item.Open(TEXT_WINDOW_KIND_GUID);
      if (win == null)
        return;
      try {
        win.Visible = true;
        TextSelection textSelection = win.Selection as TextSelection;
        if (textSelection == null)
          return;
        // An edit point at the document start is needed because MoveToAbsoluteOffset positions
        // relative to the whole buffer.
        EditPoint p = textSelection.Parent.StartPoint.CreateEditPoint();
        p.MoveToAbsoluteOffset(StartOffset + 1);
        textSelection.MoveToPoint(p);
        textSelection.CharRight(true, EndOffset - StartOffset);
        textSelection.TopPoint.TryToShow(vsPaneShowHow.vsPaneShowTop, null);
      } catch (Exception) { }
    }

    /// <summary>
    /// Single-offset variant that selects the whole line containing the offset, through
    /// SelectProjectItem.
    /// </summary>
    public void SelectElement(object Element, int StartOffset) {
      SciObject sciEl = Element as SciObject;
      if (sciEl == null)
        return;
      
      ProjectItem item = GetProjectItem(sciEl);
      if (item == null)
        return;
      SelectProjectItem(item, StartOffset);
    }
    
    /// <summary>
    /// True only for a document window whose document is of type "Text", has an extension not
    /// beginning with ".txv" (a name without a dot after position 0 fails), and whose own window
    /// kind is "Document"; any exception yields false.
    /// </summary>
    public bool IsTextEditorActive() {
      try {
        _DTE dteObject = (_DTE)ServiceProvider.Instance.GetService(typeof(_DTE));
        if (dteObject != null) {
          Window window = dteObject.ActiveWindow;
          vsWindowType windType = window.Type;
          if (windType == vsWindowType.vsWindowTypeDocument) {
            Document doc = dteObject.ActiveDocument;
            if (doc != null && "Text".Equals(doc.Type)) {
              int i = doc.FullName.LastIndexOf('.');
              if (i > 0 && !doc.FullName.Substring(i).StartsWith(".txv")) {
                Window docWindow = doc.ActiveWindow;
                if (docWindow != null && "Document".Equals(docWindow.Kind))
                  return true;
              }
            }
          }
        }
      }
      catch (Exception) {}
      return false;
    }

    /// <summary>
    /// Outputs stay null and zero unless the active document has a text selection; one-based
    /// offsets 11 and 16 become 10 and 15, with TopPoint before BottomPoint.
    /// </summary>
    public void GetTextEditorContext(out string FileQualifiedName, out int StartOffset, out int EndOffset) {
      FileQualifiedName = null;
      StartOffset = EndOffset = 0;
      try {
        _DTE dteObject = (_DTE)ServiceProvider.Instance.GetService(typeof(_DTE));
        if (dteObject != null) {
          Document doc = dteObject.ActiveDocument;
          if (doc != null) {
            TextSelection sel = doc.Selection as TextSelection;
            if (sel != null) {
              FileQualifiedName = doc.FullName;
              StartOffset = sel.TopPoint.AbsoluteCharOffset - 1;
              EndOffset = sel.BottomPoint.AbsoluteCharOffset - 1;
            }
          }
        }
      }
      catch (Exception) {}
    }

    /// <summary>
    /// Hooks events before opening so activation tracking is in place; files outside any project
    /// are opened by path and remembered in editorWindows, and afterwards the shared IdeService
    /// instance is asked to show and activate the model explorer.
    /// </summary>
    public void OpenDiagram(String fileName) {
      HookWindowEvents();
      ProjectItem item = IdeProjectUtil.GetProjectItem(fileName);
      Window win = null;
      if (item == null) {
        _DTE dteObject = (_DTE)ServiceProvider.Instance.GetService(typeof(_DTE));
        win = dteObject.ItemOperations.OpenFile(fileName, VIEW_KIND_GUID);
        if (win != null)
          editorWindows[fileName] = win;
      }
      else
        win = item.Open(VIEW_KIND_GUID);
      if (win != null)
        win.Activate();
      Elrevia.Together.InternalAPI.IDEInterop.IdeService.Instance.ShowModelExplorer(true);
    }

    #endregion
    
    #region private methods
    
    /// <summary>
    /// Runs the hook at most once; when no DTE is available nothing is stored, so a later call
    /// tries again.
    /// </summary>
    private void HookWindowEvents() {
      if (windEvents != null)
        return;
      dteObject = (_DTE)ServiceProvider.Instance.GetService(typeof(_DTE));
      if (dteObject == null)
        return;
      windEvents = dteObject.Events.get_WindowEvents(null);
      windEvents.WindowActivated += new _dispWindowEvents_WindowActivatedEventHandler(editor_Closed);
    }

    /// <summary>
    /// Null for a deleted element, a missing or deleted containing file, or a file that is not a
    /// ClsFile.
    /// </summary>
    private ProjectItem GetProjectItem(SciObject scope) {
      HookWindowEvents();
      if (scope is SciElement && ((SciElement)scope).Deleted)
        return null; // type is deleted
      SciFile cf = scope.ContainingFile;
      if (cf == null || cf.IsDeleted)
        return null;
      ClsFile file = cf as ClsFile;
      if (file != null) {
        return file.GetProjectItem();
      }
      return null;
    }

    /// <summary>
    /// Converts the zero-based offset to EnvDTE's one-based form, then SelectLine widens the
    /// selection to the whole line containing it.
    /// </summary>
    private void SelectProjectItem(ProjectItem item, int offset) {
      Window win = item.Open(TEXT_WINDOW_KIND_GUID);
      if (win == null)
        return;
      try {
        win.Visible = true;
        TextSelection textSelection = win.Selection as TextSelection;
        if (textSelection == null)
          return;
        EditPoint p = textSelection.Parent.StartPoint.CreateEditPoint();
        p.MoveToAbsoluteOffset(offset + 1);
        textSelection.MoveToPoint(p);
        textSelection.SelectLine();
        textSelection.TopPoint.TryToShow(vsPaneShowHow.vsPaneShowTop, null);
      } catch (Exception) { }
    }
    #endregion
  }
}
