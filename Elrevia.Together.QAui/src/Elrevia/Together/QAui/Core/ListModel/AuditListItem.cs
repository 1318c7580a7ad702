/*
 * Represents one row of the audit tree view. Each item wraps an audit message, or a bare array of
 * column strings, together with its child items. It registers a ListViewItem with the shared
 * AuditListModel so the model can map rows both ways. Building an item from a message walks its
 * sub-messages recursively, and Add and Sort keep the children's connector icons in step with
 * their order. AddNode writes the item and its descendants as nested "audit" XML elements.
 */
namespace Elrevia.Together.QAui.Core.ListModel 
{
  using System;
  using System.Windows.Forms;
  using System.Collections;

  using com.elrevia.velbero.core;
  using com.elrevia.velbero.core.audit;
  using Elrevia.Together.InternalAPI.Util.XmlUtil;

  using SortOrder = Elrevia.Together.InternalAPI.Util.Gui.List.SortOrder;
  using Elrevia.Together.QAui;
  using Elrevia.Together.QAui.AuditView;

  internal class AuditListItem
  {
    /// <summary>
    /// Image indices written to ListViewItem.ImageIndex. EMPTY marks a plain row, PLUS and MINUS
    /// mark collapsed and expanded parents, SUBITEM marks a child with later siblings, and LAST
    /// marks the final child.
    /// </summary>
    private static int EMPTY  = 0;
    private static int PLUS   = 1;
    private static int MINUS  = 2;
    private static int SUBITEM = 3;
    private static int LAST   = 4;
    
    /// <summary>
    /// Static cache shared by every item, mapping an analyzer id to its locale URL for XML export.
    /// An empty string is cached too, so a missing URL is not looked up again.
    /// </summary>
    private static Hashtable m_Locals = new Hashtable();
    
    private ArrayList  m_arrChildren  = new ArrayList();
    private string[]   m_arrSubItem;
    private ItemState   state;
    
    private AuditListItem  m_objParent = null;
    private AuditListModel m_objModel = null;

    private IAuditMessage m_objMessage = null;

    /// <summary>
    /// Every constructor registers a new ListViewItem with the model first, so GetListItem works
    /// for this item at once; Add relies on that when it sets icons.
    /// </summary>
    internal AuditListItem(string[] subItem, AuditListModel model) {
      m_arrSubItem = subItem;
      
      m_objModel = model;
      m_objModel.Add(this, new ListViewItem(m_arrSubItem, EMPTY));

      state = ItemState.LEAF;
    }

    /// <summary>
    /// Shares the other item's column array and message, but not its children or its parent.
    /// </summary>
    internal AuditListItem(AuditListItem item, AuditListModel model) {
      m_arrSubItem = item.m_arrSubItem;
      
      m_objModel = model;
      m_objMessage = item.AuditMessage;
      m_objModel.Add(this, new ListViewItem(m_arrSubItem, EMPTY));

      state = ItemState.LEAF;
    }
    
    /// <summary>
    /// Sub-messages are IAuditMessage values, so each child built below calls this same constructor
    /// and the whole nested message tree is built.
    /// </summary>
    internal AuditListItem(IAuditMessage message, AuditListModel model) {
      m_arrSubItem = model.ColumnModel.Line(message);
      
      m_objModel = model;
      m_objMessage = message;
      m_objModel.Add(this, new ListViewItem(m_arrSubItem, EMPTY));

      state = ItemState.LEAF;

      IAuditMessage[] messages = message.getSubMessages();
      if (messages != null) {
        for (int i = 0; i < messages.Length; i++) {
          IAuditMessage item = messages[i];
          AuditListItem child = new AuditListItem(item, m_objModel);
          this.Add(child);
        }
      }
    }
    
    //-- scan all sub messages to find the same start of path of the position for all messages
    public string MaxPath {
      get {  
        if (AuditMessage != null) {
          string path = null;  
          if (AuditMessage.getPosition() != null) {
            path = AuditMessage.getPosition().getFilePath();
          }
          if (path == null) {
            path = "";
          }
          
          // Narrows the path character by character to the prefix it shares with each child's
          // MaxPath. For example, "C:/src/abc/X.java" and "C:/src/abd/Y.java" differ at index 9,
          // leaving "C:/src/ab". The cut is not aligned to a separator.
          if (Count > 0) {
            int j = 0;
            // With no path of its own, the item starts from its first non-empty child result and
            // compares from the next child on. If every child result is empty, the answer is empty.
            if (path.Length == 0) {
              for (int i = 0; i < Count; i++) {
                string message = this[i].MaxPath;
                if (message != null && message.Length > 0) {
                  path = message;
                  j = i + 1;
                  break;
                }
              }
              if (path.Length == 0) return "";
            }

            for (int i = j; i < Count; i++) {
              string message = this[i].MaxPath;
              if (message != null && message.Length > 0) {
                for (int k = 0; k < path.Length; k++) {
                  // A child path shorter than the current prefix cuts the prefix to that child's
                  // length.
                  if (k < message.Length) {
                    if (path[k] == message[k]) continue;
                    path = path.Substring(0, k);
                    break;
                  }
                  path = path.Substring(0, k);
                  break;
                }
              }
            }
          }
          
          return path;
        }
        
        return "";
      }
    }

    public AuditListModel Model {
      get { return m_objModel; }
    }

    public int Count {
      get { return  m_arrChildren.Count;  }
    }

    public int Columns {
        get { return m_arrSubItem.Length; }
    }

    public string GetColumn(int nIndex) {
      return (string) m_arrSubItem[nIndex];
    }

    /// <summary>
    /// With a message, returns the column's typed value, so Severity and Line compare as numbers (9
    /// before 10). Compared as text, "10" would sort before "9".
    /// </summary>
    public IComparable GetValue(int nIndex) {
      if (AuditMessage == null) {
        return (IComparable) m_arrSubItem[nIndex];
      }
      else {
        return (IComparable) m_objModel.ColumnModel[nIndex].GetValue(AuditMessage);
      }  
    }

    public AuditListItem this[int nIndex] {
        get { return m_arrChildren[nIndex] as AuditListItem;  }
    }

    /// <summary>
    /// Marks this item PLUS and renumbers all children, so three children get SUBITEM, SUBITEM,
    /// LAST. State is not changed here.
    /// </summary>
    public void Add(AuditListItem objChild) {
        objChild.m_objParent = this;
        m_arrChildren.Add(objChild);
        m_objModel.GetListItem(this).ImageIndex = PLUS;
        for (int i = 0; i < Count; i++) {
          m_objModel.GetListItem(this[i]).ImageIndex = (i < (Count-1)) ? SUBITEM : LAST;
        }
    }

    public ItemState State{
      // Setting the current value does nothing. LEAF replaces the row with a new ListViewItem,
      // using EMPTY for a root and SUBITEM for a child. COLLAPSED and EXPANDED only switch the
      // icon.
      set {
        if (state == value)
          return;
        state = value;
        switch(state) {
          case ItemState.LEAF: {
            if (m_objParent == null) {
                m_objModel.Add(this, new ListViewItem(m_arrSubItem, EMPTY));
            }
            else {
                m_objModel.Add(this, new ListViewItem(m_arrSubItem, SUBITEM));
            }
            break;
          }
          case ItemState.COLLAPSED: {
            m_objModel.GetListItem(this).ImageIndex = PLUS;
            break;
          }
          case ItemState.EXPANDED: {
            m_objModel.GetListItem(this).ImageIndex = MINUS;
            break;
          }
        }
      }
    get {
      return state;
    }
  }

  /// <summary>
  /// Sorts depth first, each child's subtree before this list. It then reapplies connector icons,
  /// because a different child may now be last.
  /// </summary>
  public void Sort(int col, int direction) 
  {
    if (Count == 0) return;
    
    for (int i = 0; i < Count; i++)
    {
      AuditListItem item = this[i];
      item.Sort(col, direction);
    }
    
    m_arrChildren.Sort(new AuditItemComparer(col, direction));
    
    for (int i = 0; i < Count; i++) {
      m_objModel.GetListItem(this[i]).ImageIndex = (i < (Count-1)) ? SUBITEM : LAST;
    }
  }

  public IAuditMessage AuditMessage {
    get { return m_objMessage; }
  }

  /// <summary>
  /// path is the prefix to strip from file paths, and lang selects the locale URL. An item without
  /// a message writes nothing and returns null, and its children are skipped.
  /// </summary>
  public XDocNode AddNode(XDocNode xmlParent, string path, string lang) {
    if (AuditMessage == null) {
      return null;
    } 

    XDocNode xmlMessage = xmlParent.AddNode("audit");
    string id = null;
    
    // Each attribute has its own try block, so an exception from one getter leaves the other
    // attributes in place.
    try {
      if (AuditMessage.getAnalyzer() != null) {
        id = AuditMessage.getAnalyzer().getId();
        
        xmlMessage.SetAttribute("id", id);
        xmlMessage.SetAttribute("inspector", Opener.getInspectorPath(AuditMessage.getAnalyzer()));
      }
    } catch (Exception x) {
    }

    try {
      xmlMessage.SetAttribute("message", AuditMessage.getMessage());
    } catch (Exception x) {
    }

    try {
      xmlMessage.SetAttribute("severity", "" + AuditMessage.getSeverity());
    } catch (Exception x) {
    }
    
    try {
        if (AuditMessage.getPosition() != null) {
            xmlMessage.SetAttribute("resource", AuditMessage.getPosition().getScope().getName());
        }
    } catch (Exception x) {
    }
    
    try {
      string filePath = null;
      if (AuditMessage.getPosition() != null) {
          filePath = AuditMessage.getPosition().getFilePath();
      }

      if (filePath == null) {
          filePath = "";
      }

      // The prefix is cut only when it is non-empty and the file path is longer. For example, path
      // "C:/src/" and file "C:/src/a/X.java" give url "a/X.java".
      if (path.Length > 0 && filePath.Length > path.Length) { 
        xmlMessage.SetAttribute("url", "" + filePath.Substring(path.Length));
      }
      else {
        xmlMessage.SetAttribute("url", "" + filePath);
      }       
    } catch (Exception x) {
    }

    try {
      if (AuditMessage.getPosition() != null && AuditMessage.getPosition().getStartLine() >= 0) {
        xmlMessage.SetAttribute("line", "" + AuditMessage.getPosition().getStartLine());
        xmlMessage.SetAttribute("start", "" + AuditMessage.getPosition().getStartOffset());
        xmlMessage.SetAttribute("end", "" + AuditMessage.getPosition().getEndOffset());
      }
    } catch (Exception x) {
    }
    
    if (id != null) {
      if (m_Locals.ContainsKey(id)) {
        xmlMessage.SetAttribute("locale", m_Locals[id] as string);
      }
      else {
        string url = Opener.getLocale(AuditMessage.getAnalyzer(), lang, "html");
        if (url != null && url.Length > 0) {
          xmlMessage.SetAttribute("locale", url);
          m_Locals[id] = url;
        }
        else {
          xmlMessage.SetAttribute("locale", "");
          m_Locals[id] = "";
        }
      }
    }

    // Children are written inside this element, with the same prefix and language.
    for (int i = 0; i < Count; i++) {
      this[i].AddNode(xmlMessage, path, lang);
    }
    
    return xmlMessage;
  }
}
}
