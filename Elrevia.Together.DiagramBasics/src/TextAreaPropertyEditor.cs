/*
 * A dialog-style property editor. EditValue opens TextAreaEditorDlg with the given text and
 * returns the edited text only when the dialog closes with OK; otherwise it returns null.
 */
using System.Windows.Forms;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;
using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.Inspector.Basics;
using Elrevia.Together.InternalAPI.UI;

	/// <summary>
	/// TextAreaPropertyEditor provide textual editor property.
	/// </summary>
	internal class TextAreaPropertyEditor : PropertyEditor, IExternalPropertyEditor {
		public TextAreaPropertyEditor(): base("$editor.textarea", PropertyEditorType.DIALOG) {
		}

		public string EditValue(string sValue) {
			// Null tells the caller that the dialog was not confirmed.
			string sResult = null;
			TextAreaEditorDlg dlg = new TextAreaEditorDlg();
			// set predefined editor content
			dlg.TextValue = sValue;
			if(DialogResult.OK == dlg.ShowDialog()) {
				// return Updated editor content
				sResult = dlg.TextValue;
			}
			// A form shown with ShowDialog is not disposed on close, so it is disposed here after
			// its text has been read.
			dlg.Dispose();
			return sResult;
		}
	}
