// Stands in for the native half of the Visual Studio package in Elrevia.Together.Integration and the shell
// services it calls (IVsTrackSelectionEx, IVsToolbox, IVsFileChangeEx, IVsUIShell,
// IVsQueryEditQuerySave2, IVsUIShellOpenDocument), which IdeNative forwards to. Outside the IDE
// no shell window holds a document or a toolbox: the state the package keeps for the shell is
// kept here. The user32 window functions are the real ones, reached only inside Windows.

using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module {

  /// <summary>Code of the toolbox item the user picked; 0 is the pointer.</summary>
  private static int s_ToolboxItemCode;
  /// <summary>Whether the package watches the model files for outside changes.</summary>
  private static bool s_FileMonitoring = true;
  /// <summary>The selection handler last announced to the shell's selection tracking.</summary>
  private static void* s_SelectionHandler;

  [DllImport("user32")] public static extern HWND__* GetActiveWindow();
  [DllImport("user32")] public static extern int IsWindowEnabled(HWND__* hWnd);
  [DllImport("user32")] public static extern int EnableWindow(HWND__* hWnd, int bEnable);
  [DllImport("user32")] public static extern int SetWindowLong(HWND__* hWnd, int nIndex, int dwNewLong);
  [DllImport("user32")] public static extern uint GetWindowThreadProcessId(HWND__* hWnd, uint* lpdwProcessId);

  /// <summary>IVsTrackSelectionEx::OnSelectChange for the window owning the handler.</summary>
  public static void TrackSelectionOnSelectChange(void* handler) {
    s_SelectionHandler = handler;
  }

  public static int ToolboxGetSelectedItemCode() {
    return s_ToolboxItemCode;
  }

  public static void ToolboxSelectItem(int code) {
    s_ToolboxItemCode = code;
  }

  public static void ToolboxRefresh() {
  }

  public static bool FileChangeIgnore(bool ignore) {
    bool was = !s_FileMonitoring;
    s_FileMonitoring = !ignore;
    return was;
  }

  /// <summary>IVsUIShell::RefreshPropertyBrowser.</summary>
  public static void UIShellRefreshPropertyBrowser() {
  }

  /// <summary>IVsQueryEditQuerySave2::QueryEditFiles: no source control outside the IDE, a file
  /// can be edited when it is not read-only.</summary>
  public static bool QueryEditFile(string fileName) {
    return !System.IO.File.Exists(fileName) || (System.IO.File.GetAttributes(fileName) & System.IO.FileAttributes.ReadOnly) == 0;
  }

  /// <summary>IVsUIShellOpenDocument::IsDocumentOpen + IVsWindowFrame::CloseFrame: 0 when no
  /// document frame of the shell holds the file.</summary>
  public static int UIShellCloseDocument(string fileName, int saveFlag) {
    return 0;
  }

  /// <summary>IVsUIShell::GetDialogOwnerHwnd: no shell window outside the IDE.</summary>
  public static HWND__* UIShellGetDialogOwner() {
    return null;
  }

  /// <summary>IVsHelpSystem::KeywordSearch: no help collection outside the IDE.</summary>
  public static void HelpKeywordSearch(string keyword) {
  }
}
