// Stands in for the ATL, MFC and C++ standard library classes (atlbase.h, atlstr.h, afxwin.h,
// <vector>, <string>, <map>) that Module.cs in Elrevia.Together.Integration reaches through raw pointers.
// The decompiler named the template instances with short letters; each is an opaque slot whose
// first 4 bytes hold the pointer or GCHandle that Module.cs reads. ATL's CComVariant is the only
// CComVariant: the unqualified uses in Module.cs resolve to it through `using ATL;`.

namespace ATL {
  public struct CComBSTR { public int m_str; }
  public struct CComVariant { public tagVARIANT m_var; }
  public struct CComCriticalSection { public _RTL_CRITICAL_SECTION m_sec; }
  public struct CStringData { public int pStringMgr; public int nDataLength; public int nAllocLength; public int nRefs; }
  public struct ATLSTRINGRESOURCEIMAGE { public ushort nLength; public char achString; }
  public struct ac { public int p; } public struct ah { public int p; } public struct am { public int p; }
  public struct av { public int p; } public struct aw { public int p; } public struct ax { public int p; }
  public struct be { public int p; } public struct bg { public int p; } public struct gk { public int p; }
  public struct gr { public int p; } public struct hj { public int p; } public struct hn { public int p; }
  public struct hp { public int p; } public struct hs { public int p; } public struct hw { public int p; }
  public struct ig { public int p; } public struct ih { public int p; } public struct j { public int p; }
  public struct l { public int p; } public struct n { public int p; } public struct o { public int p; }
  public struct q { public int p; } public struct s { public int p; } public struct v { public int p; }
}

namespace std {
  public struct _Scalar_ptr_iterator_tag { }
  /// <summary>vector of window handles: allocator, first, last, end of storage.</summary>
  public struct bd { public int m_Data; public int m_First; public int m_Last; public int m_End; }
  /// <summary>basic_string: allocator, inline buffer or heap pointer, size, capacity.</summary>
  public unsafe struct ct { public int alloc; public fixed sbyte _Buf[16]; public uint _Mysize; public uint _Myres; }
  public struct fg { public int p; } public struct gg { public int p; } public struct go { public int p; }
  public struct hq { public int p; }
  public unsafe struct logic_error { public int vfptr; public int what; public int doFree; public ct _Str; }
  public unsafe struct gw { public struct _Node { public _Node* _Left; public _Node* _Parent; public _Node* _Right; public char* _Myval; public sbyte _Color; public sbyte _Isnil; } }
  public unsafe struct hx { public struct _Node { public _Node* _Left; public _Node* _Parent; public _Node* _Right; public int _Myval; public sbyte _Color; public sbyte _Isnil; } }
}

/// <summary>Managed-handle slots (gcroot) of the native classes; each holds a GCHandle as an int.</summary>
public struct r { public int h; } public struct au { public int h; } public struct aq { public int h; }
public struct fv { public int h; } public struct ga { public int h; } public struct gp { public int h; }
public struct gq { public int h; } public struct jv { public int h; } public struct jw { public int h; }
public struct co { public int psa; } public struct gv { public int p; }
public struct Bstr { public int m_str; }
