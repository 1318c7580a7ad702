using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DesignPatterns.UI
{
	/// <summary>
	/// Applies a participant handler of a pattern to the pattern element of the context: shows the
	/// handler's parameters, and on OK applies it, listing the errors if it cannot. A handler the
	/// licence does not allow shows its parameters greyed, and OK stays disabled.
	/// </summary>
	internal class PatternActionWizard : Form
	{
		private IPattern pattern;
		private TextBox txtErrors = new TextBox();
		private Button btnOK = new Button();
		private Button btnCancel = new Button();

		public PatternActionWizard(IRegistryItem item, IActionContext context)
		{
			Text = item.Name;
			Size = new Size(480, 420);
			btnOK.Text = "OK";
			btnOK.SetBounds(290, 350, 80, 26);
			btnCancel.Text = PatternResources.GetString("$dlg_cancel");
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.SetBounds(376, 350, 80, 26);
			txtErrors.Multiline = true;
			txtErrors.ReadOnly = true;
			txtErrors.SetBounds(8, 260, 448, 80);
			Controls.AddRange(new Control[] { txtErrors, btnOK, btnCancel });
			CancelButton = btnCancel;
			btnOK.Click += new EventHandler(OnOK);

			Entity entity = ModelSearchHelper.GetEntity(context.Subject);
			bool allowed = PatternResources.IsPatternAllowed(item.UPID);
			pattern = PatternManagerAccess.Manager.GetPattern(item.UPID);
			if (pattern != null && pattern.Prepare())
			{
				pattern.GetProperties()["$container"] = entity.getUniqueName().getID();
				// As the pattern wizard does: what is made is shown on the class diagram that holds the pattern.
				Entity diagram = PatternHelper.FindDiagramForElement(context.Subject, true);
				if (diagram != null && "Class Diagram".Equals(diagram.getUniqueName().getMetaclass()))
					pattern.GetProperties()["$class_diagram"] = diagram.getUniqueName().getID();
				Control ui = pattern.GetProperties()["$ui"] as Control;
				if (ui != null)
				{
					ui.SetBounds(8, 8, 448, 244);
					Controls.Add(ui);
					if (ui is PropertyGrid && !allowed)
					{
						ui.Enabled = false;
						((PropertyGrid)ui).ViewForeColor = SystemColors.GrayText;
					}
				}
			}
			ShowErrors();
			btnOK.Enabled = btnOK.Enabled && allowed;
		}

		private void OnOK(object sender, EventArgs e)
		{
			if (pattern != null && pattern.CanApply() && pattern.Apply())
			{
				DialogResult = DialogResult.OK;
				Close();
				return;
			}
			ShowErrors();
		}

		private void ShowErrors()
		{
			txtErrors.Clear();
			ArrayList errors = pattern == null ? null : pattern.GetProperties()["$out_errors"] as ArrayList;
			if (errors == null)
				return;
			foreach (object error in errors)
			{
				IPatternError patternError = error as IPatternError;
				if (patternError == null && error is PatternError)
					patternError = new PatternErrorAdapter((PatternError)error);
				if (patternError != null)
					txtErrors.AppendText(patternError.Message + Environment.NewLine);
			}
			btnOK.Enabled = pattern != null;
		}
	}
}
