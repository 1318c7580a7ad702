/*
 * A Windows Forms dialog that shows a question about a message's operation signature and the class
 * its linked object instantiates. It offers create and cancel, plus rename unless createOnly is
 * set. The constructor sets the UI culture and builds the controls from the form's resources. init
 * then loads the icon and the message text, widens the form to fit the text and lays out the
 * buttons. Create and rename both close with DialogResult.OK, and renameButton_Click sets the flag
 * that RenameRequested exposes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Resources;

namespace Elrevia.Together.DiagramInteraction.Properties
{
  /// <summary>
  /// Asks whether to create a missing operation for a message link or rename it instead.
  /// </summary>
  public class CreateOperationDialog : Form
  {
    private Button cancelButton;
    private Button createButton;
    private PictureBox iconPictureBox;
    private string signature;
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Starts false and is set only by the rename button; nothing here resets it, so callers read
    /// it after the dialog closes.
    /// </summary>
    private bool renameRequested = false;
    private Entity link;
    private Label text1Label;
    private Button renameButton;

    public CreateOperationDialog(Entity link, String signature, bool createOnly)
    {
      // Must run before InitializeComponent: ResourceManager picks strings by CurrentUICulture, so
      // the dialog loads the regional culture's resources. The change stays on the thread.
      Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
      this.signature = signature;
      this.link = link;
      InitializeComponent();
      // init must follow InitializeComponent because it resizes and moves controls that method
      // creates.
      init(createOnly);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      ResourceManager resources = new ResourceManager(typeof(CreateOperationDialog));
      cancelButton = new Button();
      createButton = new Button();
      text1Label = new Label();
      iconPictureBox = new PictureBox();
      renameButton = new Button();
      SuspendLayout();
      // 
      // cancelButton
      // 
      cancelButton.AccessibleDescription = resources.GetString("cancelButton.AccessibleDescription");
      cancelButton.AccessibleName = resources.GetString("cancelButton.AccessibleName");
      cancelButton.Anchor = ((AnchorStyles)(resources.GetObject("cancelButton.Anchor")));
      cancelButton.BackgroundImage = ((Image)(resources.GetObject("cancelButton.BackgroundImage")));
      cancelButton.DialogResult = DialogResult.Cancel;
      cancelButton.Dock = ((DockStyle)(resources.GetObject("cancelButton.Dock")));
      cancelButton.Enabled = ((bool)(resources.GetObject("cancelButton.Enabled")));
      cancelButton.FlatStyle = ((FlatStyle)(resources.GetObject("cancelButton.FlatStyle")));
      cancelButton.Font = ((Font)(resources.GetObject("cancelButton.Font")));
      cancelButton.Image = ((Image)(resources.GetObject("cancelButton.Image")));
      cancelButton.ImageAlign = ((ContentAlignment)(resources.GetObject("cancelButton.ImageAlign")));
      cancelButton.ImageIndex = ((int)(resources.GetObject("cancelButton.ImageIndex")));
      cancelButton.ImeMode = ((ImeMode)(resources.GetObject("cancelButton.ImeMode")));
      cancelButton.Location = ((Point)(resources.GetObject("cancelButton.Location")));
      cancelButton.Name = "cancelButton";
      cancelButton.RightToLeft = ((RightToLeft)(resources.GetObject("cancelButton.RightToLeft")));
      cancelButton.Size = ((Size)(resources.GetObject("cancelButton.Size")));
      cancelButton.TabIndex = ((int)(resources.GetObject("cancelButton.TabIndex")));
      cancelButton.Text = resources.GetString("cancelButton.Text");
      cancelButton.TextAlign = ((ContentAlignment)(resources.GetObject("cancelButton.TextAlign")));
      cancelButton.Visible = ((bool)(resources.GetObject("cancelButton.Visible")));
      // 
      // createButton
      // 
      createButton.AccessibleDescription = resources.GetString("createButton.AccessibleDescription");
      createButton.AccessibleName = resources.GetString("createButton.AccessibleName");
      createButton.Anchor = ((AnchorStyles)(resources.GetObject("createButton.Anchor")));
      createButton.BackgroundImage = ((Image)(resources.GetObject("createButton.BackgroundImage")));
      createButton.DialogResult = DialogResult.OK;
      createButton.Dock = ((DockStyle)(resources.GetObject("createButton.Dock")));
      createButton.Enabled = ((bool)(resources.GetObject("createButton.Enabled")));
      createButton.FlatStyle = ((FlatStyle)(resources.GetObject("createButton.FlatStyle")));
      createButton.Font = ((Font)(resources.GetObject("createButton.Font")));
      createButton.Image = ((Image)(resources.GetObject("createButton.Image")));
      createButton.ImageAlign = ((ContentAlignment)(resources.GetObject("createButton.ImageAlign")));
      createButton.ImageIndex = ((int)(resources.GetObject("createButton.ImageIndex")));
      createButton.ImeMode = ((ImeMode)(resources.GetObject("createButton.ImeMode")));
      createButton.Location = ((Point)(resources.GetObject("createButton.Location")));
      createButton.Name = "createButton";
      createButton.RightToLeft = ((RightToLeft)(resources.GetObject("createButton.RightToLeft")));
      createButton.Size = ((Size)(resources.GetObject("createButton.Size")));
      createButton.TabIndex = ((int)(resources.GetObject("createButton.TabIndex")));
      createButton.Text = resources.GetString("createButton.Text");
      createButton.TextAlign = ((ContentAlignment)(resources.GetObject("createButton.TextAlign")));
      createButton.Visible = ((bool)(resources.GetObject("createButton.Visible")));
      // 
      // text1Label
      // 
      text1Label.AccessibleDescription = resources.GetString("text1Label.AccessibleDescription");
      text1Label.AccessibleName = resources.GetString("text1Label.AccessibleName");
      text1Label.Anchor = ((AnchorStyles)(resources.GetObject("text1Label.Anchor")));
      text1Label.AutoSize = ((bool)(resources.GetObject("text1Label.AutoSize")));
      text1Label.Dock = ((DockStyle)(resources.GetObject("text1Label.Dock")));
      text1Label.Enabled = ((bool)(resources.GetObject("text1Label.Enabled")));
      text1Label.Font = ((Font)(resources.GetObject("text1Label.Font")));
      text1Label.Image = ((Image)(resources.GetObject("text1Label.Image")));
      text1Label.ImageAlign = ((ContentAlignment)(resources.GetObject("text1Label.ImageAlign")));
      text1Label.ImageIndex = ((int)(resources.GetObject("text1Label.ImageIndex")));
      text1Label.ImeMode = ((ImeMode)(resources.GetObject("text1Label.ImeMode")));
      text1Label.Location = ((Point)(resources.GetObject("text1Label.Location")));
      text1Label.Name = "text1Label";
      text1Label.RightToLeft = ((RightToLeft)(resources.GetObject("text1Label.RightToLeft")));
      text1Label.Size = ((Size)(resources.GetObject("text1Label.Size")));
      text1Label.TabIndex = ((int)(resources.GetObject("text1Label.TabIndex")));
      text1Label.Text = resources.GetString("text1Label.Text");
      text1Label.TextAlign = ((ContentAlignment)(resources.GetObject("text1Label.TextAlign")));
      text1Label.Visible = ((bool)(resources.GetObject("text1Label.Visible")));
      // 
      // iconPictureBox
      // 
      iconPictureBox.AccessibleDescription = resources.GetString("iconPictureBox.AccessibleDescription");
      iconPictureBox.AccessibleName = resources.GetString("iconPictureBox.AccessibleName");
      iconPictureBox.Anchor = ((AnchorStyles)(resources.GetObject("iconPictureBox.Anchor")));
      iconPictureBox.BackgroundImage = ((Image)(resources.GetObject("iconPictureBox.BackgroundImage")));
      iconPictureBox.Dock = ((DockStyle)(resources.GetObject("iconPictureBox.Dock")));
      iconPictureBox.Enabled = ((bool)(resources.GetObject("iconPictureBox.Enabled")));
      iconPictureBox.Font = ((Font)(resources.GetObject("iconPictureBox.Font")));
      iconPictureBox.Image = ((Image)(resources.GetObject("iconPictureBox.Image")));
      iconPictureBox.ImeMode = ((ImeMode)(resources.GetObject("iconPictureBox.ImeMode")));
      iconPictureBox.Location = ((Point)(resources.GetObject("iconPictureBox.Location")));
      iconPictureBox.Name = "iconPictureBox";
      iconPictureBox.RightToLeft = ((RightToLeft)(resources.GetObject("iconPictureBox.RightToLeft")));
      iconPictureBox.Size = ((Size)(resources.GetObject("iconPictureBox.Size")));
      iconPictureBox.SizeMode = ((PictureBoxSizeMode)(resources.GetObject("iconPictureBox.SizeMode")));
      iconPictureBox.TabIndex = ((int)(resources.GetObject("iconPictureBox.TabIndex")));
      iconPictureBox.TabStop = false;
      iconPictureBox.Text = resources.GetString("iconPictureBox.Text");
      iconPictureBox.Visible = ((bool)(resources.GetObject("iconPictureBox.Visible")));
      // 
      // renameButton
      // 
      renameButton.AccessibleDescription = resources.GetString("renameButton.AccessibleDescription");
      renameButton.AccessibleName = resources.GetString("renameButton.AccessibleName");
      renameButton.Anchor = ((AnchorStyles)(resources.GetObject("renameButton.Anchor")));
      renameButton.BackgroundImage = ((Image)(resources.GetObject("renameButton.BackgroundImage")));
      renameButton.DialogResult = DialogResult.OK;
      renameButton.Dock = ((DockStyle)(resources.GetObject("renameButton.Dock")));
      renameButton.Enabled = ((bool)(resources.GetObject("renameButton.Enabled")));
      renameButton.FlatStyle = ((FlatStyle)(resources.GetObject("renameButton.FlatStyle")));
      renameButton.Font = ((Font)(resources.GetObject("renameButton.Font")));
      renameButton.Image = ((Image)(resources.GetObject("renameButton.Image")));
      renameButton.ImageAlign = ((ContentAlignment)(resources.GetObject("renameButton.ImageAlign")));
      renameButton.ImageIndex = ((int)(resources.GetObject("renameButton.ImageIndex")));
      renameButton.ImeMode = ((ImeMode)(resources.GetObject("renameButton.ImeMode")));
      renameButton.Location = ((Point)(resources.GetObject("renameButton.Location")));
      renameButton.Name = "renameButton";
      renameButton.RightToLeft = ((RightToLeft)(resources.GetObject("renameButton.RightToLeft")));
      renameButton.Size = ((Size)(resources.GetObject("renameButton.Size")));
      renameButton.TabIndex = ((int)(resources.GetObject("renameButton.TabIndex")));
      renameButton.Text = resources.GetString("renameButton.Text");
      renameButton.TextAlign = ((ContentAlignment)(resources.GetObject("renameButton.TextAlign")));
      renameButton.Visible = ((bool)(resources.GetObject("renameButton.Visible")));
      renameButton.Click += new EventHandler(this.renameButton_Click);
      // 
      // CreateOperationDialog
      // 
      AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      AccessibleName = resources.GetString("$this.AccessibleName");
      AutoScaleBaseSize = ((Size)(resources.GetObject("$this.AutoScaleBaseSize")));
      AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      AutoScrollMargin = ((Size)(resources.GetObject("$this.AutoScrollMargin")));
      AutoScrollMinSize = ((Size)(resources.GetObject("$this.AutoScrollMinSize")));
      BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
      ClientSize = ((Size)(resources.GetObject("$this.ClientSize")));
      Controls.Add(text1Label);
      Controls.Add(renameButton);
      Controls.Add(iconPictureBox);
      Controls.Add(createButton);
      Controls.Add(cancelButton);
      Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      Font = ((Font)(resources.GetObject("$this.Font")));
      FormBorderStyle = FormBorderStyle.FixedSingle;
      Icon = ((Icon)(resources.GetObject("$this.Icon")));
      ImeMode = ((ImeMode)(resources.GetObject("$this.ImeMode")));
      Location = ((Point)(resources.GetObject("$this.Location")));
      MaximizeBox = false;
      MaximumSize = ((Size)(resources.GetObject("$this.MaximumSize")));
      MinimizeBox = false;
      MinimumSize = ((Size)(resources.GetObject("$this.MinimumSize")));
      Name = "CreateOperationDialog";
      RightToLeft = ((RightToLeft)(resources.GetObject("$this.RightToLeft")));
      StartPosition = ((FormStartPosition)(resources.GetObject("$this.StartPosition")));
      Text = resources.GetString("$this.Text");
      ResumeLayout(false);
    }

    private void init(bool createOnly)
    {
      IResProvider provider = ResourcesAccess.ResManager.CallerResourceProvider();
      this.iconPictureBox.Image = (Image)provider.GetBitmap("icon_question");

      link.getPropertyValue("Operation");
      Entity linkedObject = MethodSignatureRegex.FindLinkedObject(link);
      // When no linked object is found, the class part of the message is empty.
      string opParent = linkedObject == null ? "" : (string)linkedObject.getPropertyValue("Instantiates");
      string format = provider.GetString("CreateOperationDialog.Format1");
      // The format receives the signature as its first argument and the instantiated class as its
      // second.
      string text1 = String.Format(format, signature, opParent);
      int deltaWidth;
      int deltaHeight;
      measureText(new String[] {text1}, out deltaWidth, out deltaHeight);
      // The dialog only grows to fit the message; it never shrinks.
      if (deltaWidth > 0)
      {
        Width = Width + deltaWidth;
      }
      text1Label.Text = text1;

      if (createOnly)
      {
        // Create-only mode replaces the resource title with a caption taken from the provider.
        Text = provider.GetString("CreateOperationDialog.Caption");
        renameButton.Visible = false;
        // Two buttons 4px apart around the centre: Width 300 and button width 75 give create.Left
        // 73 and cancel.Left 152.
        createButton.Left = Width / 2 - createButton.Width - 2;
        cancelButton.Left = Width / 2 + 2;
      }
      else
      {
        renameButton.Visible = true;
        // Rename is centred, with create and cancel 4px either side of it.
        createButton.Left = Width / 2 - renameButton.Width / 2 - createButton.Width - 4;
        renameButton.Left = Width / 2 - renameButton.Width / 2;
        cancelButton.Left = Width / 2 + renameButton.Width / 2 + 4;
      }
    }

    /**
     * Indicates that dialog is closed because of renaming requested
     */
    public bool RenameRequested
    {
      get { return renameRequested; }
    }

    /// <summary>
    /// Rename also closes with DialogResult.OK, so callers tell it apart from create only through
    /// RenameRequested.
    /// </summary>
    private void renameButton_Click(Object sender, EventArgs e)
    {
      renameRequested = true;
    }

    /// <summary>
    /// Longest by character count, first one on ties; null for an empty array or only empty
    /// strings.
    /// </summary>
    private String getMaxLengthString(String[] text)
    {
      String result = null;
      int maxLength = 0;
      for (int i = 0; i < text.Length; i++)
      {
        if (text[i].Length > maxLength)
        {
          result = text[i];
          maxLength = text[i].Length;
        }
      }
      return result;
    }

    private void measureText(String[] text, out int deltaWidth, out int deltaHeight)
    {
      // Reading Handle forces the window handle to exist, so measuring works before the form is
      // shown; the Graphics is disposed right after use.
      Graphics graph = Graphics.FromHwnd(Handle);
      graph.PageUnit = GraphicsUnit.Pixel;

      String maxLengthString = getMaxLengthString(text);
      // Measured in pixels with the label's font, so the result compares directly with the form
      // and label sizes.
      Size maxSize = graph.MeasureString(maxLengthString, text1Label.Font).ToSize();
      graph.Dispose();

      // Room runs from the label's left edge to the form edge less 16px: Width 400, Left 60 and
      // text 380px wide give 56.
      deltaWidth = maxSize.Width - (Width - text1Label.Left - 16);
      // Positive when the measured text is taller than the label's current height.
      deltaHeight = maxSize.Height - text1Label.Height;
    }
  }
}
