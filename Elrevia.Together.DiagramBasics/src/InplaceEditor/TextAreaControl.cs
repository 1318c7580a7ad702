/*
 * A resizable user control that holds a clipboard-aware multiline text box, Apply and Cancel
 * buttons and a group box, all laid out from the type's resource file. The user resizes it by
 * dragging its bottom-right corner: a press inside that area sets bResizing, each move sets a
 * clamped size, and a release clears the flag. Painting draws a size grip and a black border, and
 * each resize triggers a repaint. When visibility changes it grows to at least 120x60 and selects
 * all the text. ClipboardTextBox turns clipboard and editing shortcuts into window messages for
 * the text box's default window procedure.
 */
using System;
using System.Windows.Forms;

namespace Elrevia.Together.DiagramBasics.InplaceEditor {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	
	public partial class TextAreaControl : UserControl {
		private ClipboardTextBox textBox;
		private Button applyBt;
		private Button cancelBt;
		private ToolTip toolTip;
		private IContainer toolTipComponents;
		
		private GroupBox groupBox1;
		/// <summary>
		/// True from a press inside the corner area until any mouse release; while true,
		/// MakeMaximized leaves the size alone.
		/// </summary>
		private bool bResizing;
		private int resizeArea_Height;
		private int resizeArea_Width;
		private Size MaxSize;
		private Size MinSize;
		
		/// <summary>
		/// Layout is suspended while every property is read from the resources, and
		/// ResumeLayout(false) does not force an immediate layout. The cancel button is added
		/// first, so it is frontmost in the z-order and the group box sits behind the other
		/// controls.
		/// </summary>
		private void InitializeComponent() {
			this.toolTipComponents = new Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TextAreaControl));
			this.textBox = new ClipboardTextBox();
			this.applyBt = new Button();
			this.cancelBt = new Button();
			this.toolTip = new System.Windows.Forms.ToolTip(this.toolTipComponents);
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.SuspendLayout();
			// 
			// textBox
			// 
			this.textBox.AccessibleDescription = resources.GetString("textBox.AccessibleDescription");
			this.textBox.AccessibleName = resources.GetString("textBox.AccessibleName");
			this.textBox.AcceptsReturn = true;
			this.textBox.Anchor = ((AnchorStyles)(resources.GetObject("textBox.Anchor")));
			this.textBox.AutoSize = ((bool)(resources.GetObject("textBox.AutoSize")));
			this.textBox.BackgroundImage = ((Image)(resources.GetObject("textBox.BackgroundImage")));
			this.textBox.BorderStyle = BorderStyle.Fixed3D;
			this.textBox.Dock = ((DockStyle)(resources.GetObject("textBox.Dock")));
			this.textBox.Enabled = ((bool)(resources.GetObject("textBox.Enabled")));
			this.textBox.Font = ((Font)(resources.GetObject("textBox.Font")));
			this.textBox.ImeMode = ((ImeMode)(resources.GetObject("textBox.ImeMode")));
			this.textBox.Location = ((Point)(resources.GetObject("textBox.Location")));
			this.textBox.MaxLength = ((int)(resources.GetObject("textBox.MaxLength")));
			this.textBox.Multiline = ((bool)(resources.GetObject("textBox.Multiline")));
			this.textBox.Name = "textBox";
			this.textBox.PasswordChar = ((char)(resources.GetObject("textBox.PasswordChar")));
			this.textBox.RightToLeft = ((RightToLeft)(resources.GetObject("textBox.RightToLeft")));
			this.textBox.ScrollBars = ((ScrollBars)(resources.GetObject("textBox.ScrollBars")));
			this.textBox.Size = ((Size)(resources.GetObject("textBox.Size")));
			this.textBox.TabIndex = ((int)(resources.GetObject("textBox.TabIndex")));
			this.textBox.Text = resources.GetString("textBox.Text");
			this.textBox.TextAlign = ((HorizontalAlignment)(resources.GetObject("textBox.TextAlign")));
			this.toolTip.SetToolTip(this.textBox, resources.GetString("textBox.ToolTip"));
			this.textBox.Visible = ((bool)(resources.GetObject("textBox.Visible")));
			this.textBox.WordWrap = ((bool)(resources.GetObject("textBox.WordWrap")));
			// 
			// applyBt
			// 
			this.applyBt.AccessibleDescription = resources.GetString("applyBt.AccessibleDescription");
			this.applyBt.AccessibleName = resources.GetString("applyBt.AccessibleName");
			this.applyBt.Anchor = ((AnchorStyles)(resources.GetObject("applyBt.Anchor")));
			this.applyBt.BackColor = Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(113)))), ((int)(((byte)(221)))), ((int)(((byte)(179)))));
			this.applyBt.BackgroundImage = ((Image)(resources.GetObject("applyBt.BackgroundImage")));
			this.applyBt.Dock = ((DockStyle)(resources.GetObject("applyBt.Dock")));
			this.applyBt.Enabled = ((bool)(resources.GetObject("applyBt.Enabled")));
			this.applyBt.FlatStyle = ((FlatStyle)(resources.GetObject("applyBt.FlatStyle")));
			this.applyBt.Font = ((Font)(resources.GetObject("applyBt.Font")));
			this.applyBt.ForeColor = SystemColors.ControlText;
			this.applyBt.Image = ((Image)(resources.GetObject("applyBt.Image")));
			this.applyBt.ImageAlign = ((ContentAlignment)(resources.GetObject("applyBt.ImageAlign")));
			this.applyBt.ImageIndex = ((int)(resources.GetObject("applyBt.ImageIndex")));
			this.applyBt.ImeMode = ((ImeMode)(resources.GetObject("applyBt.ImeMode")));
			this.applyBt.Location = ((Point)(resources.GetObject("applyBt.Location")));
			this.applyBt.Name = "applyBt";
			this.applyBt.RightToLeft = ((RightToLeft)(resources.GetObject("applyBt.RightToLeft")));
			this.applyBt.Size = ((Size)(resources.GetObject("applyBt.Size")));
			this.applyBt.TabIndex = ((int)(resources.GetObject("applyBt.TabIndex")));
			this.applyBt.TabStop = false;
			this.applyBt.Text = resources.GetString("applyBt.Text");
			this.applyBt.TextAlign = ((ContentAlignment)(resources.GetObject("applyBt.TextAlign")));
			this.toolTip.SetToolTip(this.applyBt, resources.GetString("applyBt.ToolTip"));
			this.applyBt.Visible = ((bool)(resources.GetObject("applyBt.Visible")));
			// 
			// cancelBt
			// 
			this.cancelBt.AccessibleDescription = resources.GetString("cancelBt.AccessibleDescription");
			this.cancelBt.AccessibleName = resources.GetString("cancelBt.AccessibleName");
			this.cancelBt.Anchor = ((AnchorStyles)(resources.GetObject("cancelBt.Anchor")));
			this.cancelBt.BackColor = Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(238)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
			this.cancelBt.BackgroundImage = ((Image)(resources.GetObject("cancelBt.BackgroundImage")));
			this.cancelBt.Dock = ((DockStyle)(resources.GetObject("cancelBt.Dock")));
			this.cancelBt.Enabled = ((bool)(resources.GetObject("cancelBt.Enabled")));
			this.cancelBt.FlatStyle = ((FlatStyle)(resources.GetObject("cancelBt.FlatStyle")));
			this.cancelBt.Font = ((Font)(resources.GetObject("cancelBt.Font")));
			this.cancelBt.Image = ((Image)(resources.GetObject("cancelBt.Image")));
			this.cancelBt.ImageAlign = ((ContentAlignment)(resources.GetObject("cancelBt.ImageAlign")));
			this.cancelBt.ImageIndex = ((int)(resources.GetObject("cancelBt.ImageIndex")));
			this.cancelBt.ImeMode = ((ImeMode)(resources.GetObject("cancelBt.ImeMode")));
			this.cancelBt.Location = ((Point)(resources.GetObject("cancelBt.Location")));
			this.cancelBt.Name = "cancelBt";
			this.cancelBt.RightToLeft = ((RightToLeft)(resources.GetObject("cancelBt.RightToLeft")));
			this.cancelBt.Size = ((Size)(resources.GetObject("cancelBt.Size")));
			this.cancelBt.TabIndex = ((int)(resources.GetObject("cancelBt.TabIndex")));
			this.cancelBt.TabStop = false;
			this.cancelBt.Text = resources.GetString("cancelBt.Text");
			this.cancelBt.TextAlign = ((ContentAlignment)(resources.GetObject("cancelBt.TextAlign")));
			this.toolTip.SetToolTip(this.cancelBt, resources.GetString("cancelBt.ToolTip"));
			this.cancelBt.Visible = ((bool)(resources.GetObject("cancelBt.Visible")));
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = resources.GetString("groupBox1.AccessibleDescription");
			this.groupBox1.AccessibleName = resources.GetString("groupBox1.AccessibleName");
			this.groupBox1.Anchor = ((AnchorStyles)(resources.GetObject("groupBox1.Anchor")));
			this.groupBox1.BackgroundImage = ((Image)(resources.GetObject("groupBox1.BackgroundImage")));
			this.groupBox1.Dock = ((DockStyle)(resources.GetObject("groupBox1.Dock")));
			this.groupBox1.Enabled = ((bool)(resources.GetObject("groupBox1.Enabled")));
			this.groupBox1.Font = ((Font)(resources.GetObject("groupBox1.Font")));
			this.groupBox1.ImeMode = ((ImeMode)(resources.GetObject("groupBox1.ImeMode")));
			this.groupBox1.Location = ((Point)(resources.GetObject("groupBox1.Location")));
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.RightToLeft = ((RightToLeft)(resources.GetObject("groupBox1.RightToLeft")));
			this.groupBox1.Size = ((Size)(resources.GetObject("groupBox1.Size")));
			this.groupBox1.TabIndex = ((int)(resources.GetObject("groupBox1.TabIndex")));
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = resources.GetString("groupBox1.Text");
			this.toolTip.SetToolTip(this.groupBox1, resources.GetString("groupBox1.ToolTip"));
			this.groupBox1.Visible = ((bool)(resources.GetObject("groupBox1.Visible")));
			// 
			// TextAreaControl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = Color.LightBlue;
			this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.cancelBt);
			this.Controls.Add(this.applyBt);
			this.Controls.Add(this.textBox);
			this.Controls.Add(this.groupBox1);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((Point)(resources.GetObject("$this.Location")));
			this.Name = "TextAreaControl";
			this.RightToLeft = ((RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((Size)(resources.GetObject("$this.Size")));
			this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.VisibleChanged += new EventHandler(this.OnVisibleChanged);
			this.Resize += new System.EventHandler(this.OnResize);
			this.SizeChanged += new System.EventHandler(this.OnSizeChanged);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnLMouseUp);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnLMouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnLMouseDown);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
			this.ResumeLayout(false);

		}
		
		/// <summary>
		///		Checks that the control was not resized smaller than a minimum size. If so, it 
		///		resizes the control to the minimum size automatically.
		/// </summary>
		private void MakeMaximized(int maxWidth, int maxHeight) {
			// Only acts outside a corner drag; during a drag the size is left alone. Each
			// dimension is raised to at least the given value, e.g. 100x80 with (120, 60) becomes
			// 120x80.
			if (bResizing) return;
			if (Size.Width < maxWidth || Size.Height < maxHeight) {
				int w = (Size.Width < maxWidth ? maxWidth: Size.Width);
				int h = (Size.Height < maxHeight ? maxHeight: Size.Height);
				Size = new Size(w, h);
			}
		}

		/// <summary>
		/// Get the text box.
		/// </summary>
		public TextBox TextBox {
			get {	return textBox;	}
		}

		/// <summary>
		/// Get the Apply button.
		/// </summary>
		public Button ApplyBt {
			get {	return applyBt;	}
		}

		/// <summary>
		/// Get the Cancel button.
		/// </summary>
		public Button CancelBt {
			get {	return cancelBt;	}
		}

		/// <summary>
		/// The grip area sits in the bottom-right corner, e.g. a 300x200 control with a 10x10 area
		/// gives the rectangle (290, 190, 10, 10).
		/// </summary>
		private Rectangle ControlResizeRect
		{
			get {	return new Rectangle(Width - resizeArea_Width, Height - resizeArea_Height, resizeArea_Width, resizeArea_Height);	}
		}

		private void OnLMouseDown(object sender, MouseEventArgs e)
		{
			// A drag starts only when the press lands inside the corner area; e.Button is not
			// checked.
			if (ControlResizeRect.Contains(e.X, e.Y)) bResizing = true;
		}

		private void OnLMouseMove(object sender, MouseEventArgs e)
		{
			// The resize cursor stays on for the whole drag, even after the pointer leaves the
			// corner area.
			if (ControlResizeRect.Contains(e.X, e.Y) || bResizing)
				this.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
			else
				this.Cursor = System.Windows.Forms.Cursors.Default;

			if (bResizing) {
				// Half the grip area is added so the pointer stays near the middle of the grip,
				// e.g. a pointer at (200, 150) with a 10x10 area gives 205x155. The minimum is
				// applied before the maximum, so the maximum wins if the two overlap.
				Size size = new Size(e.X + resizeArea_Width / 2, e.Y + resizeArea_Height / 2);
				if (size.Width < MinSize.Width) size.Width = MinSize.Width;
				if (size.Height < MinSize.Height) size.Height = MinSize.Height;
				if (size.Width > MaxSize.Width) size.Width = MaxSize.Width;
				if (size.Height > MaxSize.Height) size.Height = MaxSize.Height;
				// Assigning only on a real change avoids extra Resize events and repaints on every
				// mouse move.
				if (!Size.Equals(size)) Size = size;
			}
		}

		private void OnLMouseUp(object sender, MouseEventArgs e)
		{
			bResizing = false;
		}

		/// <summary>
		/// Paint the window background
		/// </summary>
		private void OnPaint(object sender, PaintEventArgs e)
		{
			// The grip is always drawn 10x10 at the corner, independent of resizeArea_Width and
			// resizeArea_Height.
			ControlPaint.DrawSizeGrip(e.Graphics, Color.LightBlue, Width - 10, Height - 10, 10, 10);
			// Width - 1 and Height - 1 keep the border inside the control, because GDI+ draws a
			// one-pixel outline one pixel beyond the given width and height.
			e.Graphics.DrawRectangle(Pens.Black, 0, 0, Width - 1, Height - 1);
		}

		/// <summary>
		/// When resizing occurs, invalidate the Window to force a repaint.
		/// </summary>
		private void OnResize(object sender, System.EventArgs e)
		{
			// Without the repaint, the old grip and border would stay visible at their previous
			// position.
			Invalidate();		
		}

		/// <summary>
		/// When the Visible state is changed, enforce the minimum size and select the text.
		/// </summary>
		private void OnVisibleChanged(object sender, System.EventArgs e)
		{
			MakeMaximized(120, 60);
			textBox.SelectAll();
		}

		private void OnSizeChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Returns true only if the key was translated and sent to the text box.
		/// </summary>
		internal bool ForwardKeyToTextBox(Keys key) {
			return textBox.HandleClipboardKey(key);
		}
	}
}
internal class ClipboardTextBox : TextBox {
	/// <summary>
	/// Maps a key with modifiers to one window message. Shift+Insert sends the same character as
	/// Ctrl+V (22), Ctrl+Insert the same as Ctrl+C (3), Shift+Delete the same as Ctrl+X (24), and
	/// Delete otherwise a key-down of 46.
	/// </summary>
	internal bool HandleClipboardKey(Keys key) {
		bool wasConsumed = false;
 		// KeyEventArgs splits the combined key value into KeyCode and the Shift and Control flags
 		// tested below.
 		KeyEventArgs keyEvent = new KeyEventArgs(key);
		// A new Message has Msg 0, so any key that no case handles is left unsent and reported as
		// not consumed.
		Message msg = new Message();
		switch (keyEvent.KeyCode) {
			case Keys.Insert:
				// Shift is tested first, so Ctrl+Shift+Insert sends the paste character.
				if (keyEvent.Shift == true) {
					msg.Msg = WM_CHAR;
					msg.WParam = (IntPtr) 22;
				}
				else if (keyEvent.Control == true) {
					msg.Msg = WM_CHAR;
					msg.WParam = (IntPtr) 3;
				}
				break;
			case Keys.Delete:
				if (keyEvent.Shift == true) {
					msg.Msg = WM_CHAR;
					msg.WParam = (IntPtr) 24;
				}
				else {
					// Ctrl+Delete also lands here and is sent as a plain Delete key-down.
					msg.Msg = WM_KEYDOWN;
					msg.WParam = (IntPtr) 46;
				}
				break;
			default:
				switch (keyEvent.KeyCode) {
					case Keys.X:
						if (keyEvent.Control == true) {
							msg.Msg = WM_CHAR;
							msg.WParam = (IntPtr) 24;
						}
						break;
					case Keys.C:
						if (keyEvent.Control == true) {
							msg.Msg = WM_CHAR;
							msg.WParam = (IntPtr) 3;
						}
						break;
					case Keys.V:
						if (keyEvent.Control == true) {
							msg.Msg = WM_CHAR;
							msg.WParam = (IntPtr) 22;
						}
						break;
					case Keys.A:
						if (keyEvent.Control == true) {
							msg.Msg = WM_CHAR;
							msg.WParam = (IntPtr) 1;
						}
						break;
					case Keys.Z:
						if (keyEvent.Control == true) {
							msg.Msg = WM_CHAR;
							msg.WParam = (IntPtr) 26;
						}
						break;
					// B, W and Y set no message, so these keys return false like any unlisted key.
					case Keys.B:
						break;
					case Keys.W:
						break;
					case Keys.Y:
						break;
				}
				break;
		}
		if (msg.Msg > 0) {
			// Reading Handle creates the window handle if it does not exist yet.
			msg.HWnd = this.Handle;
			// DefWndProc hands the message straight to the default window procedure, bypassing
			// this control's own WndProc.
			DefWndProc(ref msg);
			wasConsumed = true;
		}
		return wasConsumed;
	}

	/// <summary>
	/// These are the Win32 message ids for key-down and character messages.
	/// </summary>
	readonly static int WM_KEYDOWN = 0x0100;
	readonly static int WM_CHAR = 0x0102;
}
