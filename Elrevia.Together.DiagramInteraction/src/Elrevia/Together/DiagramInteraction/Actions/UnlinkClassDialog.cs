/*
 * Shows a modal question dialog whose controls come from localized resources and whose size and
 * layout are then adjusted to fit a message's sequence number, operation and class text. The
 * constructor stores the message and the cancelable flag, builds the designer layout, then runs
 * the custom step that measures the longest text and shifts controls down. Once the dialog closes,
 * callers read SaveTextRequested and ApplyForAllMessages to learn what the user picked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Elrevia.Together.Diagram.Basics.Diagram;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Elements.EndPoints;
using Elrevia.Together.OpenAPI3.Actions.Model;

namespace Elrevia.Together.DiagramInteraction.Actions
{
    /// <summary>
    /// Two buttons close the dialog with DialogResult.OK, unlink and save-text, and cancelButton
    /// closes it with Cancel. cancelButton is also the form's CancelButton.
    /// </summary>
    public class UnlinkClassDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.PictureBox iconPictureBox;
        private System.Windows.Forms.Label text2Label;
        private System.Windows.Forms.Label text1Label;
        private System.Windows.Forms.Button unlinkButton;
        private System.Windows.Forms.Button cancelButton;
        /// <summary>
        /// The code here never sets this box. Only the user changes it, and ApplyForAllMessages
        /// reads it back whichever button closed the dialog.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox1;

        private Entity myLink;
        /// <summary>
        /// Set only by the save-text button's click handler. That button and the unlink button both
        /// return DialogResult.OK, so this flag is the only way to tell them apart.
        /// </summary>
        private bool mySaveTextRequested;
        /// <summary>
        /// When true, the cancel button is shown and three buttons are centered. When false, the
        /// control box is removed, cancel is hidden, and unlink and save-text sit 2 px either side
        /// of the center.
        /// </summary>
        private bool myCancelable;
        private System.Windows.Forms.Button saveTextButton;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Changing the UI culture affects the whole calling thread. The change is never undone, so
        /// it stays in effect after this dialog is gone.
        /// </summary>
        public UnlinkClassDialog(Entity link, bool cancelable)
        {
            // The UI culture is set to the current culture before InitializeComponent, so resource
            // lookups follow it.
            System.Threading.Thread.CurrentThread.CurrentUICulture
                = System.Threading.Thread.CurrentThread.CurrentCulture;
            this.myLink = link;
            this.myCancelable = cancelable;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // This must run after InitializeComponent because it moves controls created there and
            // reads myLink.
            CustomInitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }	
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UnlinkClassDialog));
            this.iconPictureBox = new System.Windows.Forms.PictureBox();
            this.text2Label = new System.Windows.Forms.Label();
            this.text1Label = new System.Windows.Forms.Label();
            this.saveTextButton = new System.Windows.Forms.Button();
            this.unlinkButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // iconPictureBox
            // 
            this.iconPictureBox.AccessibleDescription = resources.GetString("iconPictureBox.AccessibleDescription");
            this.iconPictureBox.AccessibleName = resources.GetString("iconPictureBox.AccessibleName");
            this.iconPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("iconPictureBox.Anchor")));
            this.iconPictureBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("iconPictureBox.BackgroundImage")));
            this.iconPictureBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("iconPictureBox.Dock")));
            this.iconPictureBox.Enabled = ((bool)(resources.GetObject("iconPictureBox.Enabled")));
            this.iconPictureBox.Font = ((System.Drawing.Font)(resources.GetObject("iconPictureBox.Font")));
            this.iconPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("iconPictureBox.Image")));
            this.iconPictureBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("iconPictureBox.ImeMode")));
            this.iconPictureBox.Location = ((System.Drawing.Point)(resources.GetObject("iconPictureBox.Location")));
            this.iconPictureBox.Name = "iconPictureBox";
            this.iconPictureBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("iconPictureBox.RightToLeft")));
            this.iconPictureBox.Size = ((System.Drawing.Size)(resources.GetObject("iconPictureBox.Size")));
            this.iconPictureBox.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("iconPictureBox.SizeMode")));
            this.iconPictureBox.TabIndex = ((int)(resources.GetObject("iconPictureBox.TabIndex")));
            this.iconPictureBox.TabStop = false;
            this.iconPictureBox.Text = resources.GetString("iconPictureBox.Text");
            this.iconPictureBox.Visible = ((bool)(resources.GetObject("iconPictureBox.Visible")));
            // 
            // text2Label
            // 
            this.text2Label.AccessibleDescription = resources.GetString("text2Label.AccessibleDescription");
            this.text2Label.AccessibleName = resources.GetString("text2Label.AccessibleName");
            this.text2Label.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("text2Label.Anchor")));
            this.text2Label.AutoSize = ((bool)(resources.GetObject("text2Label.AutoSize")));
            this.text2Label.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("text2Label.Dock")));
            this.text2Label.Enabled = ((bool)(resources.GetObject("text2Label.Enabled")));
            this.text2Label.Font = ((System.Drawing.Font)(resources.GetObject("text2Label.Font")));
            this.text2Label.Image = ((System.Drawing.Image)(resources.GetObject("text2Label.Image")));
            this.text2Label.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("text2Label.ImageAlign")));
            this.text2Label.ImageIndex = ((int)(resources.GetObject("text2Label.ImageIndex")));
            this.text2Label.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("text2Label.ImeMode")));
            this.text2Label.Location = ((System.Drawing.Point)(resources.GetObject("text2Label.Location")));
            this.text2Label.Name = "text2Label";
            this.text2Label.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("text2Label.RightToLeft")));
            this.text2Label.Size = ((System.Drawing.Size)(resources.GetObject("text2Label.Size")));
            this.text2Label.TabIndex = ((int)(resources.GetObject("text2Label.TabIndex")));
            this.text2Label.Text = resources.GetString("text2Label.Text");
            this.text2Label.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("text2Label.TextAlign")));
            this.text2Label.Visible = ((bool)(resources.GetObject("text2Label.Visible")));
            // 
            // text1Label
            // 
            this.text1Label.AccessibleDescription = resources.GetString("text1Label.AccessibleDescription");
            this.text1Label.AccessibleName = resources.GetString("text1Label.AccessibleName");
            this.text1Label.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("text1Label.Anchor")));
            this.text1Label.AutoSize = ((bool)(resources.GetObject("text1Label.AutoSize")));
            this.text1Label.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("text1Label.Dock")));
            this.text1Label.Enabled = ((bool)(resources.GetObject("text1Label.Enabled")));
            this.text1Label.Font = ((System.Drawing.Font)(resources.GetObject("text1Label.Font")));
            this.text1Label.Image = ((System.Drawing.Image)(resources.GetObject("text1Label.Image")));
            this.text1Label.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("text1Label.ImageAlign")));
            this.text1Label.ImageIndex = ((int)(resources.GetObject("text1Label.ImageIndex")));
            this.text1Label.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("text1Label.ImeMode")));
            this.text1Label.Location = ((System.Drawing.Point)(resources.GetObject("text1Label.Location")));
            this.text1Label.Name = "text1Label";
            this.text1Label.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("text1Label.RightToLeft")));
            this.text1Label.Size = ((System.Drawing.Size)(resources.GetObject("text1Label.Size")));
            this.text1Label.TabIndex = ((int)(resources.GetObject("text1Label.TabIndex")));
            this.text1Label.Text = resources.GetString("text1Label.Text");
            this.text1Label.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("text1Label.TextAlign")));
            this.text1Label.Visible = ((bool)(resources.GetObject("text1Label.Visible")));
            // 
            // saveTextButton
            // 
            this.saveTextButton.AccessibleDescription = resources.GetString("saveTextButton.AccessibleDescription");
            this.saveTextButton.AccessibleName = resources.GetString("saveTextButton.AccessibleName");
            this.saveTextButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("saveTextButton.Anchor")));
            this.saveTextButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("saveTextButton.BackgroundImage")));
            this.saveTextButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.saveTextButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("saveTextButton.Dock")));
            this.saveTextButton.Enabled = ((bool)(resources.GetObject("saveTextButton.Enabled")));
            this.saveTextButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("saveTextButton.FlatStyle")));
            this.saveTextButton.Font = ((System.Drawing.Font)(resources.GetObject("saveTextButton.Font")));
            this.saveTextButton.Image = ((System.Drawing.Image)(resources.GetObject("saveTextButton.Image")));
            this.saveTextButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("saveTextButton.ImageAlign")));
            this.saveTextButton.ImageIndex = ((int)(resources.GetObject("saveTextButton.ImageIndex")));
            this.saveTextButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("saveTextButton.ImeMode")));
            this.saveTextButton.Location = ((System.Drawing.Point)(resources.GetObject("saveTextButton.Location")));
            this.saveTextButton.Name = "saveTextButton";
            this.saveTextButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("saveTextButton.RightToLeft")));
            this.saveTextButton.Size = ((System.Drawing.Size)(resources.GetObject("saveTextButton.Size")));
            this.saveTextButton.TabIndex = ((int)(resources.GetObject("saveTextButton.TabIndex")));
            this.saveTextButton.Text = resources.GetString("saveTextButton.Text");
            this.saveTextButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("saveTextButton.TextAlign")));
            this.saveTextButton.Visible = ((bool)(resources.GetObject("saveTextButton.Visible")));
            this.saveTextButton.Click += new System.EventHandler(this.saveTextButton_Click);
            // 
            // unlinkButton
            // 
            this.unlinkButton.AccessibleDescription = resources.GetString("unlinkButton.AccessibleDescription");
            this.unlinkButton.AccessibleName = resources.GetString("unlinkButton.AccessibleName");
            this.unlinkButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("unlinkButton.Anchor")));
            this.unlinkButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("unlinkButton.BackgroundImage")));
            this.unlinkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.unlinkButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("unlinkButton.Dock")));
            this.unlinkButton.Enabled = ((bool)(resources.GetObject("unlinkButton.Enabled")));
            this.unlinkButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("unlinkButton.FlatStyle")));
            this.unlinkButton.Font = ((System.Drawing.Font)(resources.GetObject("unlinkButton.Font")));
            this.unlinkButton.Image = ((System.Drawing.Image)(resources.GetObject("unlinkButton.Image")));
            this.unlinkButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("unlinkButton.ImageAlign")));
            this.unlinkButton.ImageIndex = ((int)(resources.GetObject("unlinkButton.ImageIndex")));
            this.unlinkButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("unlinkButton.ImeMode")));
            this.unlinkButton.Location = ((System.Drawing.Point)(resources.GetObject("unlinkButton.Location")));
            this.unlinkButton.Name = "unlinkButton";
            this.unlinkButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("unlinkButton.RightToLeft")));
            this.unlinkButton.Size = ((System.Drawing.Size)(resources.GetObject("unlinkButton.Size")));
            this.unlinkButton.TabIndex = ((int)(resources.GetObject("unlinkButton.TabIndex")));
            this.unlinkButton.Text = resources.GetString("unlinkButton.Text");
            this.unlinkButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("unlinkButton.TextAlign")));
            this.unlinkButton.Visible = ((bool)(resources.GetObject("unlinkButton.Visible")));
            // 
            // cancelButton
            // 
            this.cancelButton.AccessibleDescription = resources.GetString("cancelButton.AccessibleDescription");
            this.cancelButton.AccessibleName = resources.GetString("cancelButton.AccessibleName");
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cancelButton.Anchor")));
            this.cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.BackgroundImage")));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cancelButton.Dock")));
            this.cancelButton.Enabled = ((bool)(resources.GetObject("cancelButton.Enabled")));
            this.cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cancelButton.FlatStyle")));
            this.cancelButton.Font = ((System.Drawing.Font)(resources.GetObject("cancelButton.Font")));
            this.cancelButton.Image = ((System.Drawing.Image)(resources.GetObject("cancelButton.Image")));
            this.cancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cancelButton.ImageAlign")));
            this.cancelButton.ImageIndex = ((int)(resources.GetObject("cancelButton.ImageIndex")));
            this.cancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cancelButton.ImeMode")));
            this.cancelButton.Location = ((System.Drawing.Point)(resources.GetObject("cancelButton.Location")));
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cancelButton.RightToLeft")));
            this.cancelButton.Size = ((System.Drawing.Size)(resources.GetObject("cancelButton.Size")));
            this.cancelButton.TabIndex = ((int)(resources.GetObject("cancelButton.TabIndex")));
            this.cancelButton.Text = resources.GetString("cancelButton.Text");
            this.cancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cancelButton.TextAlign")));
            this.cancelButton.Visible = ((bool)(resources.GetObject("cancelButton.Visible")));
            // 
            // checkBox1
            // 
            this.checkBox1.AccessibleDescription = resources.GetString("checkBox1.AccessibleDescription");
            this.checkBox1.AccessibleName = resources.GetString("checkBox1.AccessibleName");
            this.checkBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBox1.Anchor")));
            this.checkBox1.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBox1.Appearance")));
            this.checkBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBox1.BackgroundImage")));
            this.checkBox1.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBox1.CheckAlign")));
            this.checkBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBox1.Dock")));
            this.checkBox1.Enabled = ((bool)(resources.GetObject("checkBox1.Enabled")));
            this.checkBox1.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBox1.FlatStyle")));
            this.checkBox1.Font = ((System.Drawing.Font)(resources.GetObject("checkBox1.Font")));
            this.checkBox1.Image = ((System.Drawing.Image)(resources.GetObject("checkBox1.Image")));
            this.checkBox1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBox1.ImageAlign")));
            this.checkBox1.ImageIndex = ((int)(resources.GetObject("checkBox1.ImageIndex")));
            this.checkBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBox1.ImeMode")));
            this.checkBox1.Location = ((System.Drawing.Point)(resources.GetObject("checkBox1.Location")));
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBox1.RightToLeft")));
            this.checkBox1.Size = ((System.Drawing.Size)(resources.GetObject("checkBox1.Size")));
            this.checkBox1.TabIndex = ((int)(resources.GetObject("checkBox1.TabIndex")));
            this.checkBox1.Text = resources.GetString("checkBox1.Text");
            this.checkBox1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBox1.TextAlign")));
            this.checkBox1.Visible = ((bool)(resources.GetObject("checkBox1.Visible")));
            // 
            // UnlinkClassDialog
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.cancelButton;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.saveTextButton);
            this.Controls.Add(this.unlinkButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.text2Label);
            this.Controls.Add(this.text1Label);
            this.Controls.Add(this.iconPictureBox);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "UnlinkClassDialog";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Each positive dy adds rows of height. When the dialog is cancelable, text2 moves down by
        /// dy, the checkbox by 2dy and the buttons by 3dy. Otherwise text1 is hidden and text2
        /// takes its place, so only 2dy is added. With Width 400 and both buttons 80 wide, the
        /// three buttons start at 76, 160 and 244.
        /// </summary>
        private void CustomInitializeComponent()
        {
            IResProvider resProvider = ResourcesAccess.ResManager.CallerResourceProvider();
            this.iconPictureBox.Image = resProvider.GetBitmap("icon_question");
            String operation = myLink.getPropertyValue("@Operation");
            string sequenceNumber = "";
            IDiagramDrawing diagram = DiagramDrawingManagerAccess.Manager.ActiveDiagram;
            if (diagram != null)
            {
                Element reference
                    = diagram.DiagramReference.FindReferenceForOrigin(myLink);
                if (reference != null)
                {
                    sequenceNumber
                        = reference.getPropertyValue("@SequenceNumber");
                }
            }
            String opClass = myLink.getPropertyValue("@OperationClass");
            String bigText = resProvider.
                GetString("UnlinkClassDialog.Text1");
            string format = resProvider.GetString("UnlinkClassDialog.Format2");
            string text1 = String.Format(format, sequenceNumber, operation, opClass);
            int dx, dy;
            CalculateDeltas(new string[2] { bigText, text1}, out dx, out dy);
            if (dx > 0)
                this.Width += dx;
            if (dy > 0)
            {
                if (myCancelable)
                {
                    this.Height += 3 * dy;
                    this.text2Label.Top += dy;
                    this.checkBox1.Top += 2 * dy;
                    this.unlinkButton.Top += 3 * dy;
                    this.saveTextButton.Top += 3 * dy;
                    this.cancelButton.Top += 3 * dy;
                }
                else
                {
                    this.Height += 2 * dy;
                    this.text1Label.Visible = false;
                    this.text2Label.Top = this.text1Label.Top;
                    this.checkBox1.Top += dy;
                    this.unlinkButton.Top += 2 * dy;
                    this.saveTextButton.Top += 2 * dy;
                    this.cancelButton.Top += 2 * dy;
                }
            }
            if (myCancelable)
            {
                this.cancelButton.Visible = true;
                this.unlinkButton.Left = this.Width / 2 
                    - this.saveTextButton.Width / 2 
                    - this.unlinkButton.Width
                    - 4;
                this.saveTextButton.Left = this.Width / 2
                    - this.saveTextButton.Width / 2;
                this.cancelButton.Left = this.Width / 2
                    + this.saveTextButton.Width / 2
                    + 4;
            }
            else
            {
                this.ControlBox = false;
                this.cancelButton.Visible = false;
                this.unlinkButton.Left = this.Width / 2
                    - this.unlinkButton.Width
                    - 2;
                this.saveTextButton.Left = this.Width / 2
                    + 2;
            }
            this.text1Label.Text = bigText;
            this.text2Label.Text = text1;

        }
        /// <summary>
        /// This is false after unlink, cancel or closing the window. Callers need both DialogResult
        /// and this flag to tell unlink from save-text.
        /// </summary>
        public bool SaveTextRequested
        {
            get
            {
                return this.mySaveTextRequested;
            }
        }

        public bool ApplyForAllMessages
        {
            get
            {
                return this.checkBox1.Checked;
            }
        }

        /// <summary>
        /// Returns the first string of greatest length, or null when every string is empty.
        /// </summary>
        private String GetLongestString(string[] strings)
        {
            String result = null;
            int maxLength = 0;
            for (int i = 0; i < strings.Length; i++)
            {
                // The strict comparison keeps the earlier string on a tie. For two strings of
                // length 5, the first one wins. Every element must be non-null, because Length is
                // read directly.
                if (strings[i].Length > maxLength)
                {
                    result = strings[i];
                    maxLength = strings[i].Length;
                }
            }
            return result;
        }

        /// <summary>
        /// dx is how far the measured text overruns the width to the right of text1Label, less a 16
        /// px margin. For example, text 420 px wide, Width 400 and Left 20 give dx 56. Callers
        /// ignore values of zero or less.
        /// </summary>
        private void CalculateDeltas(string[] strings, out int dx, out int dy)
        {
            // Reading Handle creates the form's window if it does not exist yet. The text is then
            // measured on this form's own device context.
            Graphics graphics = Graphics.FromHwnd(this.Handle);
            graphics.PageUnit = GraphicsUnit.Pixel;
            String s = this.GetLongestString(strings);
            // MeasureString without a layout width breaks lines only at newlines. The returned
            // size is the unwrapped extent of the text.
            Size size = graphics.MeasureString(s, text1Label.Font).ToSize();
            dx = size.Width - (this.Width - text1Label.Left - 16);
            // For example, text 26 px tall against a 13 px label gives dy 13. A single-line text
            // that fits gives zero or less, and the caller ignores that.
            dy = size.Height - text1Label.Height;
            graphics.Dispose();
        }

        private void saveTextButton_Click(object sender, System.EventArgs e)
        {
            // Nothing here resets the flag. Once the button has been clicked, this instance keeps
            // reporting true.
            this.mySaveTextRequested = true;
        }
    }
}
