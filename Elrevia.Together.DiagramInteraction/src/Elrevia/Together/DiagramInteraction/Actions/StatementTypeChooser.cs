/*
 * A modal dialog that lets the user pick one statement keyword from a drop-down list, with the
 * keyword passed in and out as a string. setValue turns a keyword into a list index and selects
 * that item, and getValue turns the selected index back into a keyword. The two switch tables must
 * stay exact inverses, and their index order must match the order of the twelve items loaded from
 * resources. The OK and Cancel handlers set DialogResult and close the form, so the caller reads
 * getValue after the dialog returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace Elrevia.Together.DiagramInteraction.Actions {
	public class StatementTypeChooser : Form {
		private System.Windows.Forms.Label chooserLabel;
		private System.Windows.Forms.Button cancelBt;
		private System.Windows.Forms.Button okBt;
		private System.Windows.Forms.ComboBox chooserBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public StatementTypeChooser() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StatementTypeChooser));
			this.chooserLabel = new System.Windows.Forms.Label();
			this.chooserBox = new System.Windows.Forms.ComboBox();
			this.cancelBt = new System.Windows.Forms.Button();
			this.okBt = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// chooserLabel
			// 
			this.chooserLabel.AccessibleDescription = resources.GetString("chooserLabel.AccessibleDescription");
			this.chooserLabel.AccessibleName = resources.GetString("chooserLabel.AccessibleName");
			this.chooserLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chooserLabel.Anchor")));
			this.chooserLabel.AutoSize = ((bool)(resources.GetObject("chooserLabel.AutoSize")));
			this.chooserLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chooserLabel.Dock")));
			this.chooserLabel.Enabled = ((bool)(resources.GetObject("chooserLabel.Enabled")));
			this.chooserLabel.Font = ((System.Drawing.Font)(resources.GetObject("chooserLabel.Font")));
			this.chooserLabel.Image = ((System.Drawing.Image)(resources.GetObject("chooserLabel.Image")));
			this.chooserLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chooserLabel.ImageAlign")));
			this.chooserLabel.ImageIndex = ((int)(resources.GetObject("chooserLabel.ImageIndex")));
			this.chooserLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chooserLabel.ImeMode")));
			this.chooserLabel.Location = ((System.Drawing.Point)(resources.GetObject("chooserLabel.Location")));
			this.chooserLabel.Name = "chooserLabel";
			this.chooserLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chooserLabel.RightToLeft")));
			this.chooserLabel.Size = ((System.Drawing.Size)(resources.GetObject("chooserLabel.Size")));
			this.chooserLabel.TabIndex = ((int)(resources.GetObject("chooserLabel.TabIndex")));
			this.chooserLabel.Text = resources.GetString("chooserLabel.Text");
			this.chooserLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chooserLabel.TextAlign")));
			this.chooserLabel.Visible = ((bool)(resources.GetObject("chooserLabel.Visible")));
			// 
			// chooserBox
			// 
			this.chooserBox.AccessibleDescription = resources.GetString("chooserBox.AccessibleDescription");
			this.chooserBox.AccessibleName = resources.GetString("chooserBox.AccessibleName");
			this.chooserBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chooserBox.Anchor")));
			this.chooserBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chooserBox.BackgroundImage")));
			this.chooserBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chooserBox.Dock")));
			this.chooserBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.chooserBox.Enabled = ((bool)(resources.GetObject("chooserBox.Enabled")));
			this.chooserBox.Font = ((System.Drawing.Font)(resources.GetObject("chooserBox.Font")));
			this.chooserBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chooserBox.ImeMode")));
			this.chooserBox.IntegralHeight = ((bool)(resources.GetObject("chooserBox.IntegralHeight")));
			this.chooserBox.ItemHeight = ((int)(resources.GetObject("chooserBox.ItemHeight")));
			this.chooserBox.Items.AddRange(new object[] {
															resources.GetString("chooserBox.Items"),
															resources.GetString("chooserBox.Items1"),
															resources.GetString("chooserBox.Items2"),
															resources.GetString("chooserBox.Items3"),
															resources.GetString("chooserBox.Items4"),
															resources.GetString("chooserBox.Items5"),
															resources.GetString("chooserBox.Items6"),
															resources.GetString("chooserBox.Items7"),
															resources.GetString("chooserBox.Items8"),
															resources.GetString("chooserBox.Items9"),
															resources.GetString("chooserBox.Items10"),
															resources.GetString("chooserBox.Items11")});
			this.chooserBox.Location = ((System.Drawing.Point)(resources.GetObject("chooserBox.Location")));
			this.chooserBox.MaxDropDownItems = ((int)(resources.GetObject("chooserBox.MaxDropDownItems")));
			this.chooserBox.MaxLength = ((int)(resources.GetObject("chooserBox.MaxLength")));
			this.chooserBox.Name = "chooserBox";
			this.chooserBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chooserBox.RightToLeft")));
			this.chooserBox.Size = ((System.Drawing.Size)(resources.GetObject("chooserBox.Size")));
			this.chooserBox.TabIndex = ((int)(resources.GetObject("chooserBox.TabIndex")));
			this.chooserBox.Text = resources.GetString("chooserBox.Text");
			this.chooserBox.Visible = ((bool)(resources.GetObject("chooserBox.Visible")));
			// 
			// cancelBt
			// 
			this.cancelBt.AccessibleDescription = resources.GetString("cancelBt.AccessibleDescription");
			this.cancelBt.AccessibleName = resources.GetString("cancelBt.AccessibleName");
			this.cancelBt.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cancelBt.Anchor")));
			this.cancelBt.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cancelBt.BackgroundImage")));
			this.cancelBt.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBt.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cancelBt.Dock")));
			this.cancelBt.Enabled = ((bool)(resources.GetObject("cancelBt.Enabled")));
			this.cancelBt.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cancelBt.FlatStyle")));
			this.cancelBt.Font = ((System.Drawing.Font)(resources.GetObject("cancelBt.Font")));
			this.cancelBt.Image = ((System.Drawing.Image)(resources.GetObject("cancelBt.Image")));
			this.cancelBt.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cancelBt.ImageAlign")));
			this.cancelBt.ImageIndex = ((int)(resources.GetObject("cancelBt.ImageIndex")));
			this.cancelBt.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cancelBt.ImeMode")));
			this.cancelBt.Location = ((System.Drawing.Point)(resources.GetObject("cancelBt.Location")));
			this.cancelBt.Name = "cancelBt";
			this.cancelBt.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cancelBt.RightToLeft")));
			this.cancelBt.Size = ((System.Drawing.Size)(resources.GetObject("cancelBt.Size")));
			this.cancelBt.TabIndex = ((int)(resources.GetObject("cancelBt.TabIndex")));
			this.cancelBt.Text = resources.GetString("cancelBt.Text");
			this.cancelBt.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cancelBt.TextAlign")));
			this.cancelBt.Visible = ((bool)(resources.GetObject("cancelBt.Visible")));
			this.cancelBt.Click += new System.EventHandler(this.cancelBt_Click);
			// 
			// okBt
			// 
			this.okBt.AccessibleDescription = resources.GetString("okBt.AccessibleDescription");
			this.okBt.AccessibleName = resources.GetString("okBt.AccessibleName");
			this.okBt.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("okBt.Anchor")));
			this.okBt.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("okBt.BackgroundImage")));
			this.okBt.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("okBt.Dock")));
			this.okBt.Enabled = ((bool)(resources.GetObject("okBt.Enabled")));
			this.okBt.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("okBt.FlatStyle")));
			this.okBt.Font = ((System.Drawing.Font)(resources.GetObject("okBt.Font")));
			this.okBt.Image = ((System.Drawing.Image)(resources.GetObject("okBt.Image")));
			this.okBt.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("okBt.ImageAlign")));
			this.okBt.ImageIndex = ((int)(resources.GetObject("okBt.ImageIndex")));
			this.okBt.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("okBt.ImeMode")));
			this.okBt.Location = ((System.Drawing.Point)(resources.GetObject("okBt.Location")));
			this.okBt.Name = "okBt";
			this.okBt.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("okBt.RightToLeft")));
			this.okBt.Size = ((System.Drawing.Size)(resources.GetObject("okBt.Size")));
			this.okBt.TabIndex = ((int)(resources.GetObject("okBt.TabIndex")));
			this.okBt.Text = resources.GetString("okBt.Text");
			this.okBt.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("okBt.TextAlign")));
			this.okBt.Visible = ((bool)(resources.GetObject("okBt.Visible")));
			this.okBt.Click += new System.EventHandler(this.okBt_Click);
			// 
			// StatementTypeChooser
			// 
			this.AcceptButton = this.okBt;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.cancelBt;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.okBt);
			this.Controls.Add(this.cancelBt);
			this.Controls.Add(this.chooserBox);
			this.Controls.Add(this.chooserLabel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "StatementTypeChooser";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// An unknown keyword, or null, maps to 0, so the first item is selected instead of an
		/// exception being raised.
		/// </summary>
		public void setValue(string val) {
			int i = encodeString(val);
			chooserBox.SelectedIndex = i;
		}
		
		/// <summary>
		/// If nothing is selected, SelectedIndex is -1, which falls to the default branch and
		/// yields "if".
		/// </summary>
		public string getValue() {
			int i = chooserBox.SelectedIndex;
			return encodeInteger(i);
		}
		
		/// <summary>
		/// Matching is case-sensitive. For example, "While" matches no case and returns 0, not 4.
		/// </summary>
		private int encodeString(string s) {
	  		switch(s) {
	  		case "if": return 0;
	  		case "else": return 1;
	  		case "for": return 2;
	  		case "foreach": return 3;
	  		case "while": return 4;
	  		case "do_while": return 5;
	  		case  "try": return 6;
	  		case  "catch": return 7;
	  		case  "finally": return 8;
	  		case  "switch": return 9;
	  		case  "case": return 10;
	  		case  "default": return 11;
	  		}
			return 0;
		}
		
		/// <summary>
		/// Any index outside 0 to 11 returns "if", the same fallback encodeString uses.
		/// </summary>
		private string encodeInteger(int i) {
	  		switch(i) {
	  		case 0: return "if";
	  		case 1: return "else";
	  		case 2: return "for";
	  		case 3: return "foreach";
	  		case 4: return "while";
	  		case 5: return "do_while";
	  		case 6: return "try";
	  		case 7: return "catch";
	  		case 8: return "finally";
	  		case 9: return "switch";
	  		case 10: return "case";
	  		case 11: return "default";
	  		default: return "if";
	  		}
		}
		
		/// <summary>
		/// okBt has no DialogResult of its own in the designer setup, unlike cancelBt, so this
		/// handler sets OK itself before closing.
		/// </summary>
		private void okBt_Click(object sender, System.EventArgs e) {
			DialogResult=DialogResult.OK;
			Close();
		}

		private void cancelBt_Click(object sender, System.EventArgs e) {
			DialogResult=DialogResult.Cancel;
			Close();
		}
	}
}
