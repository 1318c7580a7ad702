/*
 * Builds the tree of available checks. A root folder sits over one or more analyzer registries,
 * with one folder per category name. Under each folder is one shortcut item per analyzer
 * descriptor that supports the requested language. Same-named categories from several registries
 * merge into one folder, folders left empty are dropped, and the finished tree is sorted by name.
 * SupportLanguage and Enabled read and write the "language" and "enabled" settings through the
 * shortcut items' parameters.
 */
namespace Elrevia.Together.QAui.Core.Registry {
  using System;
  using System.Collections;
  using com.elrevia.velbero.core;
  
  using Elrevia.Together.QAui.Core.Registry;
  
  internal partial class AuditItem  {
    
    private string m_sId;
    private string m_sName;
    private AuditItemType m_enType;

    private AuditParameters m_objParameters;

    private AuditItem m_objParent;
    private ArrayList m_arrChildren = new ArrayList();
    private object    m_objTag;

    internal AuditItem(AuditItem objParent) {
      m_objParent = objParent;
    }
    

    /// <summary>
    /// Root constructor: its tag is the registry array itself, and categories are matched to
    /// existing folders by name.
    /// </summary>
    internal AuditItem(AuditItem objParent, IAnalyzerRegistry[] registry, string lang, string platform) {
      m_objParent = objParent;
      m_objTag = registry;
      m_enType = AuditItemType.Folder;

      for (int i = 0; i < registry.Length; i++) {
        IAnalyzerRegistry reg = registry[i];
        IAnalyzerCategory[] categories = reg.getCategories();
        for (int j = 0; j < categories.Length; j++) {
          IAnalyzerCategory cat = categories[j];
          
          // locate folder
          AuditItem catItem = null;
          for (int cont = 0; cont < this.Count; cont ++) {
             // Every child of the root is a category folder, so its tag is an IAnalyzerCategory.
             string catName = ((IAnalyzerCategory)this[cont].Tag).getName();
             if (cat.getName().Equals(catName)) {
               catItem = this[cont];
               break;
             }
          }
          
          if (catItem == null) {   // there is no such folder yet
            AuditItem c = new AuditItem(this, cat, lang, platform);
            // A new folder is kept only if at least one analyzer passed the language check.
            if (c.Count > 0) this.Add(c);
          }
          else {          // there is a folder update it
            // Analyzers of a same-named category from another registry are appended to the
            // existing folder.
            IAnalyzerDescriptor[] analyzers = cat.getDescriptors(lang, platform);      
            for (int cont = 0; cont < analyzers.Length; cont ++) {
              AuditItem item = new AuditItem(catItem, analyzers[cont]);
              if (item.SupportLanguage(lang)) {
                catItem.Add(item);
              }
            }
          }
        }
      }
      this.sort();
    }   
    

    private AuditItem(AuditItem objParent, IAnalyzerCategory category, string lang, string platform) {
      m_objParent = objParent;
      m_objTag = category;
      m_sName = category.getName();
      m_enType = AuditItemType.Folder;
      m_sId = category.getId();

      IAnalyzerDescriptor[] analyzers = category.getDescriptors(lang, platform);

      for (int j = 0; j < analyzers.Length; j++) {
        AuditItem c = new AuditItem(this, analyzers[j]);
        if (c.SupportLanguage(lang)) {
          this.Add(c);
        }
      }
    }
    

    private AuditItem(AuditItem objParent, IAnalyzerDescriptor analyzer) {
      m_objParent = objParent;

      // When MemberwiseClone yields an IAnalyzerDescriptor, the item stores that object instead of
      // the descriptor it was given.
      IAnalyzerDescriptor obj = analyzer.MemberwiseClone() as IAnalyzerDescriptor;
      if (obj != null) {
        analyzer = obj;
      }

      m_objTag = analyzer;
      m_sName = analyzer.getName();
      m_enType = AuditItemType.Shortcut;
      m_sId = analyzer.getId();
      IParameterRegistry preg = analyzer.getParameterRegistry();

      m_objParameters = new AuditParameters(preg);
    }
    

    /// <summary>
    /// Recurses into every child, and sorts children by name when this level has at least two children.
    /// </summary>
    public void sort() {
      for (int i = 0; i < this.Count; i++) {
        this[i].sort();
      }
      if (Count > 1) {
      m_arrChildren.Sort(
                    new AuditItemComparer()
                        );
      }
    }
    

    /// <summary>
    /// Refreshes name, id, type and parameters from the tag. Folders, whose tag is a category or
    /// the registry array, are left unchanged.
    /// </summary>
    public void UpdateFromTag() {
      if (m_objTag is IAnalyzerDescriptor) {
        IAnalyzerDescriptor analyzer = m_objTag as IAnalyzerDescriptor;
        m_sName = analyzer.getName();
        m_enType = AuditItemType.Shortcut;
        m_sId = analyzer.getId();
        IParameterRegistry preg = analyzer.getParameterRegistry();
        m_objParameters = new AuditParameters(preg);
      }
    }
    
    #region public attributes
    public string Name {
      get { return m_sName; }
      set { m_sName = value; }
    }

    public AuditItemType Type {
      get { return m_enType; }
      set { m_enType = value; }
    }
    
    public string Id {
      get { return m_sId; }
      set { m_sId = value; }
    }

    public AuditItem Parent {
      get { return m_objParent; }
    }

    public int Count {
      get { return  m_arrChildren.Count;  }
    }
    
    public AuditParameters Parameters {
      get { return m_objParameters; }
      set { m_objParameters = value; }
    }
    
    public object Tag {
        get { return m_objTag; }
    }
    #endregion
    
    
    public AuditItem this[int nIndex] {
        get { return m_arrChildren[nIndex] as AuditItem;  }
    }

    public void Add(AuditItem objChild) {
      m_arrChildren.Add(objChild);
    }
    
    /// <summary>
    /// Folders and items without parameters accept every language. Otherwise the first "language"
    /// parameter decides. With entries java=true and cpp=false, "java" gives true, "cpp" gives
    /// false, and an unlisted "cs" also gives false. Without a "language" parameter the check
    /// passes.
    /// </summary>
    public bool SupportLanguage(string language) {
      if (Type == AuditItemType.Folder) return true;
      if (Parameters == null) return true;
  
      for (int j = 0; j < Parameters.Count; j++) {
        CommonParameter par = Parameters[j];
        if ("language".Equals(par.Name)) {
          for (int k = 0; k < par.Count; k++) {
            CommonParameter lang = par[k];
            if (language.Equals(lang.Name)) {
              return "true".Equals(lang.Value);
            }
          }
          return false;  
        }
      }
      
      return true;
    }
    
    /// <summary>
    /// Reads the first "enabled" parameter, which counts as true only for the exact string "true".
    /// Folders and items without that parameter count as disabled. Setting writes "true" or "false"
    /// to that parameter and does nothing when it is missing.
    /// </summary>
    public bool Enabled { 
      get {
        if (Type == AuditItemType.Folder) return false;
        AuditParameters aparam = Parameters;
        if (aparam == null) return false;
        
        for (int j = 0; j < aparam.Count; j++) {
          CommonParameter par = aparam[j];
          if ("enabled".Equals(par.Name)) {
            return par.Value.Equals("true");
          }
        }

        return false;
      }
      set {
        if (Type == AuditItemType.Folder) return;
        if (Parameters == null) return;
        
        for (int j = 0; j < Parameters.Count; j++) {
          CommonParameter par = Parameters[j];
          if ("enabled".Equals(par.Name)) {
            if (value) {
              par.Value = "true";
            }
            else {
              par.Value = "false";
            }  
            break;            
          }
        }
      }
    }
  }
}
