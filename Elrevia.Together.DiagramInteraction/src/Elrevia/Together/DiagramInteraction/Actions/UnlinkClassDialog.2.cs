/*
 * A modal dialog that asks what to do with one link: it shows a question icon, a fixed text and a
 * message built from the link's operation, operation class and, when the active diagram has a
 * reference for the link, its sequence number. It then grows to fit the longer of the two texts
 * and lays out two or three buttons, depending on whether cancelling is offered. The constructor
 * must run InitializeComponent before InitFromResources, because the resource pass moves and
 * resizes controls that the designer code creates. The caller reads SaveTextRequested and
 * ApplyForAllMessages to learn which button and which checkbox state the user chose.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramInteraction.Actions
{
	public class UnlinkClassDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set only by the save-text click handler, so it stays false after Unlink, Cancel or
		/// closing the dialog.
		/// </summary>
		private bool _btnSaveTextClicked = false;
		private System.Windows.Forms.PictureBox iconPictureBox;
		private System.Windows.Forms.Label text2Label;
		private System.Windows.Forms.Label text1Label;
		private System.Windows.Forms.Button saveTextButton;
		private System.Windows.Forms.Button unlinkButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.CheckBox checkBox1;

		/// <summary>
		/// The link whose Operation and OperationClass properties fill the message, and whose
		/// diagram reference supplies the sequence number.
		/// </summary>
		private Entity _link = null;
		/// <summary>
		/// Chooses between the three-button layout and the two-button layout without a close box.
		/// </summary>
		private bool _cancelable = false;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public UnlinkClassDialog(Entity link, bool cancelable)
		{
			// Must run before InitializeComponent and InitFromResources so that both resource
			// lookups resolve with the regional culture rather than the original UI culture.
			System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
			_link = link;
			_cancelable = cancelable;
			InitializeComponent();
			InitFromResources();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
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
			this.saveTextButton.Click += new System.EventHandler(this.saveTextButtonCLicked);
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
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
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
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);

		}
		#endregion

		private void InitFromResources()
		{
			// Strings and bitmaps come from the caller's resource provider rather than from the
			// designer's ResourceManager.
			Elrevia.Together.OpenAPI3.Resources.IResProvider resReader = Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.CallerResourceProvider();

			iconPictureBox.Image = resReader.GetBitmap("icon_question");

			// Get infos about message:
			String opDesc = _link.getPropertyValue("Operation");
			String opIndic = "";
			IDiagram akt = DiagramManagerAccess.Manager.ActiveDiagram;
			if (akt != null)
			{
				// The sequence number stays empty when there is no active diagram or no diagram
				// reference for the link.
				Element element = ((IDiagramService)akt).DiagramReference.FindReferenceForOrigin(_link);
				if (element != null)
				{
					opIndic = element.getPropertyValue("SequenceNumber");
				}
			}
			String opClass = _link.getPropertyValue("OperationClass");

			String msg1 = resReader.GetString("UnlinkClassDialog.Text1");
			String msg2Format = resReader.GetString("UnlinkClassDialog.Format2");
			// The array order maps {0} to the sequence number, {1} to the operation and {2} to the
			// operation class in the format string.
			String msg2 = String.Format(msg2Format, new object[]{opIndic, opDesc, opClass});

			// Compute adjustements of size:
			int additionalWidth, additionalHeight;
			ComputeAdjustments(new string[]{msg1, msg2}, out additionalWidth, out additionalHeight);

			// The dialog only ever grows; a negative adjustment leaves the designer size
			// unchanged.
			if (additionalWidth > 0)
			{
				Width += additionalWidth;
			}

			if (additionalHeight > 0)
			{
				if (_cancelable)
				{
					// Each row below the first text shifts by one more additionalHeight: text2 by
					// one, the checkbox by two, the buttons by three.
					Height += 3 * additionalHeight;
					text2Label.Top += additionalHeight;
					checkBox1.Top += 2 * additionalHeight;
					unlinkButton.Top += 3 * additionalHeight;
					saveTextButton.Top += 3 * additionalHeight;
					cancelButton.Top += 3 * additionalHeight;
				}
				else
				{
					Height += 2 * additionalHeight;
					// Without the cancel option the first text is hidden and the second label
					// takes its place, so one fewer height step is added.
					text1Label.Visible = false;
					text2Label.Top = text1Label.Top;
					checkBox1.Top += additionalHeight;
					unlinkButton.Top += 2 * additionalHeight;
					saveTextButton.Top += 2 * additionalHeight;
					cancelButton.Top += 2 * additionalHeight;
				}
			}

			if (_cancelable)
			{
				cancelButton.Visible = true;
				// 3 buttons
				unlinkButton.Left = (Width / 2) - (saveTextButton.Width / 2) - unlinkButton.Width - 4;
				saveTextButton.Left = (Width / 2) - (saveTextButton.Width / 2);
				cancelButton.Left = (Width / 2) + (saveTextButton.Width / 2) + 4;
			}
			else
			{
				// Without a title-bar close box the dialog can only end through the two OK
				// buttons.
				ControlBox = false; // kein Schliessen-X in der TitelLeiste
				cancelButton.Visible = false;
				// 2 buttons
				unlinkButton.Left = (Width / 2) - unlinkButton.Width - 2;
				saveTextButton.Left = (Width / 2) + 2;
			}

			text1Label.Text = msg1;
			text2Label.Text = msg2;
		}

		///<summary>
		/// Gets a boolean value which is true when the user has chosen to 
		/// save the text of the selected link's referenced message.
		/// </summary>
		public bool SaveTextRequested
		{
			get
			{
				return _btnSaveTextClicked;
			}
		}

		/// <summary>
		/// Reflects the checkbox state whichever button closed the dialog.
		/// </summary>
		public bool ApplyForAllMessages
		{
			get
			{
				return checkBox1.Checked;
			}
		}

		///<summary>
		/// Finds the longest text among a list of texts, and returns it.
		///</summary>
		///<param name="msgs">the list of texts</param>
		///<returns>the longest text</returns>
		string FindLongestText(string[] msgs)
		{
			string msg = null;
			int maxLength = 0;

			for (int i = 0; i < msgs.Length; ++i)
			{
				// Strict ">" keeps the first of equally long texts. It returns null when the array
				// is empty or every text is empty.
				if (msgs[i].Length > maxLength)
				{
					msg = msgs[i];
					maxLength = msgs[i].Length;
				}
			}
			return msg;
		}

		///<summary>
		/// Computes the lengh and the height to add to this dialog-box, so that
		/// it can fit all the text that are inside.
		///</summary>
		///<param name="msgs">list of text inside this dialog</param>
		///<param name="deltaWidth">the width to add to this dialog</param>
		///<param name="deltaHeight">the height to add to this dialog</param>
		void ComputeAdjustments(string[] msgs, out int deltaWidth, out int deltaHeight)
		{
			// Reading Handle forces the window handle to be created, so the text can be measured
			// in pixels before the form is shown.
			Graphics currentPanelGraphics = Graphics.FromHwnd(Handle);
			currentPanelGraphics.PageUnit = GraphicsUnit.Pixel;

			string longestMsg = FindLongestText(msgs);
			Size textSize = currentPanelGraphics.MeasureString(longestMsg, text1Label.Font).ToSize();
			currentPanelGraphics.Dispose();

			// A negative result means the text already fits. With a text width of 300, Width 400
			// and text1Label.Left 60, the result is 300 - 324 = -24, so the dialog is not widened.
			deltaWidth = textSize.Width - (Width - text1Label.Left - 16);
			// Only text1Label's height is compared, and the same delta is then added for each row
			// that the layout shifts.
			deltaHeight = textSize.Height - text1Label.Height;
		}

		/// <summary>
		/// Runs on Click, which fires before the DialogResult closes the form, so the flag is
		/// already set when ShowDialog returns.
		/// </summary>
		private void saveTextButtonCLicked(object sender, System.EventArgs e)
		{
			// Both buttons close the dialog with DialogResult.OK, so only this flag tells "save
			// text" apart from plain unlink.
			_btnSaveTextClicked = true;
		}
	}
}
