/*
 * Implements a login pane that collects a server name, user name and password for connecting. The
 * server dropdown is filled from the stored server list, and the last server and user name come
 * from Config. Pressing the connect button, or Enter in the password box, calls execute. That
 * hands a new PaneContext to the IExecutableAction registered through SetLoginHandler, while the
 * getters expose what the user typed. A 200 ms timer runs from construction until Dispose stops
 * it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CaliberRmTgNet;

/// <summary>
/// Summary description for loginpane.
/// </summary>
internal class LoginPane : System.Windows.Forms.UserControl
{
	private System.Windows.Forms.PictureBox pictureBox1;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.ComboBox ServerNameEdt;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.TextBox UserNameEdt;
	private System.Windows.Forms.TextBox PasswordEdt;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.Button ConnectButton;
	/// <summary>
	/// Null until SetLoginHandler is called; only execute reads it.
	/// </summary>
	private IExecutableAction listener;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;
	/// <summary>
	/// Created outside InitializeComponent, so it is not held in components and Dispose has to stop
	/// and dispose it separately.
	/// </summary>
	private System.Windows.Forms.Timer refreshTimer = new System.Windows.Forms.Timer();

	public LoginPane()
	{
		// The controls are sent behind so the picture box and labels, added later in
		// InitializeComponent, do not cover them where they overlap.
		InitializeComponent();

		ServerNameEdt.Sorted = true;
		this.listener = null;
		this.ServerNameEdt.SendToBack();
		this.UserNameEdt.SendToBack();
		this.PasswordEdt.SendToBack();
		this.ConnectButton.SendToBack();

		// The timer handler returns early whatever control is focused and does nothing else, so
		// this tick has no visible effect.
		this.refreshTimer.Tick += new System.EventHandler(this.OnRefreshTimerChanged);					
		this.refreshTimer.Interval = 200;			
		this.refreshTimer.Start();

		InitConfigStuff();
		// Restores the last server and user name from the config; the password is never restored.
		this.ServerNameEdt.Text = Config.GetInstance().GetProperty("LastServerName", "");
		this.UserNameEdt.Text = Config.GetInstance().GetProperty("LastUserName", "");
		this.ServerNameEdt.Focus();
	}

	private void InitConfigStuff()
	{
		// The stored server list is split into dropdown items; with Sorted set, they appear in
		// sorted order whatever the stored order.
		string serverlist = Config.GetInstance().GetProperty("ServerList", "");
		string[] servers = StringUtils.Split(serverlist);
		foreach (string s in servers)
			ServerNameEdt.Items.Add(s);					
	}

	private void OnRefreshTimerChanged(object sender, System.EventArgs e)
	{
		if (UserNameEdt .Focused)
			return;
		if (PasswordEdt.Focused)
			return;
		if (ConnectButton.Focused)
			return;
		if (ServerNameEdt.Focused)
			return;
	}

	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			// Stopping before disposing ends the ticks, so OnRefreshTimerChanged no longer reads
			// the text boxes while the control is being torn down.
			this.refreshTimer.Stop();
			this.refreshTimer.Dispose();
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	#region Component Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LoginPane));
		this.pictureBox1 = new System.Windows.Forms.PictureBox();
		this.label1 = new System.Windows.Forms.Label();
		this.ServerNameEdt = new System.Windows.Forms.ComboBox();
		this.label2 = new System.Windows.Forms.Label();
		this.UserNameEdt = new System.Windows.Forms.TextBox();
		this.PasswordEdt = new System.Windows.Forms.TextBox();
		this.label3 = new System.Windows.Forms.Label();
		this.ConnectButton = new System.Windows.Forms.Button();
		this.SuspendLayout();
		// 
		// pictureBox1
		// 
		this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.Top;
		this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
		this.pictureBox1.Location = new System.Drawing.Point(124, 0);
		this.pictureBox1.Name = "pictureBox1";
		this.pictureBox1.Size = new System.Drawing.Size(240, 88);
		this.pictureBox1.TabIndex = 0;
		this.pictureBox1.TabStop = false;
		// 
		// label1
		// 
		this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
		this.label1.Location = new System.Drawing.Point(122, 95);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(80, 16);
		this.label1.TabIndex = 1;
		this.label1.Text = StringResources.Instance().GetString("host_edt_text");
		// 
		// ServerNameEdt
		// 
		this.ServerNameEdt.Anchor = System.Windows.Forms.AnchorStyles.Top;
		this.ServerNameEdt.Location = new System.Drawing.Point(222, 91);
		this.ServerNameEdt.Name = "ServerNameEdt";
		this.ServerNameEdt.Size = new System.Drawing.Size(136, 21);
		this.ServerNameEdt.TabIndex = 2;
		// 
		// label2
		// 
		this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
		this.label2.Location = new System.Drawing.Point(122, 120);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(80, 16);
		this.label2.TabIndex = 3;
		this.label2.Text = StringResources.Instance().GetString("user_edt_text");
		// 
		// UserNameEdt
		// 
		this.UserNameEdt.Anchor = System.Windows.Forms.AnchorStyles.Top;
		this.UserNameEdt.Location = new System.Drawing.Point(221, 118);
		this.UserNameEdt.Name = "UserNameEdt";
		this.UserNameEdt.Size = new System.Drawing.Size(136, 20);
		this.UserNameEdt.TabIndex = 4;
		this.UserNameEdt.Text = "";
		// 
		// PasswordEdt
		// 
		this.PasswordEdt.Anchor = System.Windows.Forms.AnchorStyles.Top;
		this.PasswordEdt.Location = new System.Drawing.Point(221, 144);
		this.PasswordEdt.Name = "PasswordEdt";
		this.PasswordEdt.PasswordChar = '*';
		this.PasswordEdt.Size = new System.Drawing.Size(136, 20);
		this.PasswordEdt.TabIndex = 6;
		this.PasswordEdt.Text = "";
		this.PasswordEdt.KeyUp += new System.Windows.Forms.KeyEventHandler(this.PasswordEdt_KeyUp);
		// 
		// label3
		// 
		this.label3.Anchor = System.Windows.Forms.AnchorStyles.Top;
		this.label3.Location = new System.Drawing.Point(123, 146);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(80, 16);
		this.label3.TabIndex = 5;
		this.label3.Text = StringResources.Instance().GetString("password_edt_text");
		// 
		// ConnectButton
		// 
		this.ConnectButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
		this.ConnectButton.BackColor = System.Drawing.SystemColors.Control;
		this.ConnectButton.Location = new System.Drawing.Point(284, 169);
		this.ConnectButton.Name = "ConnectButton";
		this.ConnectButton.Size = new System.Drawing.Size(72, 24);
		this.ConnectButton.TabIndex = 7;
		this.ConnectButton.Text = StringResources.Instance().GetString("connect_btn_text");
		this.ConnectButton.Click += new System.EventHandler(this.ConnectButton_Click);
		// 
		// LoginPane
		// 
		this.BackColor = System.Drawing.SystemColors.Window;
		this.Dock = System.Windows.Forms.DockStyle.Fill;
		this.Location = new System.Drawing.Point(0, 0);
		this.Name = "loginPane";
		this.Size = new System.Drawing.Size(600, 216);
		this.TabIndex = 0;
		this.Controls.Add(this.ConnectButton);
		this.Controls.Add(this.PasswordEdt);
		this.Controls.Add(this.label3);
		this.Controls.Add(this.UserNameEdt);
		this.Controls.Add(this.label2);
		this.Controls.Add(this.ServerNameEdt);
		this.Controls.Add(this.label1);
		this.Controls.Add(this.pictureBox1);
		this.Name = "LoginPane";
		this.Size = new System.Drawing.Size(496, 208);
		this.ResumeLayout(false);

	}
	#endregion

	/// <summary>
	/// Only the password is emptied; server and user name stay filled in for another attempt.
	/// </summary>
	public void ClearPassword()
	{
		this.PasswordEdt.Text = "";
	}

	public void SetLoginHandler(IExecutableAction handler)
	{
		this.listener = handler;
	}

	/// <summary>
	/// Returns the combo box text, which can be a name typed by hand as well as one picked from the
	/// list.
	/// </summary>
	public string GetServerName()
	{
		return this.ServerNameEdt.Text;
	}

	public string GetUserName()
	{
		return this.UserNameEdt.Text;
	}

	public string GetPassword()
	{
		return this.PasswordEdt.Text;
	}

	private void ConnectButton_Click(object sender, System.EventArgs e)
	{			
		execute();
	}

	/// <summary>
	/// SetLoginHandler must be called before the user can connect, or this throws on a null
	/// listener.
	/// </summary>
	private void execute()
	{
		// Each connect attempt gets a fresh PaneContext rather than a shared one.
		this.listener.Execute(new PaneContext());
	}


	private void PasswordEdt_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		// Focusing the button first shows the user which action Enter triggered.
		if (Keys.Enter == e.KeyCode)
		{
			this.ConnectButton.Focus();
			execute();
		}
	}
}
