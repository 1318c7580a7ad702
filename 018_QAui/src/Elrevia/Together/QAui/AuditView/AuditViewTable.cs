/*
 * Audit results view: one row per finding, with the columns of the run's list model (rule id,
 * description, severity, resource, file, line). A click on a header sorts by that column, a
 * double click opens the finding's source. Save writes the findings to the project's QA report,
 * which the load action reads back; Print prints the rows; Refresh reruns the same rules on the
 * same scope; Restart reopens the rule dialog for this view.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using com.elrevia.velbero.core.audit;
using Elrevia.Together.InternalAPI.Util.XmlUtil;
using Elrevia.Together.QAui.Core.ListModel;
using Elrevia.Together.QAui.Gate;

namespace Elrevia.Together.QAui.AuditView
{
  internal class AuditViewTable : UserControl, IViewQA
  {
    private AuditRunModel auditRunModel;
    private ListView myList;
    private EnableButton toolBoxCallBack;
    private bool controlDisposed = false;
    private int sortColumn = -1;
    private int sortDirection = 1;
    private int printIndex;

    internal AuditViewTable(AuditRunModel model)
    {
      this.auditRunModel = model;
      this.myList = new ListView();
      this.myList.Dock = DockStyle.Fill;
      this.myList.View = View.Details;
      this.myList.FullRowSelect = true;
      this.myList.GridLines = true;
      this.myList.HideSelection = false;
      this.myList.ColumnClick += new ColumnClickEventHandler(this.myList_ColumnClick);
      this.myList.DoubleClick += new EventHandler(this.myList_DoubleClick);
      this.Controls.Add(this.myList);
      this.Dock = DockStyle.Fill;
      initList();
    }

    public CommonRunModel RunModel
    {
      get { return auditRunModel; }
    }

    /// <summary>
    /// The rows of the table, in display order.
    /// </summary>
    internal ListView List
    {
      get { return myList; }
    }

    public bool IsDisposed
    {
      get { return controlDisposed; }
    }

    public void Refresh(CommonRunModel model)
    {
      auditRunModel = model as AuditRunModel;
      initList();
      updateToolBox();
    }

    internal void cleanup()
    {
      Dispose(true);
      auditRunModel = null;
    }

    protected override void Dispose(bool disposing)
    {
      controlDisposed = true;
      base.Dispose(disposing);
    }

    public void setEnableToolBoxDelegate(EnableButton eb)
    {
      toolBoxCallBack = eb;
      updateToolBox();
    }

    private void updateToolBox()
    {
      if (toolBoxCallBack != null)
      {
        bool rows = Items != null && Items.Count > 0;
        toolBoxCallBack("Print", rows);
        toolBoxCallBack("Save", rows);
        toolBoxCallBack("Restart", true);
        toolBoxCallBack("Refresh", true);
      }
    }

    private AuditListItems Items
    {
      get { return auditRunModel == null ? null : auditRunModel.List; }
    }

    private void initList()
    {
      myList.BeginUpdate();
      myList.Items.Clear();
      myList.Columns.Clear();
      if (Items != null)
      {
        ColumnModel columns = Items.Model.ColumnModel;
        for (int i = 0; i < columns.Count; i++)
        {
          myList.Columns.Add(columns[i].ColumnHeader);
        }
        foreach (ListViewItem lvi in Items.GetListViewItems())
        {
          myList.Items.Add(lvi);
        }
      }
      myList.EndUpdate();
    }

    private void myList_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      if (Items == null)
        return;
      sortDirection = (e.Column == sortColumn) ? -sortDirection : 1;
      sortColumn = e.Column;
      Items.Sort(sortColumn, sortDirection);
      initList();
    }

    private void myList_DoubleClick(object sender, EventArgs e)
    {
      if (Items == null || myList.SelectedItems.Count == 0)
        return;
      AuditListItem item = Items.Model.GetAuditItem(myList.SelectedItems[0]);
      if (item != null && item.AuditMessage != null)
        Opener.Open(item.AuditMessage);
    }

    /// <summary>
    /// The QA report of the run's project: &lt;project root&gt;\QA\report.xml.
    /// </summary>
    internal string ReportFile
    {
      get { return FolderGate.GetInstance().getProjectRootFolder(auditRunModel.getProject()) + "\\QA\\report.xml"; }
    }

    /// <summary>
    /// Writes every finding to the project's QA report: a project node holding the common path
    /// prefix, then one audit node per finding with its url below that prefix.
    /// </summary>
    internal void OnSave()
    {
      if (Items == null)
        return;
      string file = ReportFile;
      Directory.CreateDirectory(Path.GetDirectoryName(file.Replace('\\', Path.DirectorySeparatorChar)));
      XDocument doc = new XDocument(file, "root", "UTF-8");
      doc.Clear();
      string maxPath = Items.MaxPath;
      doc.Root.AddNode("project").SetAttribute("path", maxPath);
      for (int i = 0; i < Items.Count; i++)
      {
        Items[i].AddNode(doc.Root, maxPath, auditRunModel.Language);
      }
      if (!doc.Save())
      {
        MessageBox.Show(this, QAResources.GetString("audit.save.error", file), QAResources.GetString("audit.pane.name"));
      }
    }

    internal void OnPrint()
    {
      using (PrintDocument document = new PrintDocument())
      using (PrintDialog dialog = new PrintDialog())
      {
        document.DocumentName = QAResources.GetString("audit.pane.name");
        document.BeginPrint += delegate { printIndex = 0; };
        document.PrintPage += new PrintPageEventHandler(this.printPage);
        dialog.Document = document;
        if (dialog.ShowDialog(this) == DialogResult.OK)
          document.Print();
      }
    }

    private void printPage(object sender, PrintPageEventArgs e)
    {
      float y = e.MarginBounds.Top;
      float height = this.Font.GetHeight(e.Graphics);
      for (; printIndex < myList.Items.Count && y + height <= e.MarginBounds.Bottom; printIndex++, y += height)
      {
        ListViewItem lvi = myList.Items[printIndex];
        string[] cells = new string[lvi.SubItems.Count];
        for (int i = 0; i < cells.Length; i++)
          cells[i] = lvi.SubItems[i].Text;
        e.Graphics.DrawString(string.Join("  ", cells), this.Font, Brushes.Black, e.MarginBounds.Left, y);
      }
      e.HasMorePages = printIndex < myList.Items.Count;
    }

    internal void OnRefresh()
    {
      try
      {
        if (QAManagerAccess.Manager.isQAinProgress || auditRunModel.getProject() == null)
          return;
        FactoryAuditModel model = new FactoryAuditModel(auditRunModel.Root, true);
        auditRunModel.List = model.Audits;
        QAManagerAccess.Manager.RunQA(new PerformQA(auditRunModel, model, this, true));
      }
      catch (Exception ex)
      {
        if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR)
          Tracer.Trace(Tracer.ERROR, "Not catched exception:", ex);
      }
    }

    internal void OnRestart()
    {
      try
      {
        if (QAManagerAccess.Manager.isQAinProgress || auditRunModel.getProject() == null)
          return;
        QAManagerAccess.Manager.RunQADialog(this);
      }
      catch (Exception ex)
      {
        if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR)
          Tracer.Trace(Tracer.ERROR, "Not catched exception:", ex);
      }
    }
  }
}
