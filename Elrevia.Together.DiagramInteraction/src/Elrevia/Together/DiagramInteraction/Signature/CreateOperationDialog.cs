/*
 * Prompts whether to create an operation for a message signature on the class that the message
 * link instantiates, or to rename an existing one instead. The constructor stores the link and
 * signature, builds the resource-driven layout, then sets the label text, widens the form and
 * centres the buttons. Create and rename both close with OK.
 */
namespace Elrevia.Together.DiagramInteraction.Signature
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Elrevia.Together.DiagramInteraction;

    using Elrevia.Together.DiagramInteraction.Util;

    using Elrevia.Together.OpenAPI3.Diagram;
    using Elrevia.Together.OpenAPI3.Model.Elements;
    using Elrevia.Together.OpenAPI3.Resources;
    using Elrevia.Together.InternalAPI.Util;



    /// <summary>
    /// Asks a modal question and reports the answer through DialogResult plus RenameRequested. The
    /// label text comes from SignatureProcessor for the class that ActionUtil finds behind the
    /// message link. The layout loaded from resources is only a starting point.
    /// CustomInitializeComponent then measures that text with a Graphics built from the form's
    /// handle, so the window handle is created during construction. After that, only the width is
    /// enlarged to fit.
    /// </summary>
    public class CreateOperationDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button createButton;
        private System.Windows.Forms.PictureBox iconPictureBox;
        private System.ComponentModel.Container components = null;
        private string mySignature;
        /// <summary>
        /// Starts false and only the rename button's click handler sets it; nothing in this class
        /// clears it again.
        /// </summary>
        private bool myRenameRequested;
        private Entity myLink;
        private Label text1Label;
        private Button renameButton;

        /// <summary>
        /// With createOnly true, rename is hidden and the caption is replaced from the caller's
        /// resource provider; otherwise three buttons are laid out.
        /// </summary>
        public CreateOperationDialog(Entity link, string signature,bool createOnly)
        {
            // Must run before InitializeComponent so that its ResourceManager lookups resolve
            // against the thread's formatting culture.
            System.Threading.Thread.CurrentThread.CurrentUICulture =  System.Threading.Thread.CurrentThread.CurrentCulture;
            mySignature = signature;
            myLink = link;
            InitializeComponent();
            // Runs last because it moves and resizes controls that InitializeComponent creates.
            CustomInitializeComponent(createOnly);
        }

        protected override void Dispose( bool disposing )
        {
            // Disposing is false on the finalizer path, where managed members such as the
            // container must not be touched.
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CreateOperationDialog));
            this.cancelButton = new System.Windows.Forms.Button();
            this.createButton = new System.Windows.Forms.Button();
            this.text1Label = new System.Windows.Forms.Label();
            this.iconPictureBox = new System.Windows.Forms.PictureBox();
            this.renameButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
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
            // createButton
            // 
            this.createButton.AccessibleDescription = resources.GetString("createButton.AccessibleDescription");
            this.createButton.AccessibleName = resources.GetString("createButton.AccessibleName");
            this.createButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("createButton.Anchor")));
            this.createButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("createButton.BackgroundImage")));
            this.createButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.createButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("createButton.Dock")));
            this.createButton.Enabled = ((bool)(resources.GetObject("createButton.Enabled")));
            this.createButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("createButton.FlatStyle")));
            this.createButton.Font = ((System.Drawing.Font)(resources.GetObject("createButton.Font")));
            this.createButton.Image = ((System.Drawing.Image)(resources.GetObject("createButton.Image")));
            this.createButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("createButton.ImageAlign")));
            this.createButton.ImageIndex = ((int)(resources.GetObject("createButton.ImageIndex")));
            this.createButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("createButton.ImeMode")));
            this.createButton.Location = ((System.Drawing.Point)(resources.GetObject("createButton.Location")));
            this.createButton.Name = "createButton";
            this.createButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("createButton.RightToLeft")));
            this.createButton.Size = ((System.Drawing.Size)(resources.GetObject("createButton.Size")));
            this.createButton.TabIndex = ((int)(resources.GetObject("createButton.TabIndex")));
            this.createButton.Text = resources.GetString("createButton.Text");
            this.createButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("createButton.TextAlign")));
            this.createButton.Visible = ((bool)(resources.GetObject("createButton.Visible")));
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
            // renameButton
            // 
            this.renameButton.AccessibleDescription = resources.GetString("renameButton.AccessibleDescription");
            this.renameButton.AccessibleName = resources.GetString("renameButton.AccessibleName");
            this.renameButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("renameButton.Anchor")));
            this.renameButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("renameButton.BackgroundImage")));
            this.renameButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.renameButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("renameButton.Dock")));
            this.renameButton.Enabled = ((bool)(resources.GetObject("renameButton.Enabled")));
            this.renameButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("renameButton.FlatStyle")));
            this.renameButton.Font = ((System.Drawing.Font)(resources.GetObject("renameButton.Font")));
            this.renameButton.Image = ((System.Drawing.Image)(resources.GetObject("renameButton.Image")));
            this.renameButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("renameButton.ImageAlign")));
            this.renameButton.ImageIndex = ((int)(resources.GetObject("renameButton.ImageIndex")));
            this.renameButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("renameButton.ImeMode")));
            this.renameButton.Location = ((System.Drawing.Point)(resources.GetObject("renameButton.Location")));
            this.renameButton.Name = "renameButton";
            this.renameButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("renameButton.RightToLeft")));
            this.renameButton.Size = ((System.Drawing.Size)(resources.GetObject("renameButton.Size")));
            this.renameButton.TabIndex = ((int)(resources.GetObject("renameButton.TabIndex")));
            this.renameButton.Text = resources.GetString("renameButton.Text");
            this.renameButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("renameButton.TextAlign")));
            this.renameButton.Visible = ((bool)(resources.GetObject("renameButton.Visible")));
            this.renameButton.Click += new System.EventHandler(this.renameButton_Click);
            // 
            // CreateOperationDialog
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.text1Label);
            this.Controls.Add(this.renameButton);
            this.Controls.Add(this.iconPictureBox);
            this.Controls.Add(this.createButton);
            this.Controls.Add(this.cancelButton);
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
            this.Name = "CreateOperationDialog";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Grows the form by any text overflow, then centres the buttons on the midpoint; e.g.
        /// width 300 with 75-pixel buttons puts create at 73 and cancel at 152, or create 34,
        /// rename 113, cancel 191.
        /// </summary>
        private void CustomInitializeComponent(bool createOnly)
        {
            IResProvider provider = ResourcesAccess.ResManager.CallerResourceProvider();
            this.iconPictureBox.Image = (System.Drawing.Image)provider.GetBitmap("icon_question");
            Entity instantiatedClass = ActionUtil.GetInstantiatedClassForMessageLink(myLink);
            string info = SignatureProcessor.Instance.GetCreateOperationLabel(mySignature, instantiatedClass);

            int dx, dy;
            string[] labels = { info };
            CalculateDeltas(labels, out dx, out dy);
            if (dx > 0)
            {
                this.Width += dx;
            }
            this.text1Label.Text = info;

            if (createOnly)
            {
                this.Text = provider.GetString("CreateOperationDialog.Caption");
                this.renameButton.Visible = false;
                this.createButton.Left = this.Width / 2 - this.createButton.Width - 2;
                this.cancelButton.Left = this.Width / 2 + 2;
            }
            else
            {
                this.renameButton.Visible = true;
                this.createButton.Left = this.Width / 2 - this.renameButton.Width/2 - this.createButton.Width- 4;
                this.renameButton.Left = this.Width / 2 - this.renameButton.Width / 2;
                this.cancelButton.Left = this.Width / 2 + this.renameButton.Width / 2 + 4;
            }

        }

        /// <summary>
        /// Lets callers tell rename from create, since both buttons return OK.
        /// </summary>
        public bool RenameRequested
        {
            get { return myRenameRequested; }
        }

        private void renameButton_Click(object sender, System.EventArgs e)
        {
            // The Click event runs before the form closes with the button's OK result, so the flag
            // is set by the time ShowDialog returns.
            myRenameRequested = true;
        }

        private string GetLongestString(string[] strings)
        {
            // Ties keep the earlier string; an empty array yields null.
            string result = null;
            int len = 0;
            for (int i = 0; i < strings.Length; i++)
            {
                if (strings[i].Length > len)
                {
                    result = strings[i];
                    len = strings[i].Length;
                }
            }
            return result;
        }

        private void CalculateDeltas(string[] strings, out int dx, out int dy)
        {
            Size size;
            // Reading Handle creates the window handle if needed, and the using block releases the
            // Graphics before any layout change.
            using (Graphics graphics = Graphics.FromHwnd(this.Handle))
            {
                graphics.PageUnit = GraphicsUnit.Pixel;

                string longestString = GetLongestString(strings);
                // ToSize truncates the measured SizeF, so a width of 380.7 counts as 380.
                size = graphics.MeasureString(longestString, this.text1Label.Font).ToSize();
            }

            // Width 400, label left 60 and text 380 wide give dx 56 (16 is a right margin).
            dx = size.Width - (this.Width - this.text1Label.Left - 16);
            dy = size.Height - this.text1Label.Height;
        }
    }
}
