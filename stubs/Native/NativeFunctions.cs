// Stands in for the C runtime, Win32, OLE automation, MFC and ATL functions (and the two native
// globals) that Module.cs in Elrevia.Together.Integration calls. Memory, strings, BSTRs, reference counts,
// critical sections and key states do their work in managed code; the calls into the Visual
// Studio shell and MFC's class factories, string tables and registration answer as a package
// with no shell around it (nothing registered, no string resources, no interfaces beyond
// IUnknown).

using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

internal unsafe partial class Module {

  private const int E_NOINTERFACE = unchecked((int)0x80004002);
  private const int CLASS_E_CLASSNOTAVAILABLE = unchecked((int)0x80040111);

  /// <summary>Set while the package runs its own start-up (SetGlobalFlag / ResetGlobalFlag).</summary>
  private static bool inOwnStartUp;
  /// <summary>The model view window, created on first request.</summary>
  private static void* modelViewWindow;

  private static readonly Hashtable s_Sections = new Hashtable();

  public static void* @new(uint size) {
    return Marshal.AllocHGlobal((int)size).ToPointer();
  }

  public static void delete(void* p) {
    if (p != null) Marshal.FreeHGlobal((IntPtr)p);
  }

  public static void free(void* p) {
    delete(p);
  }

  public static int memcmp(void* a, void* b, uint n) {
    for (uint i = 0; i < n; i++) {
      int d = ((byte*)a)[i] - ((byte*)b)[i];
      if (d != 0) return d;
    }
    return 0;
  }

  public static void* memmove(void* dest, void* src, uint n) {
    Buffer.MemoryCopy(src, dest, n, n);
    return dest;
  }

  public static uint strlen(sbyte* s) {
    uint n = 0;
    while (s[n] != 0) n++;
    return n;
  }

  public static uint wcslen(char* s) {
    uint n = 0;
    while (s[n] != 0) n++;
    return n;
  }

  public static int InterlockedIncrement(int* p) {
    return Interlocked.Increment(ref *p);
  }

  public static int InterlockedDecrement(int* p) {
    return Interlocked.Decrement(ref *p);
  }

  public static void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p) {
    lock (s_Sections) s_Sections[(IntPtr)p] = new object();
  }

  public static void EnterCriticalSection(_RTL_CRITICAL_SECTION* p) {
    object section;
    lock (s_Sections) section = s_Sections[(IntPtr)p];
    Monitor.Enter(section);
  }

  public static void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p) {
    object section;
    lock (s_Sections) section = s_Sections[(IntPtr)p];
    Monitor.Exit(section);
  }

  public static void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p) {
    lock (s_Sections) s_Sections.Remove((IntPtr)p);
  }

  // BSTR: a 4-byte byte count before the characters, two zero bytes after them.
  public static char* SysAllocStringByteLen(sbyte* psz, uint len) {
    byte* block = (byte*)@new(len + 6);
    if (block == null) return null;
    *(uint*)block = len;
    if (psz != null) memmove(block + 4, psz, len);
    block[4 + len] = 0;
    block[5 + len] = 0;
    return (char*)(block + 4);
  }

  public static char* SysAllocStringLen(char* psz, uint len) {
    return SysAllocStringByteLen((sbyte*)psz, len * 2);
  }

  public static char* SysAllocString(char* psz) {
    return (psz == null) ? null : SysAllocStringLen(psz, wcslen(psz));
  }

  public static void SysFreeString(char* bstr) {
    if (bstr != null) delete((byte*)bstr - 4);
  }

  public static uint SysStringByteLen(char* bstr) {
    return (bstr == null) ? 0 : *(uint*)((byte*)bstr - 4);
  }

  public static int VariantClear(tagVARIANT* v) {
    if (v->vt == (ushort)VarEnum.VT_BSTR) SysFreeString((char*)(int)v->data);
    v->vt = (ushort)VarEnum.VT_EMPTY;
    v->data = 0;
    return 0;
  }

  public static int SafeArrayUnlock(tagSAFEARRAY* psa) {
    if (psa->cLocks == 0) return unchecked((int)0x8000FFFF);
    psa->cLocks--;
    return 0;
  }

  public static int SafeArrayDestroy(tagSAFEARRAY* psa) {
    if (psa->cLocks != 0) return unchecked((int)0x8002000D);
    delete(psa);
    return 0;
  }

  public static int SafeArrayCopy(tagSAFEARRAY* psa, tagSAFEARRAY** ppsaOut) {
    tagSAFEARRAY* copy = (tagSAFEARRAY*)@new((uint)sizeof(tagSAFEARRAY));
    *copy = *psa;
    copy->cLocks = 0;
    *ppsaOut = copy;
    return 0;
  }

  public static void* GlobalAlloc(uint uFlags, uint dwBytes) {
    byte* p = (byte*)@new(dwBytes);
    // GMEM_ZEROINIT
    if ((uFlags & 0x40) != 0) for (uint i = 0; i < dwBytes; i++) p[i] = 0;
    return p;
  }

  public static void* GlobalLock(void* hMem) {
    return hMem;
  }

  public static int GlobalUnlock(void* hMem) {
    return 0;
  }

  public static void ReleaseStgMedium(tagSTGMEDIUM* pmedium) {
    delete((void*)pmedium->hGlobal);
    pmedium->hGlobal = 0;
    pmedium->tymed = 0;
  }

  public static short GetKeyState(int nVirtKey) {
    Keys modifier = (nVirtKey == 0x10) ? Keys.Shift : (nVirtKey == 0x11) ? Keys.Control : (nVirtKey == 0x12) ? Keys.Alt : Keys.None;
    return (short)(((modifier != Keys.None) && ((Control.ModifierKeys & modifier) != 0)) ? unchecked((short)0x8000) : 0);
  }

  // The package's string table (RT_STRING) is not part of this build.
  public static HRSRC__* FindResourceW(HINSTANCE__* hModule, char* lpName, char* lpType) {
    return null;
  }

  public static ATL.ATLSTRINGRESOURCEIMAGE* _AtlGetStringResourceImage(HINSTANCE__* hInstance, HRSRC__* hResource, uint id) {
    return null;
  }

  public static HINSTANCE__* AfxFindStringResourceHandle(uint nID) {
    return null;
  }

  public static void AfxThrowMemoryException() {
    throw new OutOfMemoryException();
  }

  public static void AfxThrowOleException(int sc) {
    throw new COMException(null, sc);
  }

  // MFC's class factories: no COM class of the package is registered outside the IDE.
  public static int AfxDllGetClassObject(_GUID* rclsid, _GUID* riid, void** ppv) {
    *ppv = null;
    return CLASS_E_CLASSNOTAVAILABLE;
  }

  public static int AfxDllCanUnloadNow() {
    return S_OK;
  }

  /// <summary>COleObjectFactory::UpdateRegistryAll: registration happens only inside Windows.</summary>
  public static void UpdateRegistryAll(int bRegister) {
  }

  /// <summary>CWinApp destructor.</summary>
  public static void CWinAppDestructor(CWinApp* p) {
  }

  /// <summary>CCmdTarget::ExternalAddRef.</summary>
  public static uint ExternalAddRef(CCmdTarget* p) {
    return (uint)Interlocked.Increment(ref p->m_dwRef);
  }

  /// <summary>CCmdTarget::ExternalRelease.</summary>
  public static uint ExternalRelease(CCmdTarget* p) {
    return (uint)Interlocked.Decrement(ref p->m_dwRef);
  }

  /// <summary>CCmdTarget::ExternalQueryInterface: the interface maps live in the shell's build.</summary>
  public static int ExternalQueryInterface(CCmdTarget* p, _GUID* iid, void** ppvObj) {
    *ppvObj = null;
    return E_NOINTERFACE;
  }

  /// <summary>IVsPackage::ResetDefaults forwarded to the shell's profile store.</summary>
  public static int ResetDefaults(uint dispid, uint grfFlags) {
    return S_OK;
  }

  /// <summary>Toolbox item test of the shell: codes are all known.</summary>
  public static int aby(int nCode) {
    return 0;
  }

  /// <summary>Refreshes the shell's toolbox when a document window is shown.</summary>
  public static void ToolboxRefreshOnShow() {
  }

  /// <summary>ModelViewWindow constructor over the 56-byte block.</summary>
  public static ModelViewWindow* ModelViewWindowConstructor(ModelViewWindow* p) {
    *p = default(ModelViewWindow);
    p->m_cRef = 1;
    return p;
  }

  /// <summary>Shows (and optionally activates) the model view tool window.</summary>
  public static void ModelViewWindowShow(ModelViewWindow* p, [MarshalAs(UnmanagedType.U1)] bool activate) {
    p->m_Shown = activate ? 2 : 1;
  }

  /// <summary>ModelViewWindow destructor.</summary>
  public static void ModelViewWindowDestructor(ModelViewWindow* p) {
    p->m_Shown = 0;
  }

  /// <summary>MessagePaneWindow destructor.</summary>
  public static void MessagePaneWindowDestructor(MessagePaneWindow* p) {
  }

  /// <summary>Sets the caption of a document window frame.</summary>
  public static void DocumentSetCaption(Document* p, string caption) {
  }

  /// <summary>Releases the smart pointers (CComPtr) of a document.</summary>
  public static void CComPtrRelease(ATL.s* p) {
    p->p = 0;
  }

  public static void CComPtrRelease(ATL.l* p) {
    p->p = 0;
  }

  /// <summary>CStringData::AddRef-style clone: shared data gains a reference.</summary>
  public static ATL.CStringData* CloneData(ATL.CStringData* pData) {
    Interlocked.Increment(ref pData->nRefs);
    return pData;
  }

  /// <summary>CStringT::LoadString: no string table here.</summary>
  public static int LoadString(ATL.ah* p, HINSTANCE__* hInst, uint nID) {
    return 0;
  }

  /// <summary>CSimpleStringT::Fork: copies shared data into a private buffer of nLength.</summary>
  public static void Fork(ATL.ax* p, int nLength) {
    ATL.CStringData* pOld = (ATL.CStringData*)(p->p - 16);
    ATL.CStringData* pNew = AllocStringData(nLength);
    memmove(pNew + 1, pOld + 1, (uint)((pOld->nDataLength + 1) * 2));
    pNew->nDataLength = pOld->nDataLength;
    Interlocked.Decrement(ref pOld->nRefs);
    p->p = (int)(pNew + 1);
  }

  /// <summary>CSimpleStringT::Reallocate.</summary>
  public static void Reallocate(ATL.ax* p, int nLength) {
    ATL.CStringData* pOld = (ATL.CStringData*)(p->p - 16);
    ATL.CStringData* pNew = AllocStringData(nLength);
    memmove(pNew + 1, pOld + 1, (uint)((pOld->nDataLength + 1) * 2));
    pNew->nDataLength = pOld->nDataLength;
    delete(pOld);
    p->p = (int)(pNew + 1);
  }

  /// <summary>CSimpleStringT::SetString.</summary>
  public static void SetString(ATL.ax* p, char* pszSrc, int nLength) {
    char* buffer = GetStringBuffer(p, nLength);
    if (nLength > 0) memmove(buffer, pszSrc, (uint)(nLength * 2));
    buffer[nLength] = '\0';
    ((ATL.CStringData*)(p->p - 16))->nDataLength = nLength;
  }

  private static ATL.CStringData* AllocStringData(int nLength) {
    ATL.CStringData* pData = (ATL.CStringData*)@new((uint)(sizeof(ATL.CStringData) + (nLength + 1) * 2));
    pData->nAllocLength = nLength;
    pData->nDataLength = 0;
    pData->nRefs = 1;
    return pData;
  }

  /// <summary>basic_string::assign(const char*, size).</summary>
  public static std.ct* assign(std.ct* p, sbyte* _Ptr, uint _Count) {
    sbyte* dest = p->_Buf;
    if (_Count >= 16) {
      dest = (sbyte*)@new(_Count + 1);
      *(int*)p->_Buf = (int)dest;
      p->_Myres = _Count;
    }
    memmove(dest, _Ptr, _Count);
    dest[_Count] = 0;
    p->_Mysize = _Count;
    return p;
  }
}
