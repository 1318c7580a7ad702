/*
 * A single-line inplace editor built directly on a ClipboardTextBox. The box grows with its text,
 * measured with a Graphics object created once in the constructor, and is never narrower than the
 * width last given to setBounds (at least 30). Enter finishes and Escape cancels through KeyPress,
 * and every loss of focus raises the focus-lost event. Unlike the text area editor, it has no
 * buttons to exclude.
 */
namespace Elrevia.Together.DiagramBasics.InplaceEditor {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Elrevia.Together.OpenAPI3.Diagram;
	
	public class TextFieldInplaceEditor : IInplaceEditor {
		private InplaceEventHandler inplaceFinished;
		
		private InplaceEventHandler inplaceFocusLost;
		
		private InplaceEventHandler inplaceCanceled;

		/// <summary>
		/// Stays 0 until setBounds is first called, so earlier sizing uses the measured width
		/// alone.
		/// </summary>
		private int minWidht;
		
		private ClipboardTextBox textBox;
		
		/// <summary>
		/// CreateGraphics forces the text box's handle to be created in the constructor; every
		/// AdjustSize call reuses this object.
		/// </summary>
		private Graphics g;
		
		public TextFieldInplaceEditor() {
			textBox = new ClipboardTextBox();
			g = textBox.CreateGraphics();
			textBox.BorderStyle = BorderStyle.Fixed3D;
			// With AutoSize on, the text box sets its own height from its font.
			textBox.AutoSize = true;
			textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(OnKeyPress);
			textBox.TextChanged += new System.EventHandler(OnTextEdited);
			textBox.LostFocus += new System.EventHandler(OnLostFocus);
		}

		public string Type {
			get { return "TextField"; }
		}

		public event InplaceEventHandler InplaceFinished {
			add {
				inplaceFinished += value;
			}
			remove {
				inplaceFinished -= value;
			}
		}

		public event InplaceEventHandler InplaceFocusLost {
			add {
				inplaceFocusLost += value;
			}
			remove {
				inplaceFocusLost -= value;
			}
		}

		public event InplaceEventHandler InplaceCanceled {
			add {
				inplaceCanceled += value;
			}
			remove {
				inplaceCanceled -= value;
			}
		}

		public string Value {
			get { return textBox.Text; }
			set { 
				textBox.Text = value;
				textBox.SelectAll();
				// The explicit call resizes even when the text is unchanged and TextChanged does
				// not fire.
				AdjustSize();
			}
		}

		public Control getControl() {
			return textBox;
		}

		public void setBounds(Rectangle bounds) {
			// The minimum possible with is 30...
			minWidht = bounds.Width > 30 ? bounds.Width : 30;
			
			// The height is taken as given; only the width is raised, e.g. a width of 20 becomes
			// 30, while 80 stays 80.
			textBox.Bounds =
				new Rectangle(bounds.Location, new Size(minWidht, bounds.Height));
		}

		/// <summary>
		/// The width is not measured again here; it catches up on the next text change or Value
		/// assignment.
		/// </summary>
		public void setFont(Font font) {
			textBox.Font = font;
		}
		
		public bool OnTranslateAccelerator(Keys key) {
			return textBox.HandleClipboardKey(key);
		}

		#region InplaceEditor Event Handling	
		
		private void OnKeyPress(object sender, KeyPressEventArgs e) {
			switch (e.KeyChar) {
				// Enter arrives as a carriage return in KeyPress.
				case '\r':
					FireInplaceFinishedEvent();
					// Prevent the beep after the enter is pressed
					e.Handled = true;
				break;
				// Keys.Escape is 27, the same value as the Escape character.
				case (char) Keys.Escape:
					FireInplaceCanceledEvent();
					// Prevent the beep after the escape is pressed
					e.Handled = true;
				break;
			}
		}

		private void OnTextEdited(object sender, System.EventArgs e) {
			AdjustSize();
		}

		private void AdjustSize() {
			// Adjust the width to the text, but not less than the minimum.
			StringFormat format = 
				new StringFormat(StringFormatFlags.MeasureTrailingSpaces);
			// The 10000 layout width keeps the text on one line, trailing spaces are counted, and
			// 10 is added as a margin. For example, text measuring 52.3 gives 62.3, which rounds
			// up to 63, or to minWidht if that is larger.
			float newWidth = g.MeasureString(textBox.Text, textBox.Font, 10000, format).Width + 10;
			format.Dispose();
			if (newWidth < minWidht) {
				newWidth = minWidht;
			}
			textBox.Width = (int) Math.Ceiling(newWidth);
		}

		private void OnLostFocus(object sender, EventArgs e) {
			FireInplaceFocusLostEvent();
		}
		
		#endregion
		
		#region Event Firing
		
		private void FireInplaceFinishedEvent() {
			if (inplaceFinished != null) {
				inplaceFinished(this);
			}
		}

		private void FireInplaceFocusLostEvent() {
			if (inplaceFocusLost != null) {
				inplaceFocusLost(this);
			}
		}

		private void FireInplaceCanceledEvent() {
			if (inplaceCanceled != null) {
				inplaceCanceled(this);
			}
		}
		
		#endregion		
	}
}
