/*
 * Adapts TextAreaControl to IInplaceEditor. The constructor wires the text box's KeyDown and
 * LostFocus events and both button clicks to handlers that raise one of three events, each passing
 * this editor. Shift+Enter, Ctrl+Enter or Apply finish; Escape or Cancel cancel. Losing focus to
 * anything other than the two buttons reports focus loss. OnTranslateAccelerator forwards keys to
 * the text box's clipboard handling.
 */
namespace Elrevia.Together.DiagramBasics.InplaceEditor {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Elrevia.Together.OpenAPI3.Diagram;
	
	public class TextAreaInplaceEditor : IInplaceEditor {
		private TextAreaControl control;
	
		private InplaceEventHandler inplaceFinished;
		
		private InplaceEventHandler inplaceFocusLost;
		
		private InplaceEventHandler inplaceCanceled;
		
		#region IInplaceEditor interface

		/// <summary>
		/// Identifies this editor kind as "TextArea".
		/// </summary>
		public string Type {
			get { return "TextArea"; }
		}

		public TextAreaInplaceEditor() {
			control = new TextAreaControl();
			control.TextBox.KeyDown += new KeyEventHandler(OnKeyDown);
			control.TextBox.LostFocus += new EventHandler(OnLostFocus);
			control.ApplyBt.Click += new EventHandler(OnApplyClick);
			control.CancelBt.Click += new EventHandler(OnCancelClick);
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

		/// <summary>
		/// Selecting all on write means the first keystroke replaces the whole value.
		/// </summary>
		public string Value {
			get { return control.TextBox.Text; }
			set { 
				control.TextBox.Text = value; 
				control.TextBox.SelectAll();
			}
		}

		public Control getControl() {
			return control;
		}

		public void setBounds(Rectangle bounds) {
			control.Bounds = bounds;
		}

		public void setFont(Font font) {
			control.TextBox.Font = font;
		}
		
		public bool OnTranslateAccelerator(Keys key) {
			return control.ForwardKeyToTextBox(key);
		}

		#endregion
		
		#region InplaceEditor Event Handling	

		private void OnKeyDown(object sender, KeyEventArgs e) {
			switch (e.KeyCode) {
				case Keys.Escape:
					FireInplaceCanceledEvent();
				break;
				case Keys.Enter:
					// Plain Enter raises nothing here, so it stays available to the multiline text
					// box.
					if (e.Shift || e.Control) {
						FireInplaceFinishedEvent();
					}
				break;
			}
		}

		private void OnLostFocus(object sender, EventArgs e) {
			// When focus moves to Apply or Cancel, no focus-lost event is raised, so their clicks
			// can raise finish or cancel instead.
			if (!control.ApplyBt.Focused && !control.CancelBt.Focused) {
				FireInplaceFocusLostEvent();
			}
		}

		private void OnApplyClick(object sender, EventArgs e) {
			FireInplaceFinishedEvent();
		}

		void OnCancelClick(object sender, EventArgs e) {
			FireInplaceCanceledEvent();
		}


		#endregion
	
		#region DiagramEvent Firing
	
		/// <summary>
		/// With no subscribers, firing does nothing.
		/// </summary>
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
