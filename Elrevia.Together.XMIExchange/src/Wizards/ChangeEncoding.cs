/*
 * Shows a dialog where the user picks an encoding display name from the list that
 * XMIExportData.getEncodings builds. The constructor fills both labels from XMIInterchangeMessages
 * and preselects a given name, and the caller reads the choice through getEncoding once the dialog
 * closes.
 */
namespace Elrevia.Together.XMIExchange.Wizards
{
    using System;
    using Elrevia.Together.XMIExchange.util;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    
    
    /// <summary>
    /// Dialog that lets the user choose a character encoding.
    /// </summary>
    public class ChangeEncoding : Form
    {
        private System.Windows.Forms.Label encodingFile;
        private System.Windows.Forms.Label encodingStandard;
        private System.Windows.Forms.ComboBox encodings;
        private System.Windows.Forms.Button change;
        private System.Windows.Forms.Button cancel;
        private System.ComponentModel.Container components = null;

        public ChangeEncoding(string encFromFile, string encStandard)
        {
            // This runs before InitializeComponent so that the ResourceManager lookups there
            // resolve texts and layout for the thread's culture rather than a separate UI culture.
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

            //
            // Required for Win Form Designer support
            //
            InitializeComponent();
    		
            encodingFile.Text = XMIInterchangeMessages.getFormattedString("Encoding.Message1", encFromFile, encStandard);
            encodingStandard.Text = XMIInterchangeMessages.getString("Encoding.Message2");
            encodings.Items.AddRange(XMIExportData.getEncodings());
            // Selection matches by display name, so encStandard is preselected only if it is one
            // of the names that getEncodings returned.
            encodings.SelectedItem = encStandard;
        }
        
        public virtual string getEncoding()
        {
            // The items are the strings added in the constructor, so the cast holds; the result is
            // null when no item is selected.
            String encoding = (String)encodings.SelectedItem;
            return encoding;
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        	System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ChangeEncoding));
        	this.change = new System.Windows.Forms.Button();
        	this.cancel = new System.Windows.Forms.Button();
        	this.encodingFile = new System.Windows.Forms.Label();
        	this.encodingStandard = new System.Windows.Forms.Label();
        	this.encodings = new System.Windows.Forms.ComboBox();
        	this.SuspendLayout();
        	//
        	// change
        	//
        	this.change.AccessibleDescription = resources.GetString("change.AccessibleDescription");
        	this.change.AccessibleName = resources.GetString("change.AccessibleName");
        	this.change.Anchor = (AnchorStyles)resources.GetObject("change.Anchor");
        	this.change.BackgroundImage = (Image)resources.GetObject("change.BackgroundImage");
        	this.change.DialogResult = System.Windows.Forms.DialogResult.OK;
        	this.change.Dock = (DockStyle)resources.GetObject("change.Dock");
        	this.change.Enabled = (bool)resources.GetObject("change.Enabled");
        	this.change.FlatStyle = (FlatStyle)resources.GetObject("change.FlatStyle");
        	this.change.Font = (Font)resources.GetObject("change.Font");
        	this.change.Image = (Image)resources.GetObject("change.Image");
        	this.change.ImageAlign = (ContentAlignment)resources.GetObject("change.ImageAlign");
        	this.change.ImageIndex = (int)resources.GetObject("change.ImageIndex");
        	this.change.ImeMode = (ImeMode)resources.GetObject("change.ImeMode");
        	this.change.Location = (Point)resources.GetObject("change.Location");
        	this.change.Name = "change";
        	this.change.RightToLeft = (RightToLeft)resources.GetObject("change.RightToLeft");
        	this.change.Size = (Size)resources.GetObject("change.Size");
        	this.change.TabIndex = (int)resources.GetObject("change.TabIndex");
        	this.change.Text = resources.GetString("change.Text");
        	this.change.TextAlign = (ContentAlignment)resources.GetObject("change.TextAlign");
        	this.change.Visible = (bool)resources.GetObject("change.Visible");
        	//
        	// cancel
        	//
        	this.cancel.AccessibleDescription = resources.GetString("Cancel.AccessibleDescription");
        	this.cancel.AccessibleName = resources.GetString("Cancel.AccessibleName");
        	this.cancel.Anchor = (AnchorStyles)resources.GetObject("Cancel.Anchor");
        	this.cancel.BackgroundImage = (Image)resources.GetObject("Cancel.BackgroundImage");
        	this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        	this.cancel.Dock = (DockStyle)resources.GetObject("Cancel.Dock");
        	this.cancel.Enabled = (bool)resources.GetObject("Cancel.Enabled");
        	this.cancel.FlatStyle = (FlatStyle)resources.GetObject("Cancel.FlatStyle");
        	this.cancel.Font = (Font)resources.GetObject("Cancel.Font");
        	this.cancel.Image = (Image)resources.GetObject("Cancel.Image");
        	this.cancel.ImageAlign = (ContentAlignment)resources.GetObject("Cancel.ImageAlign");
        	this.cancel.ImageIndex = (int)resources.GetObject("Cancel.ImageIndex");
        	this.cancel.ImeMode = (ImeMode)resources.GetObject("Cancel.ImeMode");
        	this.cancel.Location = (Point)resources.GetObject("Cancel.Location");
        	this.cancel.Name = "Cancel";
        	this.cancel.RightToLeft = (RightToLeft)resources.GetObject("Cancel.RightToLeft");
        	this.cancel.Size = (Size)resources.GetObject("Cancel.Size");
        	this.cancel.TabIndex = (int)resources.GetObject("Cancel.TabIndex");
        	this.cancel.Text = resources.GetString("Cancel.Text");
        	this.cancel.TextAlign = (ContentAlignment)resources.GetObject("Cancel.TextAlign");
        	this.cancel.Visible = (bool)resources.GetObject("Cancel.Visible");
        	//
        	// encodingFile
        	//
        	this.encodingFile.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
        	this.encodingFile.AccessibleName = resources.GetString("label1.AccessibleName");
        	this.encodingFile.Anchor = (AnchorStyles)resources.GetObject("label1.Anchor");
        	this.encodingFile.AutoSize = (bool)resources.GetObject("label1.AutoSize");
        	this.encodingFile.Dock = (DockStyle)resources.GetObject("label1.Dock");
        	this.encodingFile.Enabled = (bool)resources.GetObject("label1.Enabled");
        	this.encodingFile.Font = (Font)resources.GetObject("label1.Font");
        	this.encodingFile.Image = (Image)resources.GetObject("label1.Image");
        	this.encodingFile.ImageAlign = (ContentAlignment)resources.GetObject("label1.ImageAlign");
        	this.encodingFile.ImageIndex = (int)resources.GetObject("label1.ImageIndex");
        	this.encodingFile.ImeMode = (ImeMode)resources.GetObject("label1.ImeMode");
        	this.encodingFile.Location = (Point)resources.GetObject("label1.Location");
        	this.encodingFile.Name = "label1";
        	this.encodingFile.RightToLeft = (RightToLeft)resources.GetObject("label1.RightToLeft");
        	this.encodingFile.Size = (Size)resources.GetObject("label1.Size");
        	this.encodingFile.TabIndex = (int)resources.GetObject("label1.TabIndex");
        	this.encodingFile.Text = resources.GetString("label1.Text");
        	this.encodingFile.TextAlign = (ContentAlignment)resources.GetObject("label1.TextAlign");
        	this.encodingFile.Visible = (bool)resources.GetObject("label1.Visible");
        	//
        	// encodingStandard
        	//
        	this.encodingStandard.AccessibleDescription = resources.GetString("label2.AccessibleDescription");
        	this.encodingStandard.AccessibleName = resources.GetString("label2.AccessibleName");
        	this.encodingStandard.Anchor = (AnchorStyles)resources.GetObject("label2.Anchor");
        	this.encodingStandard.AutoSize = (bool)resources.GetObject("label2.AutoSize");
        	this.encodingStandard.Dock = (DockStyle)resources.GetObject("label2.Dock");
        	this.encodingStandard.Enabled = (bool)resources.GetObject("label2.Enabled");
        	this.encodingStandard.Font = (Font)resources.GetObject("label2.Font");
        	this.encodingStandard.Image = (Image)resources.GetObject("label2.Image");
        	this.encodingStandard.ImageAlign = (ContentAlignment)resources.GetObject("label2.ImageAlign");
        	this.encodingStandard.ImageIndex = (int)resources.GetObject("label2.ImageIndex");
        	this.encodingStandard.ImeMode = (ImeMode)resources.GetObject("label2.ImeMode");
        	this.encodingStandard.Location = (Point)resources.GetObject("label2.Location");
        	this.encodingStandard.Name = "label2";
        	this.encodingStandard.RightToLeft = (RightToLeft)resources.GetObject("label2.RightToLeft");
        	this.encodingStandard.Size = (Size)resources.GetObject("label2.Size");
        	this.encodingStandard.TabIndex = (int)resources.GetObject("label2.TabIndex");
        	this.encodingStandard.Text = resources.GetString("label2.Text");
        	this.encodingStandard.TextAlign = (ContentAlignment)resources.GetObject("label2.TextAlign");
        	this.encodingStandard.UseMnemonic = false;
        	this.encodingStandard.Visible = (bool)resources.GetObject("label2.Visible");
        	//
        	// encodings
        	//
        	this.encodings.AccessibleDescription = resources.GetString("encodings.AccessibleDescription");
        	this.encodings.AccessibleName = resources.GetString("encodings.AccessibleName");
        	this.encodings.Anchor = (AnchorStyles)resources.GetObject("encodings.Anchor");
        	this.encodings.BackgroundImage = (Image)resources.GetObject("encodings.BackgroundImage");
        	this.encodings.Dock = (DockStyle)resources.GetObject("encodings.Dock");
        	this.encodings.Enabled = (bool)resources.GetObject("encodings.Enabled");
        	this.encodings.Font = (Font)resources.GetObject("encodings.Font");
        	this.encodings.ImeMode = (ImeMode)resources.GetObject("encodings.ImeMode");
        	this.encodings.IntegralHeight = (bool)resources.GetObject("encodings.IntegralHeight");
        	this.encodings.ItemHeight = (int)resources.GetObject("encodings.ItemHeight");
        	this.encodings.Location = (Point)resources.GetObject("encodings.Location");
        	this.encodings.MaxDropDownItems = (int)resources.GetObject("encodings.MaxDropDownItems");
        	this.encodings.MaxLength = (int)resources.GetObject("encodings.MaxLength");
        	this.encodings.Name = "encodings";
        	this.encodings.RightToLeft = (RightToLeft)resources.GetObject("encodings.RightToLeft");
        	this.encodings.Size = (Size)resources.GetObject("encodings.Size");
        	this.encodings.TabIndex = (int)resources.GetObject("encodings.TabIndex");
        	this.encodings.Text = resources.GetString("encodings.Text");
        	this.encodings.Visible = (bool)resources.GetObject("encodings.Visible");
        	//
        	// ChangeEncoding
        	//
        	this.AcceptButton = change;
        	this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
        	this.AccessibleName = resources.GetString("$this.AccessibleName");
        	this.AutoScaleBaseSize = (Size)resources.GetObject("$this.AutoScaleBaseSize");
        	this.AutoScroll = (bool)resources.GetObject("$this.AutoScroll");
        	this.AutoScrollMargin = (Size)resources.GetObject("$this.AutoScrollMargin");
        	this.AutoScrollMinSize = (Size)resources.GetObject("$this.AutoScrollMinSize");
        	this.BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
        	this.CancelButton = cancel;
        	this.ClientSize = (Size)resources.GetObject("$this.ClientSize");
        	this.ControlBox = false;
        	this.Controls.Add(encodings);
        	this.Controls.Add(encodingStandard);
        	this.Controls.Add(encodingFile);
        	this.Controls.Add(cancel);
        	this.Controls.Add(change);
        	this.Enabled = (bool)resources.GetObject("$this.Enabled");
        	this.Font = (Font)resources.GetObject("$this.Font");
        	this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        	this.Icon = (Icon)resources.GetObject("$this.Icon");
        	this.ImeMode = (ImeMode)resources.GetObject("$this.ImeMode");
        	this.Location = (Point)resources.GetObject("$this.Location");
        	this.MaximizeBox = false;
        	this.MaximumSize = (Size)resources.GetObject("$this.MaximumSize");
        	this.MinimizeBox = false;
        	this.MinimumSize = (Size)resources.GetObject("$this.MinimumSize");
        	this.Name = "ChangeEncoding";
        	this.RightToLeft = (RightToLeft)resources.GetObject("$this.RightToLeft");
        	this.ShowInTaskbar = false;
        	this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        	this.StartPosition = (FormStartPosition)resources.GetObject("$this.StartPosition");
        	this.Text = resources.GetString("$this.Text");
        	this.ResumeLayout(false);
        }
    }
}
