/*
 * Modal dialog that lists the calls of a MethodSelection in a data grid, with OK, Cancel and Help
 * buttons. The constructor builds the controls, fills the grid through TableStyleBuilder and
 * passes the progress on to it, then scales the columns. ResizeColumns reads TableStyles[0], so it
 * must run after FillGrid. OK accepts the selection before ShowDialog reports OK to the caller.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

internal
class ExpertDialog : Form
{
  private DataGrid dataGrid;
  private Panel buttonPanel;
  private Button okButton;
  private Button cancelButton;
  private Button helpButton;
  private MethodSelection selection;
  private Container components = null;
  internal ExpertDialog(MethodSelection methodSelection, Elrevia.Together.Sdr.Utils.SdrProgress progress)
  {
    selection = methodSelection;
    this.InitializeComponent();
    this.FillGrid(progress);
    this.ResizeColumns();
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && components != null)
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    dataGrid = new DataGrid();
    buttonPanel = new Panel();
    okButton = new Button();
    cancelButton = new Button();
    helpButton = new Button();
    ((ISupportInitialize)(dataGrid)).BeginInit();
    buttonPanel.SuspendLayout();
    SuspendLayout();
    dataGrid.DataMember = "";
    dataGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    dataGrid.Dock = DockStyle.None;
    dataGrid.HeaderForeColor = SystemColors.ControlText;
    dataGrid.Location = new Point(0, 0);
    dataGrid.Name = "dataGrid1";
    dataGrid.Size = new Size(616, 310);
    dataGrid.TabIndex = 0;
    dataGrid.Resize += new EventHandler(this.OnGridResize);
    dataGrid.TabStop = false;
    buttonPanel.Controls.Add(okButton);
    buttonPanel.Controls.Add(cancelButton);
    buttonPanel.Controls.Add(helpButton);
    buttonPanel.Dock = DockStyle.Bottom;
    buttonPanel.Location = new Point(0, 270);
    buttonPanel.Name = "panel1";
    buttonPanel.Size = new Size(616, 40);
    buttonPanel.TabIndex = 1;
    okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    okButton.DialogResult = DialogResult.OK;
    okButton.Location = new Point(360, 8);
    okButton.Name = "anOkButton";
    okButton.Size = new Size(72, 24);
    okButton.TabIndex = 2;
    okButton.Text = Resources2.GetString2("$expertBtnOk");
    okButton.Click += new EventHandler(this.OnOkClick);
    cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    cancelButton.DialogResult = DialogResult.Cancel;
    cancelButton.Location = new Point(448, 8);
    cancelButton.Name = "aCancelButton";
    cancelButton.Size = new Size(72, 24);
    cancelButton.TabIndex = 1;
    cancelButton.Text = Resources2.GetString2("$expertBtnCancel");
    cancelButton.Click += new EventHandler(this.OnCancelClick);
    helpButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    helpButton.Location = new Point(536, 8);
    helpButton.Name = "aHelpButton";
    helpButton.Size = new Size(72, 24);
    helpButton.TabIndex = 0;
    helpButton.Text = Resources2.GetString2("$expertBtnHelp");
    AcceptButton = okButton;
    AutoScaleBaseSize = new System.Drawing.Size(6, 15);
    CancelButton = cancelButton;
    ClientSize = new System.Drawing.Size(616, 310);
    ControlBox = false;
    Controls.Add(buttonPanel);
    Controls.Add(dataGrid);
    MinimizeBox = false;
    Name = "GsdExpert";
    Text = Resources2.GetString2("$expertTitle");
    ((ISupportInitialize)(dataGrid)).EndInit();
    buttonPanel.ResumeLayout(false);
    ResumeLayout(false);
  }

  private void FillGrid(Elrevia.Together.Sdr.Utils.SdrProgress progress)
  {
    TableStyleBuilder builder = new TableStyleBuilder();
    DataGridTableStyle tableStyle = builder.CreateTableStyle();
    dataGrid.TableStyles.Add(tableStyle);
    dataGrid.DataSource = builder.CreateDataSource(selection, progress);
  }

  private void OnCancelClick(object sender, EventArgs e)
  {
    Close();
    DialogResult = DialogResult.Cancel;
  }

  /// <summary>
  /// AcceptSelection runs inside the handler, so the selection is already updated when ShowDialog
  /// returns OK.
  /// </summary>
  private void OnOkClick(object sender, EventArgs e)
  {
    Close();
    selection.AcceptSelection();
    DialogResult = DialogResult.OK;
  }

  private void OnGridResize(object sender, EventArgs e)
  {
    this.ResizeColumns();
  }

  /// <summary>
  /// Scales each column by the ratio of the available width, which is four pixels less than the
  /// grid, to the current total, and truncates each result. For example, an available width of 500
  /// with columns 100 and 200 gives a scale of 1.667 and widths of 166 and 333. The last column
  /// then becomes 334.
  /// </summary>
  private void ResizeColumns()
  {
    System.Drawing.Size gridSize = dataGrid.Size;
    double availableWidth = gridSize.Width - 4;
    DataGridTableStyle tableStyle = dataGrid.TableStyles[0];
    double totalWidth = 0;
    foreach (DataGridColumnStyle column in tableStyle.GridColumnStyles)
    {
      totalWidth += column.Width;
    }

    if (totalWidth != availableWidth)
    {
      // Starts as the width to fill and is reduced by each truncated column width.
      int remainder = (int) availableWidth;
      double scale = availableWidth / totalWidth;
      int index = 0;
      foreach (DataGridColumnStyle column in tableStyle.GridColumnStyles)
      {
        int width = (int) (column.Width * scale);
        remainder -= width;
        // The last column takes the truncation remainder.
        if (++index == tableStyle.GridColumnStyles.Count)
        {
          width += remainder;
        }

        column.Width = width;
      }
    }
  }
}
