/*
 * Provides the four-button toolbar of the audit results pane. Clicks on Save, Print, Refresh and
 * Restart go to the matching handlers of the table. The table turns buttons on or off by name
 * through a delegate registered in the constructor.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Elrevia.Together.InternalAPI.IDEInterop;

namespace Elrevia.Together.QAui.AuditView
{
  /// <summary>
  /// Панель инструментов для панели таблицы результатов аудита
  /// </summary>
  internal class AuditToolBar : System.Windows.Forms.ToolBar
  {
    private System.Windows.Forms.ImageList imageList1;
    private System.Windows.Forms.ToolBarButton btn_Save;
    private System.Windows.Forms.ToolBarButton btn_Print;
    private System.Windows.Forms.ToolBarButton btn_Refresh;
    private System.Windows.Forms.ToolBarButton btn_Restart;
    private System.ComponentModel.IContainer components;

    // Экземпляр таблицы
    private AuditViewTable m_objTable;

    #region Windows Form Designer generated code
    /// <summary>
    /// Инициализация компонентов панели инструментов
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AuditToolBar));
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.btn_Save = new System.Windows.Forms.ToolBarButton();
      this.btn_Print = new System.Windows.Forms.ToolBarButton();
      this.btn_Refresh = new System.Windows.Forms.ToolBarButton();
      this.btn_Restart = new System.Windows.Forms.ToolBarButton();
      // 
      // imageList1
      // 
      this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
      this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // btn_Save
      // 
      this.btn_Save.ImageIndex = 0;
      // 
      // btn_Print
      // 
      this.btn_Print.ImageIndex = 1;
      // 
      // btn_Refresh
      // 
      this.btn_Refresh.ImageIndex = 2;
      // 
      // btn_Restart
      // 
      this.btn_Restart.ImageIndex = 4;
      // 
      // AuditToolBar
      // 
      this.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
      this.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                       this.btn_Save,
                                                                       this.btn_Print,
                                                                       this.btn_Refresh,
                                                                       this.btn_Restart});
      this.Divider = false;
      this.Dock = System.Windows.Forms.DockStyle.None;
      this.ImageList = this.imageList1;
      this.Size = new System.Drawing.Size(24, 92);
      this.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.AuditToolBar_ButtonClick);

    }
    #endregion
    /// <summary>
    /// Disposes the toolbar and drops the table reference; AuditTable calls this when its pane
    /// closes.
    /// </summary>
    internal void cleanup()
    {
      components.Dispose();
      this.Dispose(true);
      this.m_objTable = null;
    }

    internal AuditToolBar(AuditViewTable table)
    {
      this.m_objTable = table;
      // The locale is set up before the components are built and the tooltip strings are read from
      // resources.
      IdeService.Instance.InitLocale();

      //
      // Required for Windows Form Designer support
      //
      this.InitializeComponent();
      btn_Save.ToolTipText = QAResources.GetString("audit.toolbar.tip.save");
      btn_Print.ToolTipText = QAResources.GetString("audit.toolbar.tip.print");
      btn_Refresh.ToolTipText = QAResources.GetString("audit.toolbar.tip.refresh");
      btn_Restart.ToolTipText = QAResources.GetString("audit.toolbar.tip.restart");
      // Registers EnableButton with the table so the table can change button states.
      this.m_objTable.setEnableToolBoxDelegate(new EnableButton(this.EnableButton));
    }

    private void AuditToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
    {
      try
      {
        // Buttons are matched by identity; an exception from a table handler is traced and does
        // not leave the click event.
        if (e.Button.Equals(btn_Restart))
        {
          this.m_objTable.OnRestart();
        }
        else if (e.Button.Equals(btn_Refresh))
        {
          this.m_objTable.OnRefresh();
        }
        else if (e.Button.Equals(btn_Print))
        {
          this.m_objTable.OnPrint();
        }
        else if (e.Button.Equals(btn_Save))
        {
          this.m_objTable.OnSave();
        }
      }
      catch (Exception ex)
      {
        if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR)
          Tracer.Trace(Tracer.ERROR, ex);
      }
    }

    /// <summary>
    /// Names are matched exactly and case-sensitively, so "Print" works but "print" is ignored, as
    /// is any unknown name.
    /// </summary>
    public void EnableButton(string name, bool enabled)
    {
      if ("Print".Equals(name))
      {
        btn_Print.Enabled = enabled;
      }
      else if ("Save".Equals(name))
      {
        btn_Save.Enabled = enabled;
      }
      else if ("Refresh".Equals(name))
      {
        btn_Refresh.Enabled = enabled;
      }
      else if ("Restart".Equals(name))
      {
        btn_Restart.Enabled = enabled;
      }
    }
  }
}
