/*
 * Shows an audit grid in a print preview and prints it through a single PrintDocument, whose
 * PrintPage handler PreviewBoxPrintPage draws pages for both the on-screen preview and real
 * printing. Changing the scope, fit-to-page, zoom or page settings throws away the cached
 * paginator and invalidates the preview. The next PrintPage event then rebuilds pagination from
 * the helper's current font, bounds and flags. The preview group can be shown or hidden, and each
 * state keeps its own remembered form size and minimum size.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
using Elrevia.Together.DiagramBasics.Util;

internal partial class PrintAuditDialog : System.Windows.Forms.Form
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.TrackBar scaleBar;
    private System.Windows.Forms.Button cancelBt;
    private System.Windows.Forms.Button helpBt;
    private System.Windows.Forms.Button printBt;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.GroupBox groupBox3;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Button showPrBt;
    private System.Windows.Forms.ImageList showPrBtImgList;
    private Panel panel3;
    private Label scaleLabel;
    private PrintPreviewControl previewBox;
    private Button pageSetupBt;
    private CheckBox autoScaleCheck;
    private ComboBox scopeBox;
    private GroupBox groupBox4;
    private TextBox printZoomBox;
    private CheckBox fitToPageCheck;
    private Button pdBt;
    private ContextMenu PrintOrPreviewCM;
    private MenuItem menuItem1;
    private MenuItem menuItem2;

    /// <summary>
    /// Cached pagination; null means the next PrintPage event rebuilds it and resets the preview's
    /// rows and columns.
    /// </summary>
    private PrintPaginator preview = null;
    /// <summary>
    /// Index of the scope combo entry, passed to the paginator when it is rebuilt.
    /// </summary>
    private int selectionOption = 0;
    /// <summary>
    /// Backing value for PrintZoom; the constructor and the zoom box both clamp it to 0.25 through
    /// 1.5.
    /// </summary>
    private float currentZoom;
    /// <summary>
    /// Set to true just before Print so the shared page handler can tell real printing from
    /// previewing.
    /// </summary>
    private bool DialogCloseBecausePrint = false;

    private PrintOptionsHelper helper;
    private AuditGrid table;
    /// <summary>
    /// Lower size limits for the expanded state (biggestSize) and the collapsed state
    /// (smallestSize); the Resize handler records the last size of each state in normalSize and
    /// minimalSize.
    /// </summary>
    private System.Drawing.Size biggestSize;
    private System.Drawing.Size smallestSize;
    private System.Drawing.Size normalSize;
    private System.Drawing.Size minimalSize;

    private string helpTopic = "Help.Topic.PrintAuditDialog";
    /// <summary>
    /// While true, PrintPreviewDialog_Resize ignores size changes caused by switching between the
    /// expanded and collapsed states.
    /// </summary>
    private bool resetInProgress = false;

   public PrintAuditDialog(AuditGrid table) {
        this.table = table;

        // Makes resource lookups follow the same culture as number formatting, which matters when
        // parsing the zoom text.
        System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

        InitializeComponent();

        // Create instance of PrintDocument and set event for print rendering
        previewBox.Document = new PrintDocument();
        previewBox.Document.PrintPage += new PrintPageEventHandler(PreviewBoxPrintPage);

        helper = new PrintOptionsHelper(previewBox.Document, (Elrevia.Together.OpenAPI3.Model.Elements.Entity)null);

        scopeBox.SelectedIndex = 0;

        // The third scope entry exists only for grouped tables, so index 2 is offered only then.
        if (!table.IsGrouped) {
            scopeBox.Items.RemoveAt(2);                
        }

        printZoomBox.Text = "" + helper.Zoom;
        fitToPageCheck.Checked = helper.FitToPage;
        printZoomBox.Enabled = !fitToPageCheck.Checked;

        // Clamps the starting zoom; for example, a helper zoom of 2.0 becomes 1.5 and 0.1 becomes
        // 0.25. The setter also overwrites the text written just above.
        PrintZoom = helper.Zoom>1.5f ? 1.5f : helper.Zoom;

        PrintZoom = PrintZoom< 0.25f ? 0.25f : PrintZoom;

        initializePreview();
        // The dialog opens with the preview hidden.
        Unten(); 

    }

    private bool FitToPage {
        get { return fitToPageCheck.Checked; }
    }

    private float PrintZoom {
        get { return currentZoom; }
        // Only keeps the text box in step; it does not rebuild the preview.
        set {
            currentZoom = value;
            printZoomBox.Text = value + "";
        }
    }

    /// <summary>
    /// Only discards the paginator; callers must also call InvalidatePreview so the pages are drawn
    /// again.
    /// </summary>
    private void setAndRecalculate() {
        preview = null;
    }

    private void PreviewBoxPrintPage(object sender, PrintPageEventArgs ev) {
        string header;
        // Pixel units keep the helper's bounds and the paginator's page coordinates on one scale.
        ev.Graphics.PageUnit=GraphicsUnit.Pixel;
        if (preview==null) {

            helper.startHelp(ev.Graphics);
            if (helper.SettingsFailure){
                if (DialogCloseBecausePrint)
                    header = ResourceStrings.GetText("PrintDialog.PaperSizeAndMargins.Print");
                else
                    header = ResourceStrings.GetText("PrintDialog.PaperSizeAndMargins.Preview");
                MessageBox.Show(header, ResourceStrings.GetText("PrintDialog.IncorrectSettings.Caption"));
                // Cancels the job; preview stays null, so the next preview or print checks the
                // settings again.
                ev.Cancel = true;
                return;
            }
            preview = new PrintPaginator(ev.Graphics,table, helper.PrintFont, helper.Bounds,
                selectionOption,helper.PrintEmpty, FitToPage, PrintZoom);

            // The preview control lays out pages in the same grid the paginator produced.
            previewBox.Rows = preview.PagesNumber.Height;
            previewBox.Columns = preview.PagesNumber.Width;
        }

        preview.RecalculatePageNumber(DialogCloseBecausePrint);

        if (preview.ReachEnd) {
            ev.HasMorePages = false;
            return;
        }

        PrintPaginator.PageFragment page = preview.DocPage;
        if (page!=null){
            if(helper.PrintNumbers)
                ev.Graphics.DrawString(page.PageNumber, helper.PrintFont,
                    Brushes.Black, helper.PageNumberPosition);
            if(helper.PrintHeader){
                header = ResourceStrings.GetText("Printed.Audit.Results");
                ev.Graphics.DrawString(header, helper.PrintFont,
                    Brushes.Black, helper.getHeaderPosition(ev.Graphics, header));
            }
            if(helper.PrintFooter)
                ev.Graphics.DrawString(helper.getFooter(null), helper.PrintFont,
                    Brushes.Black, helper.getFooterPosition(ev.Graphics, null));

            // Moves the fragment's origin onto the printable area; with NewPage.X 800 and Bounds.X
            // 50, the offset is -750, so content at x=800 lands at 50.
            ev.Graphics.TranslateTransform(-page.NewPage.X+helper.Bounds.X,
                -page.NewPage.Y+helper.Bounds.Y);
            // Clip is in fragment coordinates, inset by 1 pixel on every side.
            ev.Graphics.SetClip(new RectangleF(page.NewPage.X+1, page.NewPage.Y+1,
                helper.Bounds.Width-2, helper.Bounds.Height-2));
            page.Display( ev.Graphics);
        }
        else
            // Draw gray background outside pages
            ev.Graphics.FillRectangle( new SolidBrush( SystemColors.AppWorkspace),
                ev.Graphics.VisibleClipBounds);
        ev.HasMorePages = preview.NextPage;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing ) {
        if( disposing ) {
            if(components != null) {
                components.Dispose();
            }
        }
        base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    private void setPageScale() {
        if(!autoScaleCheck.Checked) {
            // The track bar runs from 0 to 4, so the value 3 gives 2^3 = 8, the label "(1:8)" and
            // a preview zoom of 0.125.
            int zoomNumber = (int)Math.Pow(2, (double)scaleBar.Value);
            scaleLabel.Text = ResourceStrings.GetText("PrintDialog.zoom1")+" (1:"+zoomNumber+")";
            previewBox.AutoZoom=false;
            // Because pages will be scaled down in preview,
            // set Zoom in reverse number
            previewBox.Zoom = (double)1/zoomNumber;
            return;
        }
        scaleLabel.Text = ResourceStrings.GetText("PrintDialog.zoom2");
        previewBox.AutoZoom=true;
    }

    /// <summary>
    /// Controls take their text, layout and images from the form's resources; the scope combo gets
    /// three entries, and the constructor may remove the third.
    /// </summary>
    private void InitializeComponent() {
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintAuditDialog));
		this.components = new System.ComponentModel.Container();
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.scopeBox = new System.Windows.Forms.ComboBox();
        this.cancelBt = new System.Windows.Forms.Button();
        this.helpBt = new System.Windows.Forms.Button();
        this.printBt = new System.Windows.Forms.Button();
        this.groupBox2 = new System.Windows.Forms.GroupBox();
        this.previewBox = new System.Windows.Forms.PrintPreviewControl();
        this.autoScaleCheck = new System.Windows.Forms.CheckBox();
        this.scaleLabel = new System.Windows.Forms.Label();
        this.scaleBar = new System.Windows.Forms.TrackBar();
        this.showPrBt = new System.Windows.Forms.Button();
        this.showPrBtImgList = new System.Windows.Forms.ImageList(this.components);
        this.label2 = new System.Windows.Forms.Label();
        this.groupBox3 = new System.Windows.Forms.GroupBox();
        this.panel2 = new System.Windows.Forms.Panel();
        this.panel3 = new System.Windows.Forms.Panel();
        this.pageSetupBt = new System.Windows.Forms.Button();
        this.groupBox4 = new System.Windows.Forms.GroupBox();
        this.printZoomBox = new System.Windows.Forms.TextBox();
        this.fitToPageCheck = new System.Windows.Forms.CheckBox();
        this.pdBt = new System.Windows.Forms.Button();
        this.PrintOrPreviewCM = new System.Windows.Forms.ContextMenu();
        this.menuItem1 = new System.Windows.Forms.MenuItem();
        this.menuItem2 = new System.Windows.Forms.MenuItem();
        this.groupBox1.SuspendLayout();
        this.groupBox2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.scaleBar)).BeginInit();
        this.groupBox4.SuspendLayout();
        this.SuspendLayout();
        // 
        // groupBox1
        // 
		resources.ApplyResources(this.groupBox1, "groupBox1");
		this.groupBox1.Controls.Add(this.scopeBox);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.TabStop = false;
        // 
        // scopeBox
        // 
		resources.ApplyResources(this.scopeBox, "scopeBox");
		this.scopeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.scopeBox.Items.AddRange(new object[] {
        resources.GetString("scopeBox.Items"),
        resources.GetString("scopeBox.Items1"),
        resources.GetString("scopeBox.Items2")});
        this.scopeBox.Name = "scopeBox";
        this.scopeBox.SelectedIndexChanged += new System.EventHandler(this.scopeBox_SelectedIndexChanged);
        // 
        // cancelBt
        // 
		resources.ApplyResources(this.cancelBt, "cancelBt");
		this.cancelBt.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelBt.Name = "cancelBt";
        this.cancelBt.Click += new System.EventHandler(this.cancelBt_Click);
        // 
        // helpBt
        // 
		resources.ApplyResources(this.helpBt, "helpBt");
		this.helpBt.Name = "helpBt";
        this.helpBt.Click += new System.EventHandler(this.helpBt_Click);
        // 
        // printBt
        // 
		resources.ApplyResources(this.printBt, "printBt");
		this.printBt.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.printBt.Name = "printBt";
        this.printBt.Click += new System.EventHandler(this.printBt_Click);
        // 
        // groupBox2
        // 
		resources.ApplyResources(this.groupBox2, "groupBox2");
		this.groupBox2.Controls.Add(this.previewBox);
        this.groupBox2.Controls.Add(this.autoScaleCheck);
        this.groupBox2.Controls.Add(this.scaleLabel);
        this.groupBox2.Controls.Add(this.scaleBar);
        this.groupBox2.Name = "groupBox2";
        this.groupBox2.TabStop = false;
        // 
        // previewBox
        // 
		resources.ApplyResources(this.previewBox, "previewBox");
		this.previewBox.AutoZoom = false;
        this.previewBox.Name = "previewBox";
        this.previewBox.UseAntiAlias = true;
        this.previewBox.Zoom = 0.3;
        this.previewBox.Invalidated += new System.Windows.Forms.InvalidateEventHandler(this.previewBox_Invalidated);
        // 
        // autoScaleCheck
        // 
		resources.ApplyResources(this.autoScaleCheck, "autoScaleCheck");
		this.autoScaleCheck.Checked = true;
        this.autoScaleCheck.CheckState = System.Windows.Forms.CheckState.Checked;
        this.autoScaleCheck.Name = "autoScaleCheck";
        this.autoScaleCheck.CheckedChanged += new System.EventHandler(this.autoScaleCheck_CheckedChanged);
        // 
        // scaleLabel
        // 
		resources.ApplyResources(this.scaleLabel, "scaleLabel");
		this.scaleLabel.Name = "scaleLabel";
        // 
        // scaleBar
        // 
		resources.ApplyResources(this.scaleBar, "scaleBar");
		this.scaleBar.AutoSize = false;
        this.scaleBar.LargeChange = 4;
        this.scaleBar.Maximum = 4;
        this.scaleBar.Name = "scaleBar";
        this.scaleBar.Orientation = (System.Windows.Forms.Orientation)resources.GetObject("scaleBar.Orientation");
        this.scaleBar.ValueChanged += new System.EventHandler(this.scaleBar_ValueChanged);
        // 
        // showPrBt
        // 
		resources.ApplyResources(this.showPrBt, "showPrBt");
		this.showPrBt.BackColor = System.Drawing.Color.LightBlue;
        this.showPrBt.ImageList = this.showPrBtImgList;
        this.showPrBt.Name = "showPrBt";
        this.showPrBt.Click += new System.EventHandler(this.showPrBt_Click);
        // 
        // showPrBtImgList
        // 
		resources.ApplyResources(this.showPrBtImgList, "showPrBtImgList");
		this.showPrBtImgList.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // label2
        // 
		resources.ApplyResources(this.label2, "label2");
		this.label2.Name = "label2";
        // 
        // groupBox3
        // 
		resources.ApplyResources(this.groupBox3, "groupBox3");
		this.groupBox3.Name = "groupBox3";
        this.groupBox3.TabStop = false;
        // 
        // panel2
        // 
		resources.ApplyResources(this.panel2, "panel2");
		this.panel2.Name = "panel2";
        // 
        // panel3
        // 
		resources.ApplyResources(this.panel3, "panel3");
		this.panel3.Name = "panel3";
        // 
        // pageSetupBt
        // 
		resources.ApplyResources(this.pageSetupBt, "pageSetupBt");
		this.pageSetupBt.Name = "pageSetupBt";
        this.pageSetupBt.Click += new System.EventHandler(this.pageSetupBt_Click);
        // 
        // groupBox4
        // 
		resources.ApplyResources(this.groupBox4, "groupBox4");
		this.groupBox4.Controls.Add(this.printZoomBox);
        this.groupBox4.Controls.Add(this.fitToPageCheck);
        this.groupBox4.Name = "groupBox4";
        this.groupBox4.TabStop = false;
        // 
        // printZoomBox
        // 
        this.printZoomBox.AcceptsReturn = true;
		resources.ApplyResources(this.printZoomBox, "printZoomBox");
		this.printZoomBox.Name = "printZoomBox";
        this.printZoomBox.Validating += new CancelEventHandler(this.printZoomBox_Validating);
        
        // 
        // fitToPageCheck
        // 
		resources.ApplyResources(this.fitToPageCheck, "fitToPageCheck");
		this.fitToPageCheck.Name = "fitToPageCheck";
        this.fitToPageCheck.CheckedChanged += new System.EventHandler(this.fitToPageCheck_CheckedChanged);
        // 
        // pdBt
        // 
		resources.ApplyResources(this.pdBt, "pdBt");
		this.pdBt.ContextMenu = this.PrintOrPreviewCM;
        this.pdBt.Name = "pdBt";
        this.pdBt.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pdBt_MouseUp);
        // 
        // PrintOrPreviewCM
        // 
        this.PrintOrPreviewCM.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
        this.menuItem1,
        this.menuItem2});
        this.PrintOrPreviewCM.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("pdBtCM.RightToLeft");
        // 
        // menuItem1
        // 
		resources.ApplyResources(this.menuItem1, "menuItem1");
		this.menuItem1.Index = 0;
        this.menuItem1.Click += new System.EventHandler(this.PrintPrint_Click);
        // 
        // menuItem2
        // 
		resources.ApplyResources(this.menuItem2, "menuItem2");
		this.menuItem2.Index = 1;
        this.menuItem2.Click += new System.EventHandler(this.PrintPrintDialog_Click);
        // 
        // PrintAuditDialog
        // 
		resources.ApplyResources(this, "$this");
		this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
		this.CancelButton = this.cancelBt;
		this.Controls.Add(this.pdBt);
        this.Controls.Add(this.groupBox4);
        this.Controls.Add(this.showPrBt);
        this.Controls.Add(this.panel3);
        this.Controls.Add(this.panel2);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.groupBox2);
        this.Controls.Add(this.printBt);
        this.Controls.Add(this.helpBt);
        this.Controls.Add(this.cancelBt);
        this.Controls.Add(this.groupBox1);
        this.Controls.Add(this.groupBox3);
        this.Controls.Add(this.pageSetupBt);
        this.KeyPreview = true;
        this.Name = "PrintAuditDialog";
        this.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("$this.RightToLeft");
        this.ShowInTaskbar = false;
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.Resize += new System.EventHandler(this.PrintPreviewDialog_Resize);
        this.groupBox1.ResumeLayout(false);
        this.groupBox2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.scaleBar)).EndInit();
        this.groupBox4.ResumeLayout(false);
        this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Expands: raises the minimum size and restores the last expanded size while resize handling
    /// is suppressed, then fits the preview above the track bar; for example, a group height of
    /// 400, preview top 20 and bar height 45 give 325.
    /// </summary>
    private void Oben() {
        resetInProgress = true;
        groupBox2.Visible = true;
        this.MinimumSize = biggestSize;
        this.Size = normalSize;
        showPrBt.ImageIndex = 0;
        resetInProgress = false;

        int hgt = groupBox2.Height;
        previewBox.Height = hgt - previewBox.Location.Y - scaleBar.Height - 10;
    }

    private void Unten() {
        resetInProgress = true;
        groupBox2.Visible = false;
        showPrBt.ImageIndex = 1;
        resetInProgress = false;
        // These run after the guard is cleared, so the Resize handler clamps them to smallestSize
        // and records minimalSize.
        this.MinimumSize = smallestSize;
        this.Size = minimalSize;
    }

    private void showPrBt_Click(object sender, System.EventArgs e) {
        if(showStageDown()) {
            Unten();
        } else {
            Oben();
        }
    }
    /// <summary>
    /// True while the preview group is visible, meaning the dialog is expanded.
    /// </summary>
    private bool showStageDown() {
        return groupBox2.Visible;
    }


    /// <summary>
    /// Enforces the lower size limit of the current state and remembers the resulting size for that
    /// state. Setting Size here raises Resize again, but the size is then already within the limit.
    /// </summary>
    private void PrintPreviewDialog_Resize( object sender, System.EventArgs e) {
        if( resetInProgress )
            return;

        if(showStageDown()) {
            bool chg = false;
            System.Drawing.Size s = this.Size;
            if (this.Size.Width < biggestSize.Width) {
                s.Width = biggestSize.Width;
                chg = true;
            }
            if (this.Size.Height < biggestSize.Height) {
                s.Height = biggestSize.Height;
                chg = true;
            }
            if(chg) 
                this.Size = s;
            normalSize = this.Size;
        } else {
            bool chg = false;
            System.Drawing.Size s = this.Size;
            if (this.Size.Width < smallestSize.Width) {
                s.Width = smallestSize.Width;
                chg = true;
            }
            if (this.Size.Height < smallestSize.Height) {
                s.Height = smallestSize.Height;
                chg = true;
            }
            if(chg) 
                this.Size = s;
            minimalSize = this.Size;
        }
    }

    private void scaleBar_ValueChanged(object sender, System.EventArgs e) {
        // Unchecking raises autoScaleCheck_CheckedChanged, which also applies the scale; the
        // direct call covers the case where the box was already unchecked.
        autoScaleCheck.Checked = false;
        setPageScale();
    }

    private void helpBt_Click(object sender, System.EventArgs e) {
        // Opens the help topic through the IDE service found by the service provider.
        Elrevia.Together.InternalAPI.IDEInterop.IIdeService ide = 
            Elrevia.Together.OpenAPI3.ServiceProvider.ServiceProvider.Instance.GetService(
                typeof(Elrevia.Together.InternalAPI.IDEInterop.IIdeService)) as Elrevia.Together.InternalAPI.IDEInterop.IIdeService;
        ide.ShowHelpTopicFromKeyword(helpTopic);
    }

    private void pageSetupBt_Click(object sender, System.EventArgs e) {
        // The dialog edits the document's page settings in place; on OK the helper rereads them
        // and the preview is rebuilt.
        PageSetupDialog ofd = new PageSetupDialog();
        ofd.Document = this.previewBox.Document;
        if (ofd.ShowDialog(this) == DialogResult.OK) {
            helper.updateFromPageSettings();
            setAndRecalculate();
            previewBox.InvalidatePreview();
        }
    }

    private void scopeBox_SelectedIndexChanged(object sender, System.EventArgs e) {
        selectionOption = scopeBox.SelectedIndex;
        setAndRecalculate();
        previewBox.InvalidatePreview();
    }

    private void autoScaleCheck_CheckedChanged(object sender, EventArgs e) {
        setPageScale();
    }

    private void fitToPageCheck_CheckedChanged(object sender, EventArgs e) {
        // Fit-to-page replaces the manual zoom, so the box is disabled while it is checked.
        printZoomBox.Enabled = !fitToPageCheck.Checked;    
        setAndRecalculate();
        previewBox.InvalidatePreview();
    }

    private void PrintPreviewDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
        Keys keyCode = e.KeyCode;
        // Marks each key event as handled.
        e.Handled = true;
    }


    /// <summary>
    /// Accepts either '.' or ',' as the decimal mark and clamps the value; for example, "2,5"
    /// becomes 2.5 and is clamped to 1.5. Text that fails to parse restores the current zoom.
    /// e.Cancel is never set, so focus always moves on.
    /// </summary>
    private void printZoomBox_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
        try {
            float newZoom = (float)Convert.ToSingle(delDot(printZoomBox.Text));
            // Don't process change if nothing has change
            if (newZoom == PrintZoom) return;
            PrintZoom = newZoom;
            if (PrintZoom > 1.5f)
                PrintZoom = 1.5f;
            if (PrintZoom < 0.25f)
                PrintZoom = 0.25f;
            printZoomBox.Text = "" + PrintZoom;
            setAndRecalculate();
            previewBox.InvalidatePreview();
        } catch (Exception) {
            printZoomBox.Text = "" + PrintZoom; ;
        }
    }

    private string delDot(string t) {
        // Only the first character of the culture's decimal separator is used. Both marks map to
        // it, so "1,000.5" becomes "1.000.5" (for a '.' culture), fails to parse and is reverted.
        char dotCharFromCurrentCulture = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];
        return t.Replace('.', dotCharFromCurrentCulture).Replace(',', dotCharFromCurrentCulture);
    }

    private void printBt_Click(object sender, System.EventArgs e) {
        // The flag must be set before Print so PreviewBoxPrintPage reports errors as printing
        // errors and passes true to RecalculatePageNumber.
        DialogCloseBecausePrint = true;
        previewBox.Document.Print();
        this.Close();
    }

    /// <summary>
    /// Context menu entry that prints directly, the same as the Print button.
    /// </summary>
    private void PrintPrint_Click(object sender, EventArgs e) {
        DialogCloseBecausePrint = true;
        previewBox.Document.Print();
        this.Close();
    }

    /// <summary>
    /// Lets the user choose a printer first; on OK the page settings are reread and the paginator
    /// is discarded so pages are rebuilt before printing. Cancelling keeps the dialog open.
    /// </summary>
    private void PrintPrintDialog_Click(object sender, EventArgs e) {
        PrintDialog dlg = new PrintDialog();
        dlg.Document = previewBox.Document;
        if (dlg.ShowDialog() == DialogResult.OK) {
            DialogCloseBecausePrint = true;
            helper.updateFromPageSettings();
            setAndRecalculate();
            previewBox.Document.Print();
            this.Close();
        }
    }

    private void pdBt_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
        // Opens the menu at the mouse position on a left button release, so a left click also offers
        // the print and print-dialog choices; a right click uses the assigned context menu.
        if (e.Button == MouseButtons.Left)
            pdBt.ContextMenu.Show(pdBt, new Point(e.X, e.Y));
    }

    private void previewBox_Invalidated(object sender, System.Windows.Forms.InvalidateEventArgs e) {
        // Each preview invalidation activates this form.
        this.Activate();
    }

    /// <summary>
    /// Also reached by Escape, because this button is the form's CancelButton.
    /// </summary>
    private void cancelBt_Click(object sender, System.EventArgs e) {
        this.Dispose();
    }
}
