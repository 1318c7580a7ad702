/*
 * Converts the pattern enums and booleans to fixed string names and back. A static constructor
 * fills one Hashtable per enum and one for bool before first use. Each Get…Name method indexes its
 * table by value, and each Parse… method does a reverse lookup through FindKey, returning a fixed
 * default when no name matches. NormalizeNames separately rewrites a list of names through
 * MetaInfoRegistry.
 */
using System;
using System.Text;
using System.Collections;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

class PatternNameMap
{
  /// <summary>
  /// Each table maps a value to its name, and the names within one table are distinct, so the
  /// reverse lookup in FindKey finds at most one key.
  /// </summary>
  static private Hashtable m_v_htGoals = new Hashtable ();
  static private Hashtable m_v_htCategories = new Hashtable ();
  static private Hashtable m_v_htTypes = new Hashtable ();
  static private Hashtable m_v_htBoolean = new Hashtable ();
  static private Hashtable m_v_htShortcutTypes = new Hashtable ();

  static PatternNameMap ()
  {
    m_v_htGoals.Add (PatternGoal.Design, 			"Design");
    m_v_htGoals.Add (PatternGoal.SourceCode, 	    "SourceCode");

    m_v_htCategories.Add (PatternCategory.Class, "Class");
    m_v_htCategories.Add (PatternCategory.Link, "Link");
    m_v_htCategories.Add (PatternCategory.Member, "Member");
    m_v_htCategories.Add (PatternCategory.Unused, "Unused");

    m_v_htTypes.Add (PatternType.CodePattern, "Code Pattern");
    m_v_htTypes.Add (PatternType.CodeTemplate, "Code Template");
    m_v_htTypes.Add (PatternType.DesignTemplate, "Design Template");

    m_v_htBoolean.Add (false, "n");
    m_v_htBoolean.Add (true, "y");

    m_v_htShortcutTypes.Add (PatternShortcutType.Folder, "folder");
    m_v_htShortcutTypes.Add (PatternShortcutType.Shortcut, "shortcut");
  }

  //
  // goals
  //
  static public string GetGoalName (PatternGoal goal)
  {
    return m_v_htGoals [goal] as string;
  }

  static public PatternGoal ParseGoal (string sValue)
  {
    // Design is the fallback when sValue matches no name, and matching is case-sensitive, so
    // "sourcecode" parses as Design rather than failing.
    PatternGoal goal = PatternGoal.Design;
    object objResult = FindKey (m_v_htGoals, sValue);
    if (objResult != null)
    {
      goal = (PatternGoal) objResult;
    }
    return goal;
  }

  static public string GetCategoryName (PatternCategory category)
  {
    return m_v_htCategories [category] as string;
  }

  static public PatternCategory ParseCategory (string sValue)
  {
    PatternCategory category = PatternCategory.Unused;
    object objResult = FindKey (m_v_htCategories, sValue);
    if (objResult != null)
    {
      category = (PatternCategory) objResult;
    }
    return category;
  }

  static public string GetTypeName (PatternType type)
  {
    return m_v_htTypes [type] as string;
  }

  static public PatternType ParseType (string sValue)
  {
    PatternType type = PatternType.CodePattern;
    object objResult = FindKey (m_v_htTypes, sValue);
    if (objResult != null)
    {
      type = (PatternType) objResult;
    }
    return type;
  }

  static public string GetBoolName (bool value)
  {
    return m_v_htBoolean [value] as string;
  }

  static public bool ParseBool (string sValue)
  {
    // Only "y" and "n" are recognised; anything else, including "true" or null, gives false.
    bool value = false;
    object objResult = FindKey (m_v_htBoolean, sValue);
    if (objResult != null)
    {
      value = (bool) objResult;
    }
    return value;
  }

  static public string GetShortcutTypeName (PatternShortcutType type)
  {
    return m_v_htShortcutTypes [type] as string;
  }

  static public PatternShortcutType ParseShortcutType (string sValue)
  {
    PatternShortcutType type = PatternShortcutType.Folder;
    object objResult = FindKey (m_v_htShortcutTypes, sValue);
    if (objResult != null)
    {
      type = (PatternShortcutType) objResult;
    }
    return type;
  }

  //
  // internal utilities
  //
  static public string NormalizeNames (string list)
  {
    StringBuilder buffer = new StringBuilder ();
    // Splits on commas and semicolons but always rejoins with commas, so "a;b" comes back as "a,b"
    // when neither name is mapped; empty pieces, as in "a,,b", are kept and also passed to
    // GetMetaclass.
    string[] names = list.Split (new char[]{',', ';'});
    for (int i = 0; i < names.Length; i ++)
    {
      string sItemName = MetaInfoRegistry.GetMetaclass (names [i]);
      if (sItemName == null)
      {
        sItemName = names [i];
      }

      if (buffer.Length > 0)
      {
        buffer.Append (",");
      }
      buffer.Append (sItemName);
    }
    return buffer.ToString ();
  }

  //
  // --- private
  //
  static private object FindKey (Hashtable ht, string sKey)
  {
    // Linear scan comparing each value to sKey with ordinal, case-sensitive equality; returns the
    // first matching key, or null when there is none.
    object result = null;
    IDictionaryEnumerator enumerator = ht.GetEnumerator ();
    while (enumerator.MoveNext ())
    {
      string sValue = enumerator.Value as string;
      if (sValue.Equals (sKey))
      {
        result = enumerator.Key;
        break;
      }
    }
    return result;
  }
}
