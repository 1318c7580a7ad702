/*
 * Holds the top-level rows of the audit tree and fills itself as a log listener. Each incoming
 * audit message that is not suppressed becomes an AuditListItem, together with its sub-message
 * tree. GetListViewItems flattens the tree into display order, descending only into expanded
 * items. MaxPath gives the common folder of all file paths for XML export.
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

  /// <summary>
  /// Collection of audit messages.
  /// </summary>
  internal class AuditListItems : ILogListener {
    private ArrayList  m_arrChildren  = new ArrayList();
    private AuditListModel m_objModel = null;
    private ITemplateFormatter templateManager = new com.elrevia.velbero.core.misc.template.SimpleTemplateFormatter();

    internal AuditListItems(AuditListModel model) {
      m_objModel = model;
    }
    
    public AuditListModel Model {
        get { return m_objModel; }
    }

    public int Count {
      get { return  m_arrChildren.Count;  }
    }
    
    /// <summary>
    /// Reduces the roots' MaxPath values to their shared prefix, then cuts back to the last slash
    /// or backslash and keeps it, so "C:/src/ab" becomes "C:/src/".
    /// </summary>
    public string MaxPath {
      get {  
        if (Count > 0) {
          string path = "";  
          int j = 0;
          for (int i = 0; i < Count; i++) {
            string message = this[i].MaxPath;
            if (message != null && message.Length > 0) {
              path = message;
              j = i + 1;
              break;
            }
          }
          if (path.Length  == 0) return "";

          for (int i = j; i < Count; i++) {
            string message = this[i].MaxPath;
            if (message != null && message.Length > 0) {
              for (int k = 0; k < path.Length; k++) {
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
          
          // Backslashes become slashes only to find the position; the returned prefix keeps its
          // original separators. No separator, or one only at index 0, gives an empty string.
          int pos = path.Replace("\\", "/").LastIndexOf("/");

          if (pos > 0) {
            return path.Substring(0, pos + 1);
          }
        }
        
        return "";
      }
    }
    
    public AuditListItem this[int nIndex] {
        get { return m_arrChildren[nIndex] as AuditListItem;  }
    }

    public void Add(AuditListItem objChild) {
      m_arrChildren.Add(objChild);
    }
    
    /// <summary>
    /// Pre-order walk: root A (expanded, with children a1 and a2) and root B (collapsed) give A,
    /// a1, a2, B.
    /// </summary>
    public ArrayList GetListViewItems() {
      ArrayList listItems = new ArrayList();
      for (int i = 0; i < Count; i++) {
        ProcessItem(listItems, this[i]);
      }
                   
      return listItems;
    }
        
    /// <summary>
    /// Roots carry no connector icons, so only their order changes here; each item fixes its own
    /// children's icons.
    /// </summary>
    public void Sort(int col, int direction) {
      for (int i = 0; i < Count; i++) {
        AuditListItem item = this[i];
        item.Sort(col, direction);
      }
      m_arrChildren.Sort(new AuditItemComparer(col, direction));
    }
    
    private void ProcessItem(ArrayList list, AuditListItem item) {
      list.Add(m_objModel.GetListItem(item));
      if ((item.Count > 0) && item.State == ItemState.EXPANDED) {
        for (int i = 0; i < item.Count; i++) {
          ProcessItem(list, item[i]);
        }
      }
    }
    
    //-- ILogListener interface

    public void receive(IMessage message) {
      // Any non-null SUPPRESSED property drops the message. New items go straight into the list
      // and appear only in later GetListViewItems results.
      if (message is IAuditMessage) {
        if (message.getProperty("SUPPRESSED") != null) {
          return;
        }
        IAuditMessage m = message as IAuditMessage;
        AuditListItem item = new AuditListItem(m, m_objModel);
        m_arrChildren.Add(item);
      }
      else {
        // Other messages are only traced, and only in debug mode at warning level.
        if (Tracer.Debug && message != null) {
          if (Tracer.MIN_LEVEL >= Tracer.WARNING) {
            Tracer.Trace(Tracer.WARNING, message.getMessage(templateManager));
            if (message.getException() != null) {
              Tracer.Trace(Tracer.WARNING, message.getException());
            }
          }
        }
      }
    }
  }
}
