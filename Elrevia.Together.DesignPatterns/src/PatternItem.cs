/*
 * Holds one pattern's registry metadata behind read-only properties and moves it to and from a
 * string-keyed Hashtable. LoadFromTable fills the fields from text values, parsing goal, type,
 * category and the flags through PatternNameMap, and SaveToTable writes back the same keys it
 * reads. Three Hashtables act as sets of metaclass names, and the Is... checks and the
 * comma-joined display properties read them. Status and the harvest fact are not part of the
 * table.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Collections;

using Elrevia.Together.DesignPatterns.Core.Harvesting;
using Elrevia.Together.DesignPatterns.Core.Globalization;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

partial class PatternItem : GlobalizedObject, IRegistryItem
{
  //
  // external
  //
  [Category ("General")]
  public string Name
  {
    get {return m_v_sName;}
  }

  [Browsable (false)]
  public string Description
  {
    get {return m_v_sDesc;}
  }

  [Category ("General")]
  public PatternGoal Goal
  {
    get {return m_v_nGoal;}
  }

  [Category ("General")]
  public PatternType Type
  {
    get {return m_v_nType;}
  }

  [Category ("General")]
  public PatternCategory Category
  {
    get {return m_v_nCategory;}
  }

  [Category ("General")]
  public string Language
  {
    get {return m_v_sLang;}
  }

  /// <summary>
  /// True when the language list is empty or contains the given text as a substring.
  /// </summary>
  public bool IsSupportLanguage (string language)
  {
    // For example, with a language list of "C#,Java", "Java" is found at index 3 and gives true,
    // "Ja" also gives true because any substring matches, and "Python" gives false; a null
    // argument makes IndexOf throw.
    return m_v_sLang.IndexOf (language) < 0 && m_v_sLang.Length > 0 ? false : true;
  }

  [Category ("General")]
  public string UPID
  {
    get {return m_v_sUPID;}
  }

  [Category ("General")]
  public string Parent
  {
    get {return m_v_sParentUPID;}
  }

  [Description ("File name")]
  public string Path
  {
    get {return m_v_sFilePath;}
  }

  public bool IsLanguageSpecific
  {
    // The list is trimmed here but not in IsSupportLanguage, so a list of only spaces counts as
    // not language specific, yet IsSupportLanguage still sees a non-empty list and returns false
    // for any language it lacks.
    get {return m_v_sLang.Trim ().Length > 0;}
  }

  public bool IsDefault
  {
    get {return m_v_bDefault;}
  }

  public bool Enabled
  {
    get {return m_v_bEnabled;}
  }

  [Browsable (false)]
  public int Status
  {
    get {return m_v_nStatus;}
  }

  /// <summary>
  /// An item with no diagram list supports no diagram.
  /// </summary>
  public bool IsSupportDiagram (string sMetaclass)
  {
    bool bResult = false;
    if (m_v_htDiagrams.Count > 0)
    {
      bResult = m_v_htDiagrams.ContainsKey (sMetaclass);
    }
    return bResult;
  }

  /// <summary>
  /// Without an explicit shapetype list the diagram list decides.
  /// </summary>
  public bool IsSupportShapetype (string sMetaclass)
  {
    // The starting true is always replaced: if both sets are empty, the else branch looks in the
    // empty diagram set and the result is false.
    bool bResult = true;
    if (m_v_htSupportedShapetypes.Count > 0)
    {
      bResult = m_v_htSupportedShapetypes.ContainsKey (sMetaclass);
    }
    else
    {
      bResult = m_v_htDiagrams.ContainsKey (sMetaclass);
    }
    return bResult;
  }

  /// <summary>
  /// An empty created-shapetype list allows every metaclass.
  /// </summary>
  public bool IsCreatedShapetype (string sMetaclass)
  {
    bool bResult = true;
    if (m_v_htCreatedShapetypes.Count > 0)
    {
      bResult = m_v_htCreatedShapetypes.ContainsKey (sMetaclass);
    }
    return bResult;
  }

  [Description ("Diagram Metaclasses")]
  public string Diagram
  {
    get
    {
      // Keys are joined with commas and no spaces, in hash order, giving the same text JoinKeys
      // produces; an empty set gives an empty string.
      StringBuilder buffer = new StringBuilder ();
      IDictionaryEnumerator enumerator = m_v_htDiagrams.GetEnumerator ();
      while (enumerator.MoveNext ())
      {
        string sItem = enumerator.Key as string;
        if (buffer.Length > 0)
        {
          buffer.Append (",");
        }
        buffer.Append (sItem);
      }
      return buffer.ToString ();
    }
  }

  /// <summary>
  /// Lists the supported shapetype set, which SaveToTable stores under "containerMetaclasses".
  /// </summary>
  [Description ("Shape Types")]
  public string ShapeType
  {
    get
    {
      StringBuilder buffer = new StringBuilder ();
      IDictionaryEnumerator enumerator = m_v_htSupportedShapetypes.GetEnumerator ();
      while (enumerator.MoveNext ())
      {
        string sItem = enumerator.Key as string;
        if (buffer.Length > 0)
        {
          buffer.Append (",");
        }
        buffer.Append (sItem);
      }
      return buffer.ToString ();
    }
  }

  [Description ("Created Shape Types")]
  public string CreatedShapeType
  {
    get
    {
      StringBuilder buffer = new StringBuilder ();
      IDictionaryEnumerator enumerator = m_v_htCreatedShapetypes.GetEnumerator ();
      while (enumerator.MoveNext ())
      {
        string sItem = enumerator.Key as string;
        if (buffer.Length > 0)
        {
          buffer.Append (",");
        }
        buffer.Append (sItem);
      }
      return buffer.ToString ();
    }
  }

  public override string GetPrefix ()
  {
    return "$pattern_registry_item_";
  }

  //
  // internal
  //
  public void SaveToTable (Hashtable props)
  {
    // Hashtable.Add throws ArgumentException when a key is already present, so props must not
    // already hold any of these keys. Enum and bool fields are written as names from
    // PatternNameMap, and LoadFromTable parses them back with the same map.
    props.Add ("upid", m_v_sUPID);
    props.Add ("parent-upid", m_v_sParentUPID);
    props.Add ("name", m_v_sName);
    props.Add ("description", m_v_sDesc);
    props.Add ("path", m_v_sFilePath);
    props.Add ("goal", PatternNameMap.GetGoalName (m_v_nGoal));
    props.Add ("type", PatternNameMap.GetTypeName (m_v_nType));
    props.Add ("category", PatternNameMap.GetCategoryName (m_v_nCategory));
    props.Add ("language", m_v_sLang);
    props.Add ("default", PatternNameMap.GetBoolName (m_v_bDefault));
    props.Add ("enabled", PatternNameMap.GetBoolName (m_v_bEnabled));
    props.Add ("diagrams", JoinKeys (m_v_htDiagrams));
    props.Add ("containerMetaclasses", JoinKeys (m_v_htSupportedShapetypes));
    props.Add ("createdMetaclasses", JoinKeys (m_v_htCreatedShapetypes));
  }

  /// <summary>
  /// Missing keys read as empty strings and thus parse to each map's fallback value.
  /// </summary>
  public void LoadFromTable (Hashtable props)
  {
    // Apart from enabled, every field is overwritten, so loaded values replace earlier ones
    // instead of merging with them.
    m_v_sUPID = GetValue (props, "upid");
    m_v_sParentUPID = GetValue (props, "parent-upid");
    m_v_sName = GetValue (props, "name");
    m_v_sDesc = GetValue (props, "description");
    m_v_sFilePath = GetValue (props, "path");
    m_v_nGoal = PatternNameMap.ParseGoal (GetValue (props, "goal"));
    m_v_nType = PatternNameMap.ParseType (GetValue (props, "type"));
    m_v_nCategory = PatternNameMap.ParseCategory (GetValue (props, "category"));
    m_v_sLang = GetValue (props, "language");
    m_v_bDefault = PatternNameMap.ParseBool (GetValue (props, "default"));
    // An absent or empty "enabled" keeps the field default of true instead of parsing to false.
    string sEnabled = GetValue (props, "enabled");
    if (sEnabled.Length > 0)
    {
      m_v_bEnabled = PatternNameMap.ParseBool (sEnabled);
    }
    // The sets are cleared first, so loading again into one item drops the earlier entries.
    m_v_htDiagrams.Clear ();
    m_v_htSupportedShapetypes.Clear ();
    m_v_htCreatedShapetypes.Clear ();
    SplitInto (GetValue (props, "diagrams"), m_v_htDiagrams);
    SplitInto (GetValue (props, "containerMetaclasses"), m_v_htSupportedShapetypes);
    SplitInto (GetValue (props, "createdMetaclasses"), m_v_htCreatedShapetypes);
  }

  //
  // - private
  //
  private string GetValue (Hashtable ht, string sKey)
  {
    // Values are expected to be strings: a missing key gives an empty string, but a value of
    // another type comes back as null from the as cast.
    string sResult = "";
    object result = ht [sKey];
    if (result != null)
    {
      sResult = result as string;
    }
    return sResult;
  }

  /// <summary>
  /// Comma-joined keys in hash order, so the saved order can differ between saves.
  /// </summary>
  private string JoinKeys (Hashtable htItems)
  {
    // For example, a set holding a and b gives "a,b" or "b,a". An empty set gives an empty string,
    // which SplitInto reads back as no entries.
    string result = "";
    IDictionaryEnumerator enumerator = htItems.GetEnumerator ();
    int nIndex = 0;
    while (enumerator.MoveNext ())
    {
      string sKey = enumerator.Key as string;
      if (nIndex > 0)
      {
        result += ',';
      }
      result += sKey;
      nIndex ++;
    }
    return result;
  }

  /// <summary>
  /// Entries are trimmed and blanks dropped; for example " a, ,b" gives a and b.
  /// </summary>
  private void SplitInto (string sValue, Hashtable htItems)
  {
    string[] items = sValue.Split (new char[] {','});
    for (int i = 0, j = items.Length; i < j; i ++)
    {
      string sItem = items [i].Trim ();
      if (sItem.Length > 0)
      {
        // The indexer is used rather than Add, so a repeated name, as in "a,b,a", overwrites its
        // own entry instead of throwing, which leaves two entries.
        htItems [sItem] = sItem;
      }
    }
  }

  //
  // private fields
  //
  private string 				m_v_sUPID = "";
  private string 				m_v_sParentUPID = "";
  private string 				m_v_sName = "";
  private string 				m_v_sDesc = "";
  private string 				m_v_sFilePath = "";
  private PatternGoal 			m_v_nGoal = PatternGoal.SourceCode;
  private PatternType 			m_v_nType = PatternType.CodePattern;
  private PatternCategory 		m_v_nCategory = PatternCategory.Class;
  private string 				m_v_sLang = "";
  private bool 					m_v_bDefault = false;
  private bool 					m_v_bEnabled = true;
  private int 					m_v_nStatus = 0;
  private Fact 					m_v_objFact;

  /// <summary>
  /// Each set stores a metaclass name as both its key and its value, and only the keys are ever
  /// read.
  /// </summary>
  private Hashtable 			m_v_htDiagrams = new Hashtable ();
  private Hashtable 			m_v_htSupportedShapetypes = new Hashtable ();
  private Hashtable 			m_v_htCreatedShapetypes = new Hashtable ();

  //
  // internal
  //
  public Fact GetHarvestFact ()
  {
    return m_v_objFact;
  }

  /// <summary>
  /// The fact is held only in memory, because SaveToTable and LoadFromTable leave it untouched.
  /// </summary>
  public void SetHarvestFact (Fact fact)
  {
    m_v_objFact = fact;
  }
}
