/*
 * A modal dialog that shows a message and offers three radio choices: regenerate code, add new
 * code, or skip the method. ShowProblemDialog is the entry point, and it returns the static choice
 * that the button handlers store. OK for all also sets a static flag, so later calls return the
 * same choice without showing the dialog until ClearOkForAll resets the flag. Abort makes the call
 * return Abort and resets the stored choice to Undefined.
 */
using System.Drawing;
using System.Windows.Forms;

internal class ProblemConfirmationDialog : Form
{
	private GroupBox groupBox;
	private RadioButton regenerateCodeRadioButton;
	private RadioButton addNewCodeRadioButton;
	private RadioButton skipMethodRadioButton;
	private Button abortButton;
	private Button okForAllButton;
	private Button okButton;
	/// <summary>
	/// Shared by all dialog instances: written by the click handlers and read by ShowProblemDialog
	/// after the dialog closes.
	/// </summary>
	private static ConfirmationChoice choice = ConfirmationChoice.Undefined;
	/// <summary>
	/// Once set, ShowProblemDialog skips the dialog entirely and returns the stored choice; only
	/// ClearOkForAll clears it.
	/// </summary>
	private static bool okForAll = false;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;


	private ProblemConfirmationDialog(string msgText)
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();

		groupBox.Text= msgText;
	}


	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	override protected void Dispose( bool disposing )
	{
		if( disposing )
		{
			if (components != null)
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
		this.abortButton = new System.Windows.Forms.Button();
		this.groupBox = new System.Windows.Forms.GroupBox();
		this.skipMethodRadioButton = new System.Windows.Forms.RadioButton();
		this.addNewCodeRadioButton = new System.Windows.Forms.RadioButton();
		this.regenerateCodeRadioButton = new System.Windows.Forms.RadioButton();
		this.okForAllButton = new System.Windows.Forms.Button();
		this.okButton = new System.Windows.Forms.Button();
		this.groupBox.SuspendLayout();
		this.SuspendLayout();
		// 
		// btnAbort
		// 
		this.abortButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
		this.abortButton.Location = new System.Drawing.Point(448, 192);
		this.abortButton.Name = "btnAbort";
		this.abortButton.TabIndex = 2;
		this.abortButton.Text = Resources2.GetString2( "$PrConfAbort");
		this.abortButton.Click += new System.EventHandler(this.AbortButton_Click);
		// 
		// groupBox1
		// 
		this.groupBox.Controls.Add(this.skipMethodRadioButton);
		this.groupBox.Controls.Add(this.addNewCodeRadioButton);
		this.groupBox.Controls.Add(this.regenerateCodeRadioButton);
		this.groupBox.Location = new System.Drawing.Point(16, 16);
		this.groupBox.Name = "groupBox1";
		this.groupBox.Size = new System.Drawing.Size(512, 160);
		this.groupBox.TabIndex = 3;
		this.groupBox.TabStop = false;
		this.groupBox.Text = "Body of the method GetSomeStupidAndUnusedInformation in class StupidAndUnusedInformationProvider isn\'t empty.";
		// 
		// radioButton3
		// 
		this.skipMethodRadioButton.Checked = true;
		this.skipMethodRadioButton.Location = new System.Drawing.Point(8, 128);
		this.skipMethodRadioButton.Name = "radioButton3";
		this.skipMethodRadioButton.Size = new System.Drawing.Size(488, 24);
		this.skipMethodRadioButton.TabIndex = 2;
		this.skipMethodRadioButton.TabStop = true;
		this.skipMethodRadioButton.Text = Resources2.GetString2( "$PrConfSkipMethod");
		// 
		// radioButton2
		// 
		this.addNewCodeRadioButton.Location = new System.Drawing.Point(8, 92);
		this.addNewCodeRadioButton.Name = "radioButton2";
		this.addNewCodeRadioButton.Size = new System.Drawing.Size(488, 24);
		this.addNewCodeRadioButton.TabIndex = 1;
		this.addNewCodeRadioButton.Text = Resources2.GetString2( "$PrConfAddNewCode");
		// 
		// radioButton1
		// 
		this.regenerateCodeRadioButton.Location = new System.Drawing.Point(8, 56);
		this.regenerateCodeRadioButton.Name = "radioButton1";
		this.regenerateCodeRadioButton.Size = new System.Drawing.Size(488, 24);
		this.regenerateCodeRadioButton.TabIndex = 0;
		this.regenerateCodeRadioButton.Text =  Resources2.GetString2( "$PrConfReGenerateCode");
		// 
		// btnOkForAll
		// 
		this.okForAllButton.Location = new System.Drawing.Point(356, 192);
		this.okForAllButton.Name = "btnOkForAll";
		this.okForAllButton.TabIndex = 1;
		this.okForAllButton.Text = Resources2.GetString2( "$PrConfOkForAll");
		this.okForAllButton.Click += new System.EventHandler(this.OkForAllButton_Click);
		// 
		// btnOk
		// 
		this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.okButton.Location = new System.Drawing.Point(264, 192);
		this.okButton.Name = "btnOk";
		this.okButton.TabIndex = 0;
		this.okButton.Text = Resources2.GetString2( "$PrConfOk");
		this.okButton.Click += new System.EventHandler(this.OkButton_Click);
		// 
		// ProblemConfirmation
		// 
		this.AcceptButton = this.okButton;
		this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
		this.CancelButton = this.abortButton;
		this.ClientSize = new System.Drawing.Size(536, 232);
		this.ControlBox = false;
		this.Controls.Add(this.okButton);
		this.Controls.Add(this.okForAllButton);
		this.Controls.Add(this.groupBox);
		this.Controls.Add(this.abortButton);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.Name = "ProblemConfirmation";
		this.Text = Resources2.GetString2( "$PrConfTitle");
		this.groupBox.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	#endregion

	// \u0420\u0435\u0436\u0438\u043c \u0440\u0430\u0431\u043e\u0442\u044b \u0441 \u043d\u0435\u043e\u0445\u0432\u0430\u0447\u0435\u043d\u043d\u044b\u043c\u0438 \u043c\u0435\u0442\u043e\u0434\u0430\u043c\u0438.
	static internal ConfirmationChoice ShowProblemDialog( string messageText)
	{
		if( okForAll)
		{
			return choice;
		}

		ProblemConfirmationDialog ProblemConfirmation = new ProblemConfirmationDialog( messageText);
		DialogResult dr = ProblemConfirmation.ShowDialog();
		ProblemConfirmation.Dispose();

		// \u041d\u0430\u0436\u0430\u0442\u043e\u0020"\u041f\u0440\u0435\u0440\u0432\u0430\u0442\u044c"
		if( dr == DialogResult.Abort)
		{
			// Resets the stored choice so that a later call cannot return Abort through it; this
			// call still returns Abort.
			choice = ConfirmationChoice.Undefined;
			return ConfirmationChoice.Abort;
		}
		// Returns whatever StoreChoice saved when OK or OK for all was pressed.
		return choice;
	}

	/// <summary>
	/// Maps the checked radio button to the stored choice; the skip option starts checked.
	/// </summary>
	private void StoreChoice()
	{
		if( regenerateCodeRadioButton.Checked)
		{
			choice = ConfirmationChoice.RegenerateCode;
			return;
		}
		if( addNewCodeRadioButton.Checked)
		{
			choice = ConfirmationChoice.AddNewCode;
			return;
		}
		if( skipMethodRadioButton.Checked)
		{
			choice = ConfirmationChoice.SkipMethod;
			return;
		}
	}

	// \u0441\u0440\u0430\u0431\u0430\u0442\u044b\u0432\u0430\u0435\u0442\u0020\u043f\u043e\u0441\u043b\u0435\u0020\u043d\u0430\u0436\u0430\u0442\u0438\u044f\u0020\u043d\u0430\u0020\u043a\u043d\u043e\u043f\u043a\u0443\u0020"\u041e\u041a"
	private void OkButton_Click(object sender, System.EventArgs e)
	{
		this.StoreChoice();
		Close();
	}

	internal static void ClearOkForAll()
	{
		okForAll = false;
	}
	private void OkForAllButton_Click( object sender, System.EventArgs e)
	{
		// Setting the flag makes later ShowProblemDialog calls reuse the choice stored next.
		okForAll = true;
		this.StoreChoice();
		Close();
	}

	private void AbortButton_Click( object sender, System.EventArgs e)
	{
		choice = ConfirmationChoice.Abort;
		Close();
	}
}
