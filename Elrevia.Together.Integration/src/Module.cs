/*
 * Supplies the static entry points that native COM and Visual Studio package code calls. They
 * cover IUnknown reference counting, tool-window and document pane callbacks, editor factories,
 * the toolbox data object, property and selection containers, and helpers that work directly on
 * ATL, MFC and standard-library memory layouts. Managed objects such as controls, diagram
 * documents, event adapters and services are reached through GCHandle values stored as 4-byte ints
 * inside native structures, and matching Set, Get and FreeHandle helpers retarget, read and
 * release those slots. Many callbacks return fixed S_OK, S_FALSE or E_NOTIMPL results, while the
 * working ones forward to managed services such as IDiagramDocument, IModelViewService, the
 * selection manager and ConfigAccess. The shared static state is the inOwnStartUp flag and the
 * lazily created modelViewWindow.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ATL;
using Elrevia.Together.IDECoreImpl.MessagePane;
using Elrevia.Together.Integration;
using Elrevia.Together.Integration.Diagram;
using Elrevia.Together.Integration.ModelView;
using Elrevia.Together.Integration.Properties;
using Elrevia.Together.InternalAPI.Diagram;
using Elrevia.Together.InternalAPI.IDEInterop;
using Elrevia.Together.InternalAPI.ModelView;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.Selection;
using Elrevia.Together.OpenAPI3.ServiceProvider;
using Elrevia.Together.ResourcesForUnmanagedCode;

internal partial class Module {

  /// <summary>
  /// HRESULT values returned across the COM boundary: S_OK means success, S_FALSE means success
  /// with a negative answer, and the E_ values report failures. STATUS_NO_MEMORY is compared
  /// against the structured exception code in InitComCriticalSection.
  /// </summary>
  private const int S_OK = 0;
  private const int S_FALSE = 1;
  private const int E_NOTIMPL = unchecked((int)0x80004001);
  private const int E_POINTER = unchecked((int)0x80004003);
  private const int E_FAIL = unchecked((int)0x80004005);
  private const int E_OUTOFMEMORY = unchecked((int)0x8007000E);
  private const int STATUS_NO_MEMORY = unchecked((int)0xC0000017);
  /// <summary>
  /// WM_KEYDOWN and the three virtual-key codes are read by both TranslateAccelerator methods to
  /// detect Shift, Control and Alt.
  /// </summary>
  private const int WM_KEYDOWN = 0x0100;
  private const int VK_SHIFT = 0x10;
  private const int VK_CONTROL = 0x11;
  private const int VK_MENU = 0x12;

  /// <summary>
  /// For each top-level window, Win32 calls the delegate once and passes lParam through unchanged.
  /// </summary>
  [DllImport("user32", EntryPoint = "EnumWindows")]
  public static extern int EnumWindows(CallBack callbackProc, int lParam);

  /// <summary>
  /// The wrapper is reinterpreted as the Win32 critical section structure. Each Enter must be
  /// matched by a Leave on the same thread, and DeleteSection is only valid once no thread holds
  /// the section.
  /// </summary>
  public static unsafe void EnterSection(CriticalSection* p) {
    EnterCriticalSection((_RTL_CRITICAL_SECTION*)p);
  }

  public static unsafe void LeaveSection(CriticalSection* p) {
    LeaveCriticalSection((_RTL_CRITICAL_SECTION*)p);
  }

  public static unsafe void DeleteSection(CriticalSection* p) {
    DeleteCriticalSection((_RTL_CRITICAL_SECTION*)p);
  }

  /// <summary>
  /// The smart-pointer wrapper's first 4-byte slot holds the raw interface pointer, so
  /// dereferencing it yields the frame. GetWindowFrameAddress returns the slot itself so it can be
  /// filled as an out parameter.
  /// </summary>
  public static unsafe IVsWindowFrame* GetWindowFrame(ATL.l* p) {
    return *(IVsWindowFrame**)p;
  }

  public static unsafe IVsWindowFrame** GetWindowFrameAddress(ATL.l* p) {
    return (IVsWindowFrame**)p;
  }

  public static unsafe ATL.n* GetWindowFrameMember(ATL.l* p) {
    return *(ATL.n**)p;
  }

  /// <summary>
  /// Both sides are read as 32-bit ints, the stored slot through an int pointer and the frame
  /// pointer through a cast, and then compared.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public static unsafe bool IsSameWindowFrame(ATL.l* p, IVsWindowFrame* pT) {
    return (*(int*)p == (int)pT);
  }

  /// <summary>
  /// VariantClear releases whatever the variant owns, such as a BSTR, an interface reference or an
  /// array, and leaves its type as VT_EMPTY.
  /// </summary>
  public static unsafe void ClearVariant(CComVariant* p) {
    VariantClear((tagVARIANT*)p);
  }

  /// <summary>
  /// Each InitNull overload zeroes the first 4 bytes, so the wrapper starts empty and holds nothing
  /// to release later.
  /// </summary>
  public static unsafe ATL.o* InitNull(ATL.o* p) {
    *(int*)p = 0;
    return p;
  }

  /// <summary>
  /// Reads the size of the managed control whose GCHandle sits 4 bytes into the pane. If that
  /// lookup or the Size access throws, a 600 x 300 default is reported instead. Once psize is
  /// non-null the method therefore always returns S_OK.
  /// </summary>
  public static unsafe int MessagePaneGetDefaultSize(MessagePaneWindow* p, tagSIZE* psize) {
    if (psize == null){
      return E_POINTER;
    }
    try{
      Control c = GetControl((r*)((byte*)p + 4));
      psize->cx = c.Size.Width;
      psize->cy = c.Size.Height;
    } catch (Exception){
      psize->cx = 600;
      psize->cy = 300;
    }
    return S_OK;
  }

  /// <summary>
  /// Close, LoadViewState and SaveViewState accept the call and do nothing, so no view state is
  /// persisted for this pane.
  /// </summary>
  public static unsafe int MessagePaneClose(MessagePaneWindow* p) {
    return S_OK;
  }

  public static unsafe int MessagePaneLoadViewState(MessagePaneWindow* p, IStream* pstream) {
    return S_OK;
  }

  public static unsafe int MessagePaneSaveViewState(MessagePaneWindow* p, IStream* pstream) {
    return S_OK;
  }

  /// <summary>
  /// The value 1 equals S_FALSE, which the host reads as "not handled" and then processes the
  /// message itself.
  /// </summary>
  public static unsafe int MessagePaneTranslateAccelerator(MessagePaneWindow* p, tagMSG* lpmsg) {
    // MessagePaneWindow never translates any messages
    return 1;
  }

  /// <summary>
  /// The pane's reference count lives 12 bytes into the object. InterlockedIncrement keeps it
  /// consistent across threads and returns the new count, which is what the caller receives.
  /// </summary>
  public static unsafe uint MessagePaneAddRef(MessagePaneWindow* p) {
    return (uint)InterlockedIncrement((int*)((byte*)p + 12));
  }

  /// <summary>
  /// The returned value comes from the atomic decrement itself and not from a later re-read, so it
  /// stays accurate even if another thread changes the field afterward.
  /// </summary>
  public static unsafe uint MessagePaneRelease(MessagePaneWindow* p) {
    int refcount = InterlockedDecrement((int*)((byte*)p + 12));
    // The window is torn down by MessagePaneWindowDestructor before its memory is deleted, and only when the count reaches
    // zero.
    if ((refcount == 0) && (p != null)){
      MessagePaneWindowDestructor(p);
      delete((MessagePaneWindow*)p);
    }
    return (uint)refcount;
  }

  /// <summary>
  /// The int at p is a GCHandle value. Freeing it lets the managed target be collected, and zeroing
  /// the slot leaves it empty, so a later conversion of that slot fails instead of using a released
  /// handle.
  /// </summary>
  public static unsafe void FreeHandle(r* p) {
    GCHandle h = (GCHandle)new IntPtr(*(int*)p);
    h.Free();
    *(int*)p = 0;
  }

  /// <summary>
  /// Rebuilds the GCHandle from the stored int and casts its target. A zero slot makes the GCHandle
  /// conversion throw, and a target of another type throws InvalidCastException.
  /// </summary>
  public static unsafe System.Windows.Forms.Control GetControl(r* p) {
    GCHandle h = (GCHandle)new IntPtr(*(int*)p);
    return (System.Windows.Forms.Control)(h.Target);
  }

  public static unsafe ATL.q* InitNull(ATL.q* p) {
    *(int*)p = 0;
    return p;
  }

  /// <summary>
  /// All 16 bytes of both GUIDs are compared. The result is 1 for equal and 0 otherwise, following
  /// the BOOL convention instead of returning a managed bool.
  /// </summary>
  public static unsafe int IsEqualGUID(_GUID* rguid1, _GUID* rguid2) {
    return (0 == memcmp(rguid1, rguid2, 16)) ? 1 : 0;
  }

  /// <summary>
  /// SetGlobalFlag and ResetGlobalFlag write the shared static inOwnStartUp field, which stays true
  /// until ResetGlobalFlag runs.
  /// </summary>
  public static void SetGlobalFlag() {
    inOwnStartUp = true;
  }

  public static void ResetGlobalFlag() {
    inOwnStartUp = false;
  }

  /// <summary>
  /// Message must point to a null-terminated UTF-16 string, because new string(char*) copies
  /// characters up to the terminator. The box is shown with a null caption.
  /// </summary>
  public static unsafe void KeeperShowErrorMessage(CModelFilesKeeper* p, char* Message) {
    (ServiceProvider.Instance.GetService(typeof(IIdeService)) as IIdeService).ShowErrorMessageBox((string)null, new string(Message));
  }

  /// <summary>
  /// Writes a zero summary result for the whole batch and leaves the per-file rgResults array
  /// unwritten.
  /// </summary>
  public static unsafe int KeeperOnQueryAddFiles(CModelFilesKeeper* p, IVsProject* pProject, int cFiles, char** rgpszMkDocuments, int* rgFlags, int* pSummaryResult, int* rgResults) {
    *pSummaryResult = 0;
    return S_OK;
  }

  /// <summary>
  /// The after-change notifications for files, directories, renames and source-control status are
  /// all acknowledged with S_OK and otherwise ignored.
  /// </summary>
  public static unsafe int KeeperOnAfterAddFiles(CModelFilesKeeper* p, int cProjects, int cFiles, IVsProject** rgpProjects, int* rgFirstIndices, char** rgpszMkDocuments, int* rgFlags) {
    return S_OK;
  }

  public static unsafe int KeeperOnAfterAddDirectories(CModelFilesKeeper* p, int cProjects, int cDirectories, IVsProject** rgpProjects, int* rgFirstIndices, char** rgpszMkDocuments, int* rgFlags) {
    return S_OK;
  }

  public static unsafe int KeeperOnAfterRemoveFiles(CModelFilesKeeper* p, int cProjects, int cFiles, IVsProject** rgpProjects, int* rgFirstIndices, char** rgpszMkDocuments, int* rgFlags) {
    return S_OK;
  }

  public static unsafe int KeeperOnAfterRemoveDirectories(CModelFilesKeeper* p, int cProjects, int cDirectories, IVsProject** rgpProjects, int* rgFirstIndices, char** rgpszMkDocuments, int* rgFlags) {
    return S_OK;
  }

  public static unsafe int KeeperOnAfterRenameFiles(CModelFilesKeeper* p, int cProjects, int cFiles, IVsProject** rgpProjects, int* rgFirstIndices, char** rgszMkOldNames, char** rgszMkNewNames, int* rgflags) {
    return S_OK;
  }

  public static unsafe int KeeperOnAfterRenameDirectories(CModelFilesKeeper* p, int cProjects, int cDirs, IVsProject** rgpProjects, int* rgFirstIndices, char** rgszMkOldNames, char** rgszMkNewNames, int* rgflags) {
    return S_OK;
  }

  /// <summary>
  /// Behaves like KeeperOnQueryAddFiles: a zero summary result is written for all directories and
  /// per-item results are not touched.
  /// </summary>
  public static unsafe int KeeperOnQueryAddDirectories(CModelFilesKeeper* p, IVsProject* pProject, int cDirectories, char** rgpszMkDocuments, int* rgFlags, int* pSummaryResult, int* rgResults) {
    *pSummaryResult = 0;
    return S_OK;
  }

  public static unsafe int KeeperOnAfterSccStatusChanged(CModelFilesKeeper* p, int cProjects, int cFiles, IVsProject** rgpProjects, int* rgFirstIndices, char** rgpszMkDocuments, uint* rgdwSccStatus) {
    return S_OK;
  }

  /// <summary>
  /// The keeper's reference count is 4 bytes into the object, which is a different offset from the
  /// message pane's.
  /// </summary>
  public static unsafe uint KeeperAddRef(CModelFilesKeeper* p) {
    return (uint)InterlockedIncrement((int*)((byte*)p + 4));
  }

  public static unsafe ATL.ac* InitNull(ATL.ac* p) {
    *(int*)p = 0;
    return p;
  }

  /// <summary>
  /// The buffer pointer is compared with the address 4 bytes into the object itself. When they are
  /// equal the data sits in the object's inline storage and must not be passed to free; any other
  /// value came from the heap and is freed.
  /// </summary>
  public static unsafe void FreeBuffer(ATL.v* p) {
    uint ptr = (uint)*(int*)p;
    if (ptr != ((uint)p + 4)){
      free((void*)ptr);
    }
  }

  /// <summary>
  /// E_OUTOFMEMORY becomes the MFC memory exception, and every other HRESULT becomes an OLE
  /// exception carrying hr. Both calls throw, so the method never returns normally.
  /// </summary>
  public static void ThrowComError(int hr) {
    if (hr == E_OUTOFMEMORY) {
      AfxThrowMemoryException();
    }
    AfxThrowOleException(hr);
  }

  /// <summary>
  /// CComBSTR consists only of its BSTR pointer, so the wrapper's address is also the address of
  /// the BSTR. That lets callers pass it as a BSTR out parameter.
  /// </summary>
  public static unsafe char** GetBstrAddress(ATL.CComBSTR* p) {
    return (char**)p;
  }

  public static unsafe ATL.CComBSTR* InitBstr(ATL.CComBSTR* p) {
    *(int*)p = 0;
    return p;
  }

  public static unsafe char* GetBstr(ATL.CComBSTR* p) {
    return *(char**)p;
  }

  /// <summary>
  /// SysFreeString does nothing for a null BSTR, so an empty wrapper can go through FreeBstr.
  /// </summary>
  public static unsafe void FreeBstr(ATL.CComBSTR* p) {
    SysFreeString(*(char**)p);
  }

  /// <summary>
  /// A null source leaves the wrapper empty. Otherwise the text is copied into a new BSTR, and the
  /// result is stored before the null check, so on allocation failure the wrapper holds null when
  /// ThrowComError raises the memory exception.
  /// </summary>
  public static unsafe ATL.CComBSTR* InitBstr(ATL.CComBSTR* p, char* pSrc) {
    if (pSrc == null) {
      *(int*)p = 0;
    } else {
      char* bstr = SysAllocString(pSrc);
      *(char**)p = bstr;
      if (null == bstr) {
        ThrowComError(E_OUTOFMEMORY);
      }
    }
    return p;
  }

  /// <summary>
  /// The page count has to agree with the pages that IConfig.getOptionPage can return for the
  /// indices the host asks for.
  /// </summary>
  public static uint GetOptionPageCount() {
    return 3;
  }

  /// <summary>
  /// Returns E_POINTER for a null page and E_FAIL when no config instance exists. Otherwise it
  /// fills the page structure: dwSize is 48, the flags and the field at offset 8 are cleared, and
  /// the managed option page control's window handle goes at offset 44 so the host embeds that
  /// window.
  /// </summary>
  public static unsafe int GetOptionPage(uint nPage, _VSPROPSHEETPAGE* pPage) {
    if (pPage == null){
      return E_POINTER;
    }
    IConfig c = ConfigAccess.getInstance();
    if (c == null){
      return E_FAIL;
    }
    HWND__* pWnd = (HWND__*)c.getOptionPage(nPage).Handle.ToPointer();
    pPage->dwSize = 48;
    pPage->dwFlags = 0;
    *(int*)((byte*)pPage + 8) = 0;
    *(HWND__**)((byte*)pPage + 44) = pWnd;
    return S_OK;
  }

  /// <summary>
  /// The X structures are interface parts embedded inside the owning MFC object. Subtracting a
  /// fixed offset recovers that CCmdTarget: 36 for the package part, 44 for the install-product
  /// part and 40 for the command-target part. This way every interface shares one reference count
  /// and one QueryInterface.
  /// </summary>
  public static unsafe uint PackageAddRef(CPackage.XVsPkg* p) {
    return ExternalAddRef((CCmdTarget*)((byte*)p - 36));
  }

  public static unsafe uint PackageRelease(CPackage.XVsPkg* p) {
    return ExternalRelease((CCmdTarget*)((byte*)p - 36));
  }

  public static unsafe int PackageQueryInterface(CPackage.XVsPkg* p, _GUID* iid, void** ppvObj) {
    return (int)ExternalQueryInterface((CCmdTarget*)((byte*)p - 36), iid, ppvObj);
  }

  public static unsafe uint InstProdAddRef(CPackage.XVsInstProd* p) {
    return ExternalAddRef((CCmdTarget*)((byte*)p - 44));
  }

  public static unsafe uint InstProdRelease(CPackage.XVsInstProd* p) {
    return ExternalRelease((CCmdTarget*)((byte*)p - 44));
  }

  public static unsafe int InstProdQueryInterface(CPackage.XVsInstProd* p, _GUID* iid, void** ppvObj) {
    return (int)ExternalQueryInterface((CCmdTarget*)((byte*)p - 44), iid, ppvObj);
  }

  public static unsafe uint CmdTargetAddRef(CPackage.XVsOleCmdTarget* p) {
    return ExternalAddRef((CCmdTarget*)((byte*)p - 40));
  }

  public static unsafe uint CmdTargetRelease(CPackage.XVsOleCmdTarget* p) {
    return ExternalRelease((CCmdTarget*)((byte*)p - 40));
  }

  public static unsafe int CmdTargetQueryInterface(CPackage.XVsOleCmdTarget* p, _GUID* iid, void** ppvObj) {
    return (int)ExternalQueryInterface((CCmdTarget*)((byte*)p - 40), iid, ppvObj);
  }

  /// <summary>
  /// Writes 1 into the out flag, so the package never objects to being closed.
  /// </summary>
  public static unsafe int PackageQueryClose(CPackage.XVsPkg* p, int* __unnamed000) {
    *__unnamed000 = 1;
    return S_OK;
  }

  public static unsafe int PackageGetAutomationObject(CPackage.XVsPkg* p, char* pszPropName, IDispatch** ppDisp) {
    return E_NOTIMPL;
  }

  /// <summary>
  /// Works back to the CPackage from the interface part. It acts only when bit 0 or bit 1 of
  /// grfFlags is set and the value 48 bytes into the package is nonzero, passing that value and the
  /// flags to ResetDefaults. For example, grfFlags 4 sets neither bit, so 0 is returned without
  /// calling anything.
  /// </summary>
  public static unsafe int PackageResetDefaults(CPackage.XVsPkg* p, uint grfFlags) {
    CPackage* pPackage = (CPackage*)((byte*)p - 36);
    int retVal = 0;
    if ((grfFlags & 1) != 0 || (grfFlags & 2) != 0) {
      uint dispid = (uint)*(int*)((byte*)pPackage + 48);
      if ((0 != dispid)) {
        retVal = ResetDefaults(dispid, grfFlags);
      }
    }
    return retVal;
  }

  /// <summary>
  /// Marshal.StringToBSTR allocates a new BSTR that is handed out through pbstrName, and the caller
  /// becomes responsible for freeing it.
  /// </summary>
  public static unsafe int InstProdOfficialName(CPackage.XVsInstProd* p, char** pbstrName) {
    IntPtr name = Marshal.StringToBSTR(UnmanagedResources.GetOfficialName());
    *pbstrName = (char*)name.ToPointer();
    return S_OK;
  }

  /// <summary>
  /// Writes a fixed resource identifier for the splash bitmap. InstProdIdIcoLogo does the same for
  /// the logo icon.
  /// </summary>
  public static unsafe int InstProdIdBmpSplash(CPackage.XVsInstProd* p, uint* pIdBmp) {
    *pIdBmp = 102;
    return S_OK;
  }

  public static unsafe int InstProdIdIcoLogo(CPackage.XVsInstProd* p, uint* pIdIco) {
    *pIdIco = 101;
    return S_OK;
  }

  public static unsafe void FreeHandle(au* p) {
    GCHandle h = (GCHandle)new IntPtr(*(int*)p);
    h.Free();
    *(int*)p = 0;
  }

  /// <summary>
  /// Retargets the handle already stored in the slot rather than allocating a new one, so the slot
  /// must hold an allocated handle beforehand. SetStringArray, SetInspectableObject,
  /// SetEventAdapter and SetDiagramDocument follow the same pattern.
  /// </summary>
  public static unsafe au* SetMessagePaneManager(au* p, MessagePaneManagerImpl t) {
    GCHandle h = (GCHandle)new IntPtr(*(int*)p);
    h.Target = t;
    return p;
  }

  public static unsafe ATL.am* InitNull(ATL.am* p) {
    *(int*)p = 0;
    return p;
  }

  /// <summary>
  /// Uses the same single-slot smart-pointer layout as the window frame accessors: the slot's
  /// address serves as an out parameter, and its content is the interface pointer.
  /// </summary>
  public static unsafe IVsAppCommandLine** GetCommandLineAddress(ATL.av* p) {
    return (IVsAppCommandLine**)p;
  }

  public static unsafe ATL.aw* GetCommandLineMember(ATL.av* p) {
    return *(ATL.aw**)p;
  }

  /// <summary>
  /// Serialization is a no-op, so nothing is written to or read from the archive.
  /// </summary>
  public static unsafe void SerializeObject(CObject* p, CArchive* ar) {
  }

  public static void ThrowOutOfMemory() {
    ThrowComError(E_OUTOFMEMORY);
  }

  /// <summary>
  /// Resource blocks of type 6 hold 16 strings each, and the block name is (uID &gt;&gt; 4) + 1.
  /// For example, uID 37 gives 37 &gt;&gt; 4 = 2, so block 3 is searched. The character data starts
  /// 2 bytes into the image, after its length field, and SysAllocStringLen copies exactly nLength
  /// characters.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public static unsafe bool LoadStringResource(HINSTANCE__* hInstance, uint uID, char** bstrText) {
    ATL.ATLSTRINGRESOURCEIMAGE* pImage;
    bool loaded = false;
    HRSRC__* hResourceInfo = FindResourceW(hInstance, (char*)(ushort)((uID >> 4) + 1), (char*)6);
    if (hResourceInfo != null) {
      pImage = _AtlGetStringResourceImage(hInstance, hResourceInfo, uID);
      if (pImage != null) {
        *bstrText = SysAllocStringLen((char*)((byte*)pImage + 2), pImage->nLength);
      }
    }
    // When no resource or image is found, *bstrText is left as the caller passed it, so in that
    // case the result reflects the caller's incoming value.
    if (null == *bstrText) {
      loaded = false;
    } else {
      loaded = true;
    }
    return loaded;
  }

  /// <summary>
  /// Uses the same block computation as LoadStringResource. It returns null when the block is
  /// missing and otherwise returns whatever image lookup finds, without copying any text.
  /// </summary>
  public static unsafe ATL.ATLSTRINGRESOURCEIMAGE* GetStringResourceImage(HINSTANCE__* hInstance, uint id) {
    HRSRC__* hResource = FindResourceW(hInstance, (char*)(ushort)((id >> 4) + 1), (char*)6);
    if (hResource == null) {
      return null;
    }
    return _AtlGetStringResourceImage(hInstance, hResource, id);
  }

  public static unsafe void FreeMemory(void* p) {
    delete(p);
  }

  /// <summary>
  /// CloneData leaves the source string's data intact, and the destination slot is overwritten
  /// without releasing anything it held before.
  /// </summary>
  public static unsafe ATL.ax* CopyString(ATL.ax* p, ATL.ax* strSrc) {
    // The CStringData header sits 16 bytes before the character pointer. CloneData works on the header,
    // and the result is turned back into a character pointer.
    ATL.CStringData* pData = (ATL.CStringData*)(*(int*)strSrc - 16);
    *(int*)p = (int)((byte*)CloneData(pData) + 16);
    return p;
  }

  public static unsafe ATL.bg* GetStringManagerMember(ATL.s* p) {
    return *(ATL.bg**)p;
  }

  public static unsafe ATL.be* InitNull(ATL.be* p) {
    *(int*)p = 0;
    return p;
  }

  /// <summary>
  /// Stores the section and then enters it. ReleaseSafeCriticalSection leaves that same stored
  /// section, so each init needs exactly one release on the same thread or the section stays held.
  /// </summary>
  public static unsafe SafeCriticalSection* InitSafeCriticalSection(SafeCriticalSection* p, CriticalSection* CS) {
    *(CriticalSection**)p = CS;
    EnterSection(CS);
    return p;
  }

  public static unsafe void ReleaseSafeCriticalSection(SafeCriticalSection* p) {
    LeaveSection(*(CriticalSection**)p);
  }

  /// <summary>
  /// The filter catches the structured exception that InitializeCriticalSection can raise.
  /// GetExceptionCode then chooses E_OUTOFMEMORY for the low-memory status and E_FAIL for anything
  /// else. Success returns 0, which is S_OK.
  /// </summary>
  public static unsafe int InitComCriticalSection(ATL.CComCriticalSection* p) {
    int hResult = 0;
    try{
      InitializeCriticalSection((_RTL_CRITICAL_SECTION*)p);
    } catch when(true) {
      hResult = (STATUS_NO_MEMORY != Marshal.GetExceptionCode()) ? E_FAIL : E_OUTOFMEMORY;
    }
    return hResult;
  }

  /// <summary>
  /// The capacity is stored at offset 24. With a capacity of 16 or more, the characters live on the
  /// heap and the pointer sits at offset 4; below 16 they sit inline starting at offset 4.
  /// InitStdString sets a capacity of 15, so a fresh string always reads inline.
  /// </summary>
  public static unsafe sbyte* GetStringPointer(std.ct* p) {
    return (sbyte*)((16 <= *(uint*)((byte*)p + 24)) ? (byte*)*(int*)((byte*)p + 4) : (byte*)p + 4);
  }

  /// <summary>
  /// The enumerator interface part sits 28 bytes into its owning CCmdTarget, and AddRef, Release
  /// and QueryInterface all forward there.
  /// </summary>
  public static unsafe uint EnumFormatAddRef(CTbxEnumFormatEtc.XCEnumFORMATETC* p) {
    return ExternalAddRef((CCmdTarget*)((byte*)p - 28));
  }

  public static unsafe uint EnumFormatRelease(CTbxEnumFormatEtc.XCEnumFORMATETC* p) {
    return ExternalRelease((CCmdTarget*)((byte*)p - 28));
  }

  public static unsafe int EnumFormatQueryInterface(CTbxEnumFormatEtc.XCEnumFORMATETC* p, _GUID* iid, void** ppvObj) {
    return (int)ExternalQueryInterface((CCmdTarget*)((byte*)p - 28), iid, ppvObj);
  }

  /// <summary>
  /// Adds the requested count to the current index, stored 36 bytes into the owner. The skip
  /// succeeds only when the new index is below 1 and the owner's field at offset 32 is nonzero.
  /// From index 0, a skip of 0 gives 0 and returns S_OK; a skip of 1 gives 1 and returns S_FALSE
  /// with the index unchanged.
  /// </summary>
  public static unsafe int EnumFormatSkip(CTbxEnumFormatEtc.XCEnumFORMATETC* p, uint __unnamed000) {
    uint nCurIdx = __unnamed000 + (uint)*(int*)((byte*)p - 28 + 36);
    if ((nCurIdx < 1) && (0 != (int)*(int*)((byte*)p - 28 + 32))) {
      *(int*)((byte*)p - 28 + 36) = (int)nCurIdx;
      return S_OK;
    }
    return S_FALSE;
  }

  public static unsafe int EnumFormatReset(CTbxEnumFormatEtc.XCEnumFORMATETC* p) {
    *(int*)((byte*)p + 8) = 0;
    return S_OK;
  }

  /// <summary>
  /// When no module holds string nID, 0 is returned without attempting a load.
  /// </summary>
  public static unsafe int LoadStringById(ATL.ah* p, uint nID) {
    HINSTANCE__* hInst = AfxFindStringResourceHandle(nID);
    if (hInst == null) {
      return 0;
    }
    return LoadString(p, hInst, nID);
  }

  /// <summary>
  /// The CStringData header stores the length at offset 4, the allocated size at 8 and the
  /// reference count at 12. The OR expression is negative when the data is shared (1 minus refs is
  /// below zero) or too small (allocated minus nLength is below zero). For example, refs 1,
  /// allocated 10 and nLength 20 gives 0 | -10, which is negative, so PrepareWrite runs.
  /// </summary>
  public static unsafe char* GetStringBuffer(ATL.ax* p, int nLength) {
    ATL.CStringData* pData = (ATL.CStringData*)(*(int*)p - 16);
    if ((1 - *(int*)((byte*)pData + 12) | *(int*)((byte*)pData + 8) - nLength) < 0) {
      PrepareWrite(p, nLength);
    }
    return *(char**)p;
  }

  /// <summary>
  /// The requested length is raised to the current length so existing text is never truncated.
  /// Shared data is forked into a private copy. Otherwise undersized storage grows: sizes up to
  /// 1024 double and larger ones add 1024, but never below the requested length. For example, 100
  /// needing 150 becomes 200, 2000 needing 2100 becomes 3024, and 10 needing 50 becomes 50.
  /// </summary>
  public static unsafe void PrepareWrite(ATL.ax* p, int nLength) {
    ATL.CStringData* pData = (ATL.CStringData*)(*(int*)p - 16);
    int nCurLength = *(int*)((byte*)pData + 4);
    if (nCurLength > nLength) {
      nLength = nCurLength;
    }
    if (*(int*)((byte*)pData + 12) > 1) {
      Fork(p, nLength);
    } else {
      int nCurAllocated = *(int*)((byte*)pData + 8);
      if (nCurAllocated < nLength) {
        int nGrowBy = nCurAllocated;
        if (nGrowBy > 1024) {
          nGrowBy = nGrowBy + 1024;
        } else {
          nGrowBy = nGrowBy << 1;
        }
        if (nGrowBy < nLength) {
          nGrowBy = nLength;
        }
        Reallocate(p, nGrowBy);
      }
    }
  }

  /// <summary>
  /// A null source is treated as an empty string of length 0. wcslen counts characters without the
  /// terminator, so the three-argument SetString receives the exact text length.
  /// </summary>
  public static unsafe void SetString(ATL.ax* p, char* pszSrc) {
    int nLength;
    if (pszSrc == null) {
      nLength = 0;
    } else {
      nLength = (int)wcslen(pszSrc);
    }
    SetString(p, pszSrc, nLength);
  }

  /// <summary>
  /// Runs the CWinApp destructor in place and does not free the object's memory.
  /// </summary>
  public static unsafe void AppDestroy(CTgVsPkgApp* p) {
    CWinAppDestructor((CWinApp*)p);
  }

  /// <summary>
  /// The DLL exports forward to MFC's class-factory and unload checks. DllRegisterServer ignores
  /// UpdateRegistryAll's outcome and always reports S_OK.
  /// </summary>
  public static unsafe int DllGetClassObject(_GUID* rclsid, _GUID* riid, void** ppv) {
    return AfxDllGetClassObject(rclsid, riid, ppv);
  }

  public static int DllCanUnloadNow() {
    return AfxDllCanUnloadNow();
  }

  public static int DllRegisterServer() {
    UpdateRegistryAll(1);
    return S_OK;
  }

  /// <summary>
  /// The toolbox data object rejects SetData and the advise calls with fixed failure HRESULTs,
  /// while GetDataHere and GetCanonicalFormatEtc return E_NOTIMPL.
  /// </summary>
  public static unsafe int DataObjectSetData(CToolboxItem.XCDataObject* p, tagFORMATETC* pformatetc, tagSTGMEDIUM* pmedium, int fRelease) {
    return unchecked((int)0x80040064);
  }

  public static unsafe int DataObjectGetDataHere(CToolboxItem.XCDataObject* p, tagFORMATETC* pformatetc, tagSTGMEDIUM* pmedium) {
    return E_NOTIMPL;
  }

  public static unsafe int DataObjectDAdvise(CToolboxItem.XCDataObject* p, tagFORMATETC* __unnamed000, uint __unnamed001, IAdviseSink* __unnamed002, uint* __unnamed003) {
    return unchecked((int)0x80040003);
  }

  public static unsafe int DataObjectDUnadvise(CToolboxItem.XCDataObject* p, uint __unnamed000) {
    return unchecked((int)0x80040003);
  }

  public static unsafe int DataObjectEnumDAdvise(CToolboxItem.XCDataObject* p, IEnumSTATDATA** __unnamed000) {
    return unchecked((int)0x80040003);
  }

  /// <summary>
  /// This data-object interface part also sits 28 bytes into its owning CCmdTarget.
  /// </summary>
  public static unsafe uint DataObjectAddRef(CToolboxItem.XCDataObject* p) {
    return ExternalAddRef((CCmdTarget*)((byte*)p - 28));
  }

  public static unsafe uint DataObjectRelease(CToolboxItem.XCDataObject* p) {
    return ExternalRelease((CCmdTarget*)((byte*)p - 28));
  }

  public static unsafe int DataObjectQueryInterface(CToolboxItem.XCDataObject* p, _GUID* iid, void** ppvObj) {
    return (int)ExternalQueryInterface((CCmdTarget*)((byte*)p - 28), iid, ppvObj);
  }

  /// <summary>
  /// The global memory handle is read from the medium's union, 4 bytes in, and locked so its first
  /// 4 bytes can be copied into tbxItemInfo. On lock failure it returns E_OUTOFMEMORY with the
  /// medium left in place. On success the medium is released here, so the caller must not release
  /// it again.
  /// </summary>
  public static unsafe int ReadToolboxItemInfo(tagSTGMEDIUM* stgm, tagTBX_ITEM_INFO* tbxItemInfo) {
    // Read the data
    void* hGlobal = *(void**)((byte*)stgm + 4);
    byte* pData = (byte*)GlobalLock(hGlobal);
    if (pData == null) {
      return E_OUTOFMEMORY;
    }
    *(int*)tbxItemInfo = *(int*)pData;
    if (null != hGlobal) {
      GlobalUnlock(hGlobal);
    }
    if (0 != *(int*)((byte*)stgm + 4)) {
      ReleaseStgMedium(stgm);
    }
    return S_OK;
  }

  /// <summary>
  /// Allocates a 4-byte global block and copies the int stored 32 bytes into the toolbox item into
  /// it. The medium then receives the handle, type 1 and a null release object; under COM's
  /// STGMEDIUM rules, the null release object leaves the receiver responsible for freeing the block
  /// through ReleaseStgMedium.
  /// </summary>
  public static unsafe int WriteToolboxItemInfo(CToolboxItem* p, tagSTGMEDIUM* pSTM) {
    // Allocate the data structure
    void* hMem = GlobalAlloc(0x2042, 4);
    if (null == hMem) {
      return unchecked((int)0x80030070);
    }
    // Clone the subset of the data structure required by Toolbox
    byte* pData = (byte*)GlobalLock(hMem);
    if (pData == null) {
      return E_OUTOFMEMORY;
    }
    *(int*)pData = *(int*)((byte*)p + 32);
    GlobalUnlock(hMem);
    // Write data result
    *(void**)((byte*)pSTM + 4) = hMem;
    *(int*)pSTM = 1;
    *(void**)((byte*)pSTM + 8) = null;
    return S_OK;
  }

  public static unsafe int DataObjectGetCanonicalFormatEtc(CToolboxItem.XCDataObject* p, tagFORMATETC* pformatectIn, tagFORMATETC* pformatetcOut) {
    return E_NOTIMPL;
  }

  /// <summary>
  /// Returns 1 when aby returns zero for nCode, and 0 otherwise.
  /// </summary>
  public static int TestCode(int nCode) {
    return (aby(nCode) == 0) ? 1 : 0;
  }

  public static unsafe int ToolBoxPageDefault(CToolBoxPage* p) {
    return 0;
  }

  public static unsafe IUnknown** GetUnknownAddress(ATL.j* p) {
    return (IUnknown**)p;
  }

  public static unsafe void FreeHandle(aq* p) {
    GCHandle h = (GCHandle)new IntPtr(*(int*)p);
    h.Free();
    *(int*)p = 0;
  }

  /// <summary>
  /// The begin pointer is read at offset 4 and the end pointer at offset 8. The size is the byte
  /// distance divided by 4 through &gt;&gt; 2. For example, a begin of 0x1000 and an end of 0x1010
  /// give 16 bytes, which is 4 handles. A null begin yields 0.
  /// </summary>
  public static unsafe uint VectorSize(std.bd* p) {
    uint cEntities = (uint)*(int*)((byte*)p + 4);
    return (uint)((0 == cEntities) ? 0 : ((*(int*)((byte*)p + 8) - (int)cEntities) >> 2));
  }

  /// <summary>
  /// Fills _Count slots with the value at _Val and returns the address just past the last filled
  /// slot, which is _Ptr plus 4 * _Count bytes.
  /// </summary>
  public static unsafe HWND__** VectorFill(std.bd* p, HWND__** _Ptr, uint _Count, HWND__** _Val) {
    std._Scalar_ptr_iterator_tag tag = default(std._Scalar_ptr_iterator_tag);
    FillPointers(_Ptr, _Count, _Val, (std.fg*)p, tag);
    return (HWND__**)((byte*)_Ptr + 4 * _Count);
  }

  /// <summary>
  /// The string is first put into the empty inline state (capacity 15, size 0, terminator at offset
  /// 4), so assign starts from a valid empty string. strlen excludes the terminator.
  /// </summary>
  public static unsafe std.ct* InitStdString(std.ct* p, sbyte* _Ptr) {
    *(int*)((byte*)p + 24) = 15;
    *(int*)((byte*)p + 20) = 0;
    *(sbyte*)((byte*)p + 4) = 0;
    uint ptrlen = strlen(_Ptr);
    assign(p, _Ptr, ptrlen);
    return p;
  }

  public static unsafe HWND__** VectorCopy(std.bd* p, HWND__** _First, HWND__** _Last, HWND__** _Ptr) {
    std._Scalar_ptr_iterator_tag tag = default(std._Scalar_ptr_iterator_tag);
    return CopyPointers(_First, _Last, _Ptr, (std.fg*)p, tag);
  }

  /// <summary>
  /// The do-while is guarded by 0 &lt; _Count, so a zero count writes nothing.
  /// </summary>
  public static unsafe void FillPointers(HWND__** _First, uint _Count, HWND__** _Val, std.fg* __unnamed003, std._Scalar_ptr_iterator_tag __unnamed004) {
    HWND__** pDest;
    pDest = _First;
    if (0 < _Count) {
      uint i;
      i = _Count;
      do {
        *pDest = *_Val;
        pDest = (HWND__**)((byte*)pDest + 4);
        i = i - 1;
      } while (0 < i);
    }
  }

  /// <summary>
  /// The byte length is the element count times 4. memmove tolerates overlapping ranges, and the
  /// copied block is placed so that it ends exactly at _Dest. The return value is where that block
  /// starts.
  /// </summary>
  public static unsafe HWND__** CopyPointersBackward(HWND__** _First, HWND__** _Last, HWND__** _Dest, std._Scalar_ptr_iterator_tag __unnamed003) {
    uint length = (uint)((int)((byte*)_Last - (byte*)_First >> 2) * 4);
    return (HWND__**)memmove(((byte*)_Dest - length), _First, length);
  }

  /// <summary>
  /// memmove returns _Dest, so the result is the end of the copied block. For example, 3 handles
  /// make 12 bytes and return _Dest plus 12.
  /// </summary>
  public static unsafe HWND__** CopyPointers(HWND__** _First, HWND__** _Last, HWND__** _Dest, std.fg* __unnamed003, std._Scalar_ptr_iterator_tag __unnamed004) {
    uint length = (uint)((int)((byte*)_Last - (byte*)_First >> 2) * 4);
    return (HWND__**)((byte*)memmove(_Dest, _First, length) + (int)length);
  }

  /// <summary>
  /// The message string object sits 12 bytes into the exception, and GetStringPointer chooses
  /// between its inline and heap storage.
  /// </summary>
  public static unsafe sbyte* LogicErrorWhat(std.logic_error* p) {
    std.ct* str = (std.ct*)((byte*)p + 12);
    return GetStringPointer(str);
  }

  /// <summary>
  /// The heap buffer is freed only when the capacity is 16 or more, because smaller strings use the
  /// inline buffer. The string is then reset to the same empty inline state that InitStdString
  /// creates, so repeating the call frees nothing twice.
  /// </summary>
  public static unsafe void StdStringTidy(std.ct* p) {
    if (0x10 <= *(uint*)((byte*)p + 24)) {
      delete((void*)*(int*)((byte*)p + 4));
    }
    *(int*)((byte*)p + 24) = 15;
    *(int*)((byte*)p + 20) = 0;
    *(sbyte*)((byte*)p + 4) = 0;
  }

  /// <summary>
  /// None of the enum adapter's type-information queries are implemented; each returns E_NOTIMPL,
  /// and ReleaseFuncDesc frees nothing.
  /// </summary>
  public static unsafe int EnumAdapterGetTypeComp(EnumManager.EnumAdapter* p, ITypeComp** ppTComp) {
    return E_NOTIMPL;
  }

  public static unsafe int EnumAdapterGetFuncDesc(EnumManager.EnumAdapter* p, uint index, tagFUNCDESC** ppFuncDesc) {
    return E_NOTIMPL;
  }

  public static unsafe int EnumAdapterGetNames(EnumManager.EnumAdapter* p, int memid, char** rgBstrNames, uint cMaxNames, uint* pcNames) {
    return E_NOTIMPL;
  }

  public static unsafe int EnumAdapterGetRefTypeOfImplType(EnumManager.EnumAdapter* p, uint index, uint* pRefType) {
    return E_NOTIMPL;
  }

  public static unsafe int EnumAdapterGetImplTypeFlags(EnumManager.EnumAdapter* p, uint index, int* pImplTypeFlags) {
    return E_NOTIMPL;
  }

  public static unsafe int EnumAdapterGetIDsOfNames(EnumManager.EnumAdapter* p, char** rgszNames, uint cNames, int* pMemId) {
    return E_NOTIMPL;
  }

  public static unsafe int EnumAdapterInvoke(EnumManager.EnumAdapter* p, void* pvInstance, int memid, ushort wFlags, tagDISPPARAMS* pDispParams, tagVARIANT* pVarResult, tagEXCEPINFO* pExcepInfo, uint* puArgErr) {
    return E_NOTIMPL;
  }

  public static unsafe int EnumAdapterGetDllEntry(EnumManager.EnumAdapter* p, int memid, int invKind, char** pBstrDllName, char** pBstrName, ushort* pwOrdinal) {
    return E_NOTIMPL;
  }

  public static unsafe int EnumAdapterGetRefTypeInfo(EnumManager.EnumAdapter* p, uint hRefType, ITypeInfo** ppTInfo) {
    return E_NOTIMPL;
  }

  public static unsafe int EnumAdapterAddressOfMember(EnumManager.EnumAdapter* p, int memid, int invKind, void** ppv) {
    return E_NOTIMPL;
  }

  public static unsafe int EnumAdapterCreateInstance(EnumManager.EnumAdapter* p, IUnknown* pUnkOuter, _GUID* riid, void** ppvObj) {
    return E_NOTIMPL;
  }

  public static unsafe int EnumAdapterGetMops(EnumManager.EnumAdapter* p, int memid, char** pBstrMops) {
    return E_NOTIMPL;
  }

  public static unsafe int EnumAdapterGetContainingTypeLib(EnumManager.EnumAdapter* p, ITypeLib** ppTLib, uint* pIndex) {
    return E_NOTIMPL;
  }

  public static unsafe void EnumAdapterReleaseFuncDesc(EnumManager.EnumAdapter* p, tagFUNCDESC* pFuncDesc) {
  }

  public static unsafe void FreeHandle(fv* p) {
    GCHandle h = (GCHandle)new IntPtr(*(int*)p);
    h.Free();
    *(int*)p = 0;
  }

  public static unsafe fv* SetStringArray(fv* p, string[] t) {
    GCHandle h = (GCHandle)new IntPtr(*(int*)p);
    h.Target = t;
    return p;
  }

  /// <summary>
  /// GetStringArray and GetStringArrayValue read the same handle and return the same array
  /// reference.
  /// </summary>
  public static unsafe string[] GetStringArray(fv* p) {
    GCHandle h = (GCHandle)new IntPtr(*(int*)p);
    return (string[])(h.Target);
  }

  public static unsafe string[] GetStringArrayValue(fv* p) {
    GCHandle h = (GCHandle)new IntPtr(*(int*)p);
    return (string[])(h.Target);
  }

  /// <summary>
  /// The output slot must be non-null and still empty; otherwise an exception is thrown, so an
  /// existing interface pointer is never overwritten. The inspected object comes from the handle 28
  /// bytes into the adapter. memid is 1-based, so memid 1 reads Properties[0], and that property's
  /// values are given to EnumManager to produce the adapter.
  /// </summary>
  public static unsafe void PropertyGetEnumAdapter(PropertyAdapter* p, int memid, ITypeInfo** ppEnumAdapter) {
    if (ppEnumAdapter == null) {
      throw new ArgumentNullException("ppEnumAdapter");
    }
    if (0 != (int)*(int*)ppEnumAdapter) {
      throw new ArgumentException("ppEnumAdapter");
    }
    GCHandle h = (GCHandle)new IntPtr(*(int*)((byte*)p + 28));
    IInspectableObject obj = (IInspectableObject)(h.Target);
    EnumManager.Instance.GetEnumAdapter(((IPropertyDescriptor)obj.Properties[memid-1]).GetValues(), ppEnumAdapter);
  }

  /// <summary>
  /// The remaining type-information, property-browsing and localization queries on the property
  /// adapter all return E_NOTIMPL, and ReleaseVarDesc frees nothing.
  /// </summary>
  public static unsafe int PropertyAdapterGetTypeComp(PropertyAdapter* p, ITypeComp** ppTComp) {
    return E_NOTIMPL;
  }

  public static unsafe int PropertyAdapterGetVarDesc(PropertyAdapter* p, uint index, tagVARDESC** ppVarDesc) {
    return E_NOTIMPL;
  }

  public static unsafe int PropertyAdapterGetNames(PropertyAdapter* p, int memid, char** rgBstrNames, uint cMaxNames, uint* pcNames) {
    return E_NOTIMPL;
  }

  public static unsafe int PropertyAdapterGetRefTypeOfImplType(PropertyAdapter* p, uint index, uint* pRefType) {
    return E_NOTIMPL;
  }

  public static unsafe int PropertyAdapterGetImplTypeFlags(PropertyAdapter* p, uint index, int* pImplTypeFlags) {
    return E_NOTIMPL;
  }

  public static unsafe int PropertyAdapterGetDllEntry(PropertyAdapter* p, int memid, int invKind, char** pBstrDllName, char** pBstrName, ushort* pwOrdinal) {
    return E_NOTIMPL;
  }

  public static unsafe int PropertyAdapterAddressOfMember(PropertyAdapter* p, int memid, int invKind, void** ppv) {
    return E_NOTIMPL;
  }

  public static unsafe int PropertyAdapterCreateInstance(PropertyAdapter* p, IUnknown* pUnkOuter, _GUID* riid, void** ppvObj) {
    return E_NOTIMPL;
  }

  public static unsafe int PropertyAdapterGetMops(PropertyAdapter* p, int memid, char** pBstrMops) {
    return E_NOTIMPL;
  }

  public static unsafe int PropertyAdapterGetContainingTypeLib(PropertyAdapter* p, ITypeLib** ppTLib, uint* pIndex) {
    return E_NOTIMPL;
  }

  public static unsafe void PropertyAdapterReleaseVarDesc(PropertyAdapter* p, tagVARDESC* pVarDesc) {
  }

  public static unsafe int PropertyAdapterGetLocalizedPropertyInfo(PropertyAdapter* p, int dispid, uint localeID, char** pbstrLocalizedName, char** pbstrLocalizeDescription) {
    return E_NOTIMPL;
  }

  public static unsafe int PropertyAdapterGetClassName(PropertyAdapter* p, char** pbstrClassName) {
    return E_NOTIMPL;
  }

  public static unsafe int PropertyAdapterGetDisplayString(PropertyAdapter* p, int dispID, char** pBstr) {
    return E_NOTIMPL;
  }

  public static unsafe int PropertyAdapterMapPropertyToPage(PropertyAdapter* p, int dispID, _GUID* pClsid) {
    return E_NOTIMPL;
  }

  /// <summary>
  /// The property adapter's reference count is 56 bytes into the object.
  /// </summary>
  public static unsafe uint PropertyAdapterAddRef(PropertyAdapter* p) {
    return (uint)InterlockedIncrement((int*)((byte*)p + 56));
  }

  public static unsafe void FreeHandle(ga* p) {
    GCHandle h = (GCHandle)new IntPtr(*(int*)p);
    h.Free();
    *(int*)p = 0;
  }

  public static unsafe ga* SetInspectableObject(ga* p, IInspectableObject t) {
    GCHandle h = (GCHandle)new IntPtr(*(int*)p);
    h.Target = t;
    return p;
  }

  public static unsafe IInspectableObject GetInspectableObject(ga* p) {
    GCHandle h = (GCHandle)new IntPtr(*(int*)p);
    return (IInspectableObject)(h.Target);
  }

  public static unsafe void FreeBstr(Bstr* p) {
    SysFreeString(*(char**)p);
  }

  /// <summary>
  /// Reports a fixed default of 300 x 200 pixels, or E_POINTER when psize is null.
  /// </summary>
  public static unsafe int DocumentGetDefaultSize(Document* p, tagSIZE* psize) {
    if (psize == null) {
      return E_POINTER;
    }
    try{
      psize->cx = 300;
      psize->cy = 200;
    } catch (Exception) {
      return E_FAIL;
    }
    return S_OK;
  }

  /// <summary>
  /// The order is: destroy the event adapter and drop its target, close the diagram document and
  /// drop its target, then release the COM pointers at offsets 44 and 48. Setting a target to null
  /// keeps the handle allocated but lets the managed object be collected. If any step throws, the
  /// remaining steps are skipped silently, and S_OK is still returned.
  /// </summary>
  public static unsafe int DocumentClose(Document* p) {
    try {
      GetEventAdapter((gp*)((byte*)p + 36)).Destroy();
      SetEventAdapter((gp*)((byte*)p + 36), null);
      GetDiagramDocument((gq*)((byte*)p + 40)).Close();
      SetDiagramDocument((gq*)((byte*)p + 40), null);
      CComPtrRelease((ATL.s*)((byte*)p + 44));
      CComPtrRelease((ATL.l*)((byte*)p + 48));
    } catch (Exception) {
    }
    return S_OK;
  }

  /// <summary>
  /// Document view state cannot be loaded or saved, and the host receives E_NOTIMPL for both.
  /// </summary>
  public static unsafe int DocumentLoadViewState(Document* p, IStream* pstream) {
    return E_NOTIMPL;
  }

  public static unsafe int DocumentSaveViewState(Document* p, IStream* pstream) {
    return E_NOTIMPL;
  }

  /// <summary>
  /// Only WM_KEYDOWN messages with a key code from 1 to 254 are considered. GetKeyState's high bit
  /// means the key is down, and (shVal &gt;&gt; 8) &amp; 0x80 isolates that bit. The modifier bits
  /// 0x10000, 0x20000 and 0x40000 equal Keys.Shift, Keys.Control and Keys.Alt. For example, Ctrl+S
  /// gives 0x53 | 0x20000, which is Keys.Control | Keys.S. The result is S_OK only when the
  /// document handles the key; otherwise, or on an exception, it is S_FALSE.
  /// </summary>
  public static unsafe int DocumentTranslateAccelerator(Document* p, tagMSG* lpmsg) {
    int result = S_FALSE;
    try {
      if (WM_KEYDOWN == lpmsg->message) {
        uint keyFlag = (uint)lpmsg->wParam;
        if (0 < keyFlag && keyFlag < 255) {
          short shVal = GetKeyState(VK_SHIFT);
          bool shiftPressed = (0x80 == (byte)((shVal >> 8) & 0x80));
          shVal = GetKeyState(VK_CONTROL);
          bool controlPressed = (0x80 == (byte)((shVal >> 8) & 0x80));
          shVal = GetKeyState(VK_MENU);
          bool altPressed = (0x80 == (byte)((shVal >> 8) & 0x80));
          uint keyCode = (uint)lpmsg->wParam;
          if (shiftPressed) {
            keyCode = keyCode | 0x10000;
          }
          if (controlPressed) {
            keyCode = keyCode | 0x20000;
          }
          if (altPressed) {
            keyCode = keyCode | 0x40000;
          }
          // Here the diagram document handle is read 40 bytes into the Document, the same slot
          // that DocumentClose clears.
          IDiagramDocument doc = GetDiagramDocument((gq*)((byte*)p + 40));
          if (doc.OnTranslateAccelerator((Keys)keyCode)) {
            result = S_OK;
          }
        }
      }
    } catch (Exception) {
      return S_FALSE;
    }
    return result;
  }

  public static unsafe int DocumentOnShow(Document* p, int fShow) {
    try {
      // ToolboxRefreshOnShow runs only when the frame is shown, not when it is hidden.
      if (1 == fShow) {  // Only do this when the window becomes visible
        ToolboxRefreshOnShow();
      }
    } catch (Exception) {
    }
    return S_OK;
  }

  /// <summary>
  /// OnMove and OnSize need no work, because layout is left to the hosted control.
  /// </summary>
  public static unsafe int DocumentOnMove(Document* p) {
    return S_OK;
  }

  public static unsafe int DocumentOnSize(Document* p) {
    return S_OK;
  }

  public static unsafe int DocumentOnDockableChange(Document* p, int fDockable) {
    return 0;
  }

  public static unsafe int DocumentIsSupported(Document* p, IDataObjectX* pDO) {
    return 0;
  }

  public static unsafe int DocumentSetDirectory(Document* p, char* pszDirectory) {
    return E_NOTIMPL;
  }

  public static unsafe int DocumentGetClassID(Document* p, _GUID* pClassID) {
    return E_NOTIMPL;
  }

  public static unsafe int DocumentIsDirty(Document* p, int* pfIsDirty) {
    return E_NOTIMPL;
  }

  public static unsafe int DocumentInitNew(Document* p, uint nFormatIndex) {
    return E_NOTIMPL;
  }

  public static unsafe int DocumentLoad(Document* p, char* pszFilename, uint grfMode, int fReadOnly) {
    return E_NOTIMPL;
  }

  public static unsafe int DocumentSave(Document* p, char* pszFilename, int fRemember, uint nFormatIndex) {
    return E_NOTIMPL;
  }

  public static unsafe int DocumentSaveCompleted(Document* p, char* pszFilename) {
    return E_NOTIMPL;
  }

  public static unsafe int DocumentGetFormatList(Document* p, char** ppszFormatList) {
    return E_NOTIMPL;
  }

  public static unsafe int DocumentGetGuidEditorType(Document* p, _GUID* pClassID) {
    return E_NOTIMPL;
  }

  /// <summary>
  /// The doc-data methods read the diagram document handle 16 bytes into their pointer, unlike the
  /// view methods, which use 40. If the dirty query throws, the document is reported as clean.
  /// </summary>
  public static unsafe int DocumentIsDocDataDirty(Document* p, int* pfDirty) {
    if (pfDirty == null) {
      return E_POINTER;
    }
    try {
      *pfDirty = GetDiagramDocument((gq*)((byte*)p + 16)).IsDirty() ? 1 : 0;
    } catch (Exception) {
      *pfDirty = 0;
    }
    return S_OK;
  }

  public static unsafe int DocumentSetUntitledDocPath(Document* p, char* pszDocDataPath) {
    return E_NOTIMPL;
  }

  /// <summary>
  /// Any exception from Save is reported as a canceled save through pfSaveCanceled, and S_OK is
  /// returned either way. pbstrMkDocumentNew is not written.
  /// </summary>
  public static unsafe int DocumentSaveDocData(Document* p, int dwSave, char** pbstrMkDocumentNew, int* pfSaveCanceled) {
    if (pfSaveCanceled == null) {
      return E_POINTER;
    }
    try {
      GetDiagramDocument((gq*)((byte*)p + 16)).Save();
      *pfSaveCanceled = 0;
    } catch (Exception) {
      *pfSaveCanceled = 1;
    }
    return S_OK;
  }

  public static unsafe int DocumentOnRegisterDocData(Document* p, uint docCookie, IVsHierarchy* pHierNew, uint itemidNew) {
    return 0;
  }

  /// <summary>
  /// Unless the new moniker is the very pointer already stored, the BSTR at offset 64 is freed and
  /// replaced with a copy, and a null moniker leaves that slot null. The caption becomes the file
  /// name without its extension; for example, "C:\m\a.tgs" gives "a". A null moniker gives an empty
  /// caption.
  /// </summary>
  public static unsafe int DocumentRenameDocData(Document* p, uint grfAttribs, IVsHierarchy* pHierNew, uint itemidNew, char* pszMkDocumentNew) {
    char* mkDocument = *(char**)((byte*)p + 64);
    if (pszMkDocumentNew != mkDocument) {
      SysFreeString(mkDocument);
      *(char**)((byte*)p + 64) = null;
      if (null != pszMkDocumentNew) {
        char* bstr = SysAllocString(pszMkDocumentNew);
        *(char**)((byte*)p + 64) = bstr;
        if (null == bstr) {
          ThrowComError(E_OUTOFMEMORY);
        }
      }
    }
    DocumentSetCaption((Document*)((byte*)p - 24), System.IO.Path.GetFileNameWithoutExtension(new string(pszMkDocumentNew)));
    return S_OK;
  }

  /// <summary>
  /// Always reports the data as reloadable, even though ReloadDocData itself returns E_NOTIMPL.
  /// </summary>
  public static unsafe int DocumentIsDocDataReloadable(Document* p, int* pfReloadable) {
    if (pfReloadable == null) {
      return E_POINTER;
    }
    *pfReloadable = 1;
    return S_OK;
  }

  public static unsafe int DocumentReloadDocData(Document* p, uint grfFlags) {
    return E_NOTIMPL;
  }

  public static unsafe int DocumentSetDocDataDirty(Document* p, int fDirty) {
    return E_NOTIMPL;
  }

  /// <summary>
  /// The flag starts at 1. If the IsReadOnly query throws, E_FAIL is returned with the flag still
  /// 1, so a caller that reads the flag anyway treats the document as read-only.
  /// </summary>
  public static unsafe int DocumentIsDocDataReadOnly(Document* p, int* pfReadOnly) {
    if (pfReadOnly == null) {
      return E_POINTER;
    }
    *pfReadOnly = 1;
    try {
      *pfReadOnly = GetDiagramDocument((gq*)((byte*)p + 16)).IsReadOnly() ? 1 : 0;
    } catch (Exception) {
      return E_FAIL;
    }
    return S_OK;
  }

  public static unsafe int DocumentSetDocDataReadOnly(Document* p, int fReadOnly) {
    return E_NOTIMPL;
  }

  public static unsafe int DocumentIgnoreFileChanges(Document* p, int fIgnore) {
    return 0;
  }

  /// <summary>
  /// The Document's reference count is 32 bytes into the object.
  /// </summary>
  public static unsafe uint DocumentAddRef(Document* p) {
    return (uint)InterlockedIncrement((int*)((byte*)p + 32));
  }

  /// <summary>
  /// The array is unlocked before being destroyed, because SafeArrayDestroy fails on a locked
  /// array. The slot is cleared only when both calls succeed; on any failure the pointer stays in
  /// place.
  /// </summary>
  public static unsafe void DestroySafeArray(co* p) {
    tagSAFEARRAY* psa = *(tagSAFEARRAY**)p;
    if ((null != psa) && (SafeArrayUnlock(psa) >= 0) && (SafeArrayDestroy(*(tagSAFEARRAY**)p) >= 0)) {
      *(int*)p = 0;
    }
  }

  /// <summary>
  /// Returns E_FAIL when no array is held and E_POINTER for a null destination. Otherwise it
  /// returns SafeArrayCopy's result, and the caller owns the new copy.
  /// </summary>
  public static unsafe int CopySafeArray(co* p, tagSAFEARRAY** ppArray) {
    tagSAFEARRAY* m_psa = *(tagSAFEARRAY**)p;
    if (null == m_psa) {
      return E_FAIL;
    }
    int hr = E_POINTER;
    if (ppArray != null) {
      hr = SafeArrayCopy(m_psa, ppArray);
    }
    return hr;
  }

  public static unsafe void FreeHandle(gp* p) {
    GCHandle h = (GCHandle)new IntPtr(*(int*)p);
    h.Free();
    *(int*)p = 0;
  }

  public static unsafe gp* SetEventAdapter(gp* p, DocumentEventAdapter t) {
    GCHandle h = (GCHandle)new IntPtr(*(int*)p);
    h.Target = t;
    return p;
  }

  public static unsafe DocumentEventAdapter GetEventAdapter(gp* p) {
    GCHandle h = (GCHandle)new IntPtr(*(int*)p);
    return (DocumentEventAdapter)(h.Target);
  }

  public static unsafe void FreeHandle(gq* p) {
    GCHandle h = (GCHandle)new IntPtr(*(int*)p);
    h.Free();
    *(int*)p = 0;
  }

  public static unsafe gq* SetDiagramDocument(gq* p, IDiagramDocument t) {
    GCHandle h = (GCHandle)new IntPtr(*(int*)p);
    h.Target = t;
    return p;
  }

  public static unsafe IDiagramDocument GetDiagramDocument(gq* p) {
    GCHandle h = (GCHandle)new IntPtr(*(int*)p);
    return (IDiagramDocument)(h.Target);
  }

  public static unsafe IStream* GetStream(ATL.gr* p) {
    return *(IStream**)p;
  }

  public static unsafe IStream** GetStreamAddress(ATL.gr* p) {
    return (IStream**)p;
  }

  public static unsafe ATL.gk* InitNull(ATL.gk* p) {
    *(int*)p = 0;
    return p;
  }

  public static unsafe IVsFileChangeEx** GetFileChangeAddress(gv* p) {
    return ((IVsFileChangeEx**)p);
  }

  public static unsafe ATL.hj* GetFileChangeMember(gv* p) {
    return *(ATL.hj**)p;
  }

  public static unsafe void FreeBstr(std.go* p) {
    SysFreeString(*(char**)p);
  }

  /// <summary>
  /// Copying by byte length keeps embedded null characters and odd byte counts intact. A null
  /// source gives a null destination without error, and only a non-null source that fails to copy
  /// throws.
  /// </summary>
  public static unsafe Bstr* CopyBstr(Bstr* p, Bstr* t) {
    char* bstrDest = null;
    char* bstrSource = *(char**)t;
    if (null != bstrSource) {
      uint length = SysStringByteLen(bstrSource);
      bstrDest = SysAllocStringByteLen((sbyte*)bstrSource, length);
    }
    *(char**)p = bstrDest;
    if ((null != *(char**)t) && (null == bstrDest)) {
      ThrowComError(E_OUTOFMEMORY);
    }
    return p;
  }

  /// <summary>
  /// The tree is erased by recursing into each node's right subtree (offset 8) and then walking
  /// left in the loop, so recursion depth follows the right branches only. Each node's BSTR is
  /// freed before the node itself is deleted, and the nil sentinel ends the walk.
  /// </summary>
  public static unsafe void EraseTree(std.gg* p, std.gw._Node* _Rootnode) {
    std.gw._Node* _Ptr = _Rootnode;
    if (0 == _Rootnode->_Isnil) {
      do {
        EraseTree(p, *(std.gw._Node**)((byte*)_Ptr + 8));
        _Ptr = _Ptr->_Left;
        DestroyNodeValue(_Rootnode);
        delete((std.gw._Node*)_Rootnode);
        _Rootnode = _Ptr;
      } while (_Rootnode->_Isnil == 0);
    }
  }

  /// <summary>
  /// The node's value slot, 12 bytes in, holds a BSTR that is freed here.
  /// </summary>
  public static unsafe void DestroyNodeValue(std.gw._Node* p) {
    char** _Val = (char**)((byte*)p + 12);
    SysFreeString(*_Val);
  }

  public static unsafe void delete(void* __unnamed000, void* __unnamed001) {
  }

  /// <summary>
  /// Clearing first releases whatever the variant held before. The BSTR is copied by byte length.
  /// If a non-null source fails to copy, the variant becomes VT_ERROR carrying E_OUTOFMEMORY
  /// instead of throwing; a null source gives VT_BSTR with a null BSTR.
  /// </summary>
  public static unsafe ATL.CComVariant* AssignBstrToVariant(CComVariant* p, CComBSTR* bstrSrc) {
    VariantClear((tagVARIANT*)p);
    *(short*)p = (short)VarEnum.VT_BSTR;
    char* bstr = null;
    char* bstrSource = *(char**)bstrSrc;
    if (null != bstrSource) {
      uint length = SysStringByteLen(bstrSource);
      bstr = SysAllocStringByteLen((sbyte*)bstrSource, length);
    }
    *(char**)((byte*)p + 8) = bstr;
    if (null == bstr && null != *(char**)bstrSrc) {
      *(short*)p = (short)VarEnum.VT_ERROR;
      *(int*)((byte*)p + 8) = E_OUTOFMEMORY;
    }
    return p;
  }

  /// <summary>
  /// Skipping the copy when the pointers match avoids freeing the source before it is read. If
  /// allocation fails, the wrapper is left null and the memory exception is thrown.
  /// </summary>
  public static unsafe ATL.CComBSTR* AssignBstr(CComBSTR* p, char* pSrc) {
    char* m_bstr = *(char**)p;
    if (pSrc != m_bstr) {
      SysFreeString(m_bstr);
      *(char**)p = null;
      if (null != pSrc) {
        char* bstr = SysAllocString(pSrc);
        *(char**)p = bstr;
        if (null == bstr) {
          ThrowComError(E_OUTOFMEMORY);
        }
      }
    }
    return p;
  }

  /// <summary>
  /// Returns S_OK without writing pbstrPhysicalView. FictiveMapLogicalView behaves the same way.
  /// </summary>
  public static unsafe int EditorFactoryMapLogicalView(EditorFactory* p, _GUID* rguidLogicalView, char** pbstrPhysicalView) {
    return S_OK;
  }

  public static unsafe uint EditorFactoryAddRef(EditorFactory* p) {
    return (uint)InterlockedIncrement((int*)((byte*)p + 4));
  }

  public static unsafe ATL.hn* InitNull(ATL.hn* p, int nNull) {
    *(int*)p = 0;
    return p;
  }

  public static unsafe IVsEditorFactory* GetEditorFactory(ATL.hs* p) {
    return *(IVsEditorFactory**)p;
  }

  public static unsafe ATL.hp* InitNull(ATL.hp* p) {
    *(int*)p = 0;
    return p;
  }

  public static unsafe IVsRegisterEditors** GetRegisterEditorsAddress(ATL.hw* p) {
    return (IVsRegisterEditors**)p;
  }

  public static unsafe ATL.ig* GetRegisterEditorsMember(ATL.hw* p) {
    return *(ATL.ig**)p;
  }

  public static unsafe void EraseTree(std.hq* p, std.hx._Node* _Rootnode) {
    std.hx._Node* _Ptr = _Rootnode;
    if (0 == _Rootnode->_Isnil) {
      do {
        EraseTree(p, *(std.hx._Node**)((byte*)_Ptr + 8));
        _Ptr = _Ptr->_Left;
        delete((std.hx._Node*)_Rootnode);
        _Rootnode = _Ptr;
      } while (_Rootnode->_Isnil == 0);
    }
  }

  public static unsafe ATL.ih* InitNull(ATL.ih* p) {
    *(int*)p = 0;
    return p;
  }

  /// <summary>
  /// No editor is ever created; the method always returns the same fixed failure code. As a side
  /// effect it tries to register the license if needed, and when the license is valid and the
  /// extension is exactly ".tgs" (ordinal, case-sensitive), it shows the model view window,
  /// creating it on first use. For example, "m.TGS" does not match. All exceptions are swallowed.
  /// </summary>
  public static unsafe int FictiveCreateEditorInstance(FictiveEditorFactory* p, uint grfCreateDoc, char* pszMkDocument, char* pszPhysicalView, IVsHierarchy* pvHier, uint itemid, IUnknown* punkDocDataExisting, IUnknown** ppunkDocView, IUnknown** ppunkDocData, char** pbstrEditorCaption, _GUID* pguidCmdUI, int* pgrfCDW) {
    try{
      if (!License.IsValid) {
        License.Register();
      }
      if (License.IsValid && string.Equals(".tgs", System.IO.Path.GetExtension(new string(pszMkDocument)))){
        ModelViewWindowShow(GetModelViewWindow(), true);
      }
    } catch (Exception){}
    return unchecked((int)0x80041FEA);
  }

  public static unsafe int FictiveMapLogicalView(FictiveEditorFactory* p, _GUID* rguidLogicalView, char** pbstrPhysicalView) {
    return S_OK;
  }

  public static unsafe uint FictiveAddRef(FictiveEditorFactory* p) {
    return (uint)InterlockedIncrement((int*)((byte*)p + 4));
  }

  public static unsafe ATL.hn* InitNull(ATL.hn* p) {
    *(int*)p = 0;
    return p;
  }

  /// <summary>
  /// Reports a fixed default of 200 x 300 pixels, or E_POINTER when psize is null.
  /// </summary>
  public static unsafe int ModelViewGetDefaultSize(ModelViewWindow* p, tagSIZE* psize) {
    if (psize == null) {
      return E_POINTER;
    }
    psize->cx = 200;
    psize->cy = 300;
    return S_OK;
  }

  public static unsafe int ModelViewLoadViewState(ModelViewWindow* p, IStream* pstream) {
    return S_OK;
  }

  public static unsafe int ModelViewSaveViewState(ModelViewWindow* p, IStream* pstream) {
    return S_OK;
  }

  /// <summary>
  /// Uses the same key and modifier encoding as DocumentTranslateAccelerator, but forwards to the
  /// IModelViewService whose handle sits 24 bytes into the window.
  /// </summary>
  public static unsafe int ModelViewTranslateAccelerator(ModelViewWindow* p, tagMSG* lpmsg) {
    int result = S_FALSE;
    try {
      if (WM_KEYDOWN == lpmsg->message) {
        uint keyFlag = (uint)lpmsg->wParam;
        if (0 < keyFlag && keyFlag < 255) {
          short shVal = GetKeyState(VK_SHIFT);
          bool shiftPressed = (0x80 == (byte)((shVal >> 8) & 0x80));
          shVal = GetKeyState(VK_CONTROL);
          bool controlPressed = (0x80 == (byte)((shVal >> 8) & 0x80));
          shVal = GetKeyState(VK_MENU);
          bool altPressed = (0x80 == (byte)((shVal >> 8) & 0x80));
          uint keyCode = (uint)lpmsg->wParam;
          if (shiftPressed) {
            keyCode = keyCode | (uint)0x10000;
          }
          if (controlPressed) {
            keyCode = keyCode | (uint)0x20000;
          }
          if (altPressed) {
            keyCode = keyCode | (uint)0x40000;
          }
          IModelViewService _mv = GetModelViewService((jv*)((byte*)p + 24));
          if (_mv.OnTranslateAccelerator((Keys)keyCode)) {
            result = S_OK;
          }
        }
      }
    } catch (Exception) {
      return S_FALSE;
    }
    return result;
  }

  /// <summary>
  /// The model view window keeps its reference count 8 bytes into the object. AddRef and Release
  /// both use that offset, and the count is independent of the message pane's.
  /// </summary>
  public static unsafe uint ModelViewAddRef(ModelViewWindow* p) {
    return (uint)InterlockedIncrement((int*)((byte*)p + 8));
  }

  public static unsafe uint ModelViewRelease(ModelViewWindow* p) {
    // The count here is at offset 8. The window is torn down by ModelViewWindowDestructor before deletion.
    int refcount = InterlockedDecrement((int*)((byte*)p + 8));
    if ((refcount == 0) && (p != null)){
      ModelViewWindowDestructor(p);
      delete((ModelViewWindow*)p);
    }
    return (uint)refcount;
  }

  /// <summary>
  /// Creates the window once and caches it in the static modelViewWindow. The finally block deletes
  /// the raw 56-byte allocation only when the constructor threw, and the exception still
  /// propagates. If the allocation returns null, the field stays null and the next call tries
  /// again.
  /// </summary>
  public static unsafe ModelViewWindow* GetModelViewWindow() {
    if (null == (ModelViewWindow*)modelViewWindow) {
      ModelViewWindow* p = (ModelViewWindow*)@new(56);
      bool assignmentSucceeded = false;
      ModelViewWindow* window;
      try{
        if (p != null) {
          window = ModelViewWindowConstructor(p);
        } else {
          window = null;
        }
        assignmentSucceeded = true;
      }
      finally{
        if (!assignmentSucceeded) {
          delete((ModelViewWindow*)p);
        }
      }
      modelViewWindow = window;
    }
    return (ModelViewWindow*)modelViewWindow;
  }

  public static unsafe void FreeHandle(jv* p) {
    GCHandle h = (GCHandle)new IntPtr(*(int*)p);
    h.Free();
    *(int*)p = 0;
  }

  public static unsafe IModelViewService GetModelViewService(jv* p) {
    GCHandle h = (GCHandle)new IntPtr(*(int*)p);
    return (IModelViewService)(h.Target);
  }

  public static unsafe void FreeHandle(jw* p) {
    GCHandle h = (GCHandle)new IntPtr(*(int*)p);
    h.Free();
    *(int*)p = 0;
  }

  /// <summary>
  /// The byte at offset 4 guards against re-entry: while it is set, 0 is reported at once. It is
  /// set during the query and cleared on both the normal and the exception path. dwFlags is
  /// ignored, and any exception yields a count of 0 with S_OK.
  /// </summary>
  public static unsafe int SelectionCountObjects(SelectionContainer* p, uint dwFlags, uint* pc) {
    if (pc == null) {
      return E_POINTER;
    }
    *(int*)pc = 0;
    if (0 != *(byte*)((byte*)p + 4)) {
      return S_OK;
    }
    *(byte*)((byte*)p + 4) = 1;
    try{
      ISelection _sel = SelectionManagerAccess.Manager.Selection;
      if (null != _sel) {
        *(int*)pc = ((System.Collections.ICollection)_sel.SelectedElementIds).Count;
      } else {
        *(int*)pc = 0;
      }
    } catch (Exception) {
      *(byte*)((byte*)p + 4) = 0;
      *(int*)pc = 0;
      return S_OK;
    }
    *(byte*)((byte*)p + 4) = 0;
    return S_OK;
  }

  /// <summary>
  /// Returns S_FALSE without changing the selection, whatever objects are passed in.
  /// </summary>
  public static unsafe int SelectionSelectObjects(SelectionContainer* p, uint cSelect, IUnknown** apUnkSelect, uint dwFlags) {
    return S_FALSE;
  }

  public static unsafe uint SelectionAddRef(SelectionContainer* p) {
    return (uint)InterlockedIncrement((int*)((byte*)p + 8));
  }

  /// <summary>
  /// At a count of zero the container is deleted directly, without the destructor call that the
  /// pane Release methods make first.
  /// </summary>
  public static unsafe uint SelectionRelease(SelectionContainer* p) {
    int refcount = InterlockedDecrement((int*)((byte*)p + 8));
    if (0 == (int)refcount) {
      delete((SelectionContainer*)p);
    }
    return (uint)refcount;
  }

}
