// Stands in for the Win32, COM and OLE structures (windows.h, objidl.h, oaidl.h, vsshell.h)
// that the native half of the Visual Studio package in Elrevia.Together.Integration handles through raw
// pointers. Fields are declared only where the managed code reads or writes them by name;
// the rest are opaque handles. The package is a 32-bit shell: the layouts follow its offsets.

public struct _GUID { public uint Data1; public ushort Data2; public ushort Data3; public ulong Data4; }
public struct tagSIZE { public int cx; public int cy; }
public unsafe struct tagMSG { public HWND__* hwnd; public uint message; public uint wParam; public int lParam; public uint time; public int ptX; public int ptY; }
public unsafe struct _VSPROPSHEETPAGE {
  public uint dwSize; public uint dwFlags; public int hInstance; public ushort wTemplateId; public ushort wPad;
  public int pTemplate; public int pfnDlgProc; public int lParam; public int pfnCallback; public int pcRefParent;
  public uint dwReserved; public HWND__* hwndDlg;
}
public struct _RTL_CRITICAL_SECTION { public int DebugInfo; public int LockCount; public int RecursionCount; public int OwningThread; public int LockSemaphore; public int SpinCount; }
public struct tagVARIANT { public ushort vt; public ushort r1; public ushort r2; public ushort r3; public long data; }
public struct tagSTGMEDIUM { public uint tymed; public int hGlobal; public int pUnkForRelease; }
public struct tagFORMATETC { public ushort cfFormat; public int ptd; public uint dwAspect; public int lindex; public uint tymed; }
public struct tagSAFEARRAY { public ushort cDims; public ushort fFeatures; public uint cbElements; public uint cLocks; public int pvData; }
public struct tagDISPPARAMS { public int rgvarg; public int rgdispidNamedArgs; public uint cArgs; public uint cNamedArgs; }
public struct tagEXCEPINFO { public ushort wCode; public ushort wReserved; public int bstrSource; public int bstrDescription; }
public struct tagFUNCDESC { public int memid; }
public struct tagVARDESC { public int memid; }
public struct HWND__ { public int unused; }
public struct HINSTANCE__ { public int unused; }
public struct HRSRC__ { public int unused; }

// COM interfaces handed over as raw interface pointers (vtable pointer only).
public struct IUnknown { public int lpVtbl; }
public struct IDispatch { public int lpVtbl; }
public struct IStream { public int lpVtbl; }
public struct ITypeInfo { public int lpVtbl; }
public struct ITypeComp { public int lpVtbl; }
public struct ITypeLib { public int lpVtbl; }
public struct IAdviseSink { public int lpVtbl; }
public struct IEnumSTATDATA { public int lpVtbl; }
public struct IDataObjectX { public int lpVtbl; }
public struct IVsWindowFrame { public int lpVtbl; }
public struct IVsProject { public int lpVtbl; }
public struct IVsHierarchy { public int lpVtbl; }
public struct IVsAppCommandLine { public int lpVtbl; }
public struct IVsEditorFactory { public int lpVtbl; }
public struct IVsFileChangeEx { public int lpVtbl; }
public struct IVsRegisterEditors { public int lpVtbl; }
