// Stands in for the native C++ classes of the Visual Studio package in Elrevia.Together.Integration (the MFC
// application, the IVsPackage object and its interface maps, the document and tool windows, the
// toolbox data objects, the editor factories) whose methods Module.cs implements over raw
// pointers. Fields are named where the managed files use them; offsets follow the 32-bit build.

public struct CObject { public int vfptr; }
public struct CArchive { public int m_nMode; }
/// <summary>MFC command target: COM reference count of the aggregated interface maps.</summary>
public struct CCmdTarget { public int vfptr; public int m_dwRef; public int m_pOuterUnknown; public int m_xInnerUnknown; }
public struct CWinApp { public CCmdTarget m_Target; }
public struct CTgVsPkgApp { public CWinApp m_App; }
public struct CPackage {
  public CCmdTarget m_Target;
  public struct XVsPkg { public int vfptr; }
  public struct XVsInstProd { public int vfptr; }
  public struct XVsOleCmdTarget { public int vfptr; }
}
public struct CTbxEnumFormatEtc { public CCmdTarget m_Target; public struct XCEnumFORMATETC { public int vfptr; } }
public struct CToolboxItem { public CCmdTarget m_Target; public struct XCDataObject { public int vfptr; } }
public struct CToolBoxPage { public int vfptr; }
public struct tagTBX_ITEM_INFO { public int nCode; }
public struct CModelFilesKeeper { public int vfptr; public int m_cRef; }
public struct CriticalSection { public _RTL_CRITICAL_SECTION m_Section; }
public unsafe struct SafeCriticalSection { public CriticalSection* m_pSection; }
public struct EditorFactory { public int vfptr; public int m_cRef; }
public struct FictiveEditorFactory { public int vfptr; public int m_cRef; }
public struct SelectionContainer { public int vfptr; public byte m_InCount; public int m_cRef; }
public struct PropertyAdapter { public int vfptr; }
public struct MessagePaneWindow { public int vfptr; public r m_Control; public int m_Frame; public int m_cRef; }
/// <summary>Diagram document window; m_UserData is the selection handler handed to the IDE.</summary>
public unsafe struct Document { public int vfptr; public void* m_UserData; }
/// <summary>Model view tool window (56 bytes); m_Handler is the selection handler handed to the IDE.</summary>
public unsafe struct ModelViewWindow {
  public int vfptr; public int vfptr2; public int m_cRef; public int m_Frame; public int m_Shown;
  public void* m_Handler; public jv m_ModelView; public int m_EventAdapter;
}
