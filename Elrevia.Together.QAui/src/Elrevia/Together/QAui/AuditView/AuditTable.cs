/*
 * Wraps an audit result table and its toolbar as an IDE message pane, with a title that is unique
 * among all panes created in the process.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Misc;
using Elrevia.Together.OpenAPI3.IDECore.MessagePane;

namespace Elrevia.Together.QAui.AuditView
{
  /// <summary>
  /// Панель для отображения результатов аудита
  /// </summary>
  public class AuditTable : IMessagePane
  {
    private AuditToolBar toolbar = null;
    private AuditViewTable table = null;

    // Имя панели
    private string title = null;
    /// <summary>
    /// Shared by all instances; titles are added in the constructor and never removed, so a title
    /// stays taken after its pane closes.
    /// </summary>
    private static Hashtable names = new Hashtable();

    internal AuditTable(AuditRunModel model)
    {
      this.table = new AuditViewTable(model);
      this.toolbar = new AuditToolBar(this.table);

      this.title = model.Project.getProjectName();
      if (title == null || title.Length == 0)
        title = QAResources.GetString("audit.result.default.title");
      // A title already in use gets the first free number: if "Proj" and "Proj 1" exist, the new
      // pane becomes "Proj 2".
      if(names.Contains(title))
      {
        int i = 1;
        while(true)
        {
          if(!names.Contains(this.title + " " + i))
          {
            this.title += " " + i;
            break;
          }
          i++;
        }
      }
      names[this.title] = "";
    }

    #region IMessagePane Members

    public string Title
    {
      get
      {
        return this.title;
      }
    }

    public string ToolTip
    {
      get
      {
        return this.title;
      }
    }

    public Control Content
    {
      get
      {
        return this.table;
      }
    }

    public ToolBar ToolBar
    {
      get
      {
        return this.toolbar;
      }
    }

    /// <summary>
    /// Cleans up the toolbar before the table and drops both references, so a second call does
    /// nothing and Content and ToolBar then return null.
    /// </summary>
    public void OnClose()
    {
      if (this.toolbar != null)
      {
        this.toolbar.cleanup();
      }
      
      if (this.table != null)
      {
        this.table.cleanup();
      }
      
      this.toolbar = null;
      this.table = null;
    }

    #endregion
  }
}
