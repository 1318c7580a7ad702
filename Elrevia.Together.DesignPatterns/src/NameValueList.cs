/*
 * Keeps string pairs in two parallel lists, so insertion order is preserved and GetKeyAt and
 * GetValueAt indexes line up from 0 to Count() - 1. Keys stay unique, and FindValue returns null
 * for an absent key.
 */
using System;
using System.Collections;

	/// <summary> 
	/// Provides syntax node assigned to the name value list. 
	/// </summary> 
  internal class NameValueList
  {
    private ArrayList sKeys = new ArrayList();
    private ArrayList sValues = new ArrayList();
    
    public NameValueList()
    {
    }
    
    /// <summary>
    /// A null value removes the key; a non-null value replaces an existing entry in place or
    /// appends a new one.
    /// </summary>
    public void SetEntry(string key, string val)
    {
      int keyIndex = sKeys.IndexOf(key);
      if (val != null)
      {
        if (keyIndex >= 0)
        {
          sValues[keyIndex] = val;
          return;
        }
        
        sKeys.Add(key);
        sValues.Add(val);
        return;
      }
      
      if (keyIndex >= 0)
      {
        sKeys.RemoveAt(keyIndex);
        sValues.RemoveAt(keyIndex);
      }
    }
    
    public string GetKeyAt(int i)
    {
      return sKeys[i] as string;
    }
    
    public string GetValueAt(int i)
    {
      return sValues[i] as string;
    }
    
    public string FindValue(string sKey)
    {
      int findIndex = sKeys.IndexOf(sKey);
      if (findIndex >= 0)
        return sValues[findIndex] as string;
      
      return null;      
    }
    
    public int Count()
    {
      return sKeys.Count;
    }
  
  }
