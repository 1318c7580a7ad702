/*
 * Lists every item of the pattern registry as a row of name and UPID, preselects the rows whose
 * UPID equals the constructor argument, and shows the properties of a single selected row in a
 * property grid. When OK is clicked, the handler joins the UPIDs of all selected rows into one
 * comma-separated string, which SelectedPatternUpids returns, and saves the registry, while the
 * button's DialogResult ends the modal dialog. Cancel leaves SelectedPatternUpids null and the
 * registry unsaved.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

namespace Elrevia.Together.DesignPatterns.UI
{
	/// <summary>
	/// Lists the patterns of the registry, shows the properties of the one selected for editing and
	/// hands back the UPIDs chosen (comma-separated). OK saves the registry.
	/// </summary>
	public class PatternRegistryDialog : Form
	{
		private ListView listPatterns = new ListView();
		private PropertyGrid gridProperties = new PropertyGrid();
		private Button btnOK = new Button();
		private Button btnCancel = new Button();
		private string selectedUpids;

		public PatternRegistryDialog(string upid)
		{
			Text = PatternResources.GetString("$dlg_pattern_registry_title");
			Size = new Size(640, 420);
			listPatterns.View = View.Details;
			listPatterns.FullRowSelect = true;
			listPatterns.HideSelection = false;
			listPatterns.Columns.Add(PatternResources.GetString("$dlg_pattern_registry_name"), 220, HorizontalAlignment.Left);
			listPatterns.Columns.Add(PatternResources.GetString("$dlg_pattern_registry_upid"), 160, HorizontalAlignment.Left);
			listPatterns.SetBounds(8, 8, 380, 330);
			gridProperties.SetBounds(396, 8, 228, 330);
			gridProperties.ToolbarVisible = false;
			btnOK.Text = "OK";
			btnOK.DialogResult = DialogResult.OK;
			btnOK.SetBounds(460, 350, 80, 26);
			btnCancel.Text = PatternResources.GetString("$dlg_cancel");
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.SetBounds(546, 350, 80, 26);
			Controls.AddRange(new Control[] { listPatterns, gridProperties, btnOK, btnCancel });
			// With OK as AcceptButton, pressing Enter clicks it, so OnOK also runs from the
			// keyboard.
			AcceptButton = btnOK;
			CancelButton = btnCancel;

			IRegistryItemCollection items = PatternRegistry.GetRegistry().Items;
			for (int i = 0; i < items.Count; i++)
			{
				ListViewItem row = new ListViewItem(new string[] { items[i].Name, items[i].UPID });
				row.Tag = items[i];
				listPatterns.Items.Add(row);
				// A null upid selects no row, because string Equals returns false for null.
				row.Selected = items[i].UPID.Equals(upid);
			}
			listPatterns.SelectedIndexChanged += new EventHandler(OnSelectionChanged);
			btnOK.Click += new EventHandler(OnOK);
			// Called once by hand so the grid matches the preselected row before the user changes
			// anything.
			OnSelectionChanged(this, EventArgs.Empty);
		}

		/// <summary> UPIDs of the selected patterns, comma-separated; null when none is selected </summary>
		public string SelectedPatternUpids
		{
			get { return selectedUpids; }
		}

		private void OnSelectionChanged(object sender, EventArgs e)
		{
			// Zero or several selected rows clear the grid, because only a single item's
			// properties are shown.
			gridProperties.SelectedObject = listPatterns.SelectedItems.Count == 1 ? listPatterns.SelectedItems[0].Tag : null;
		}

		private void OnOK(object sender, EventArgs e)
		{
			ArrayList upids = new ArrayList();
			foreach (ListViewItem row in listPatterns.SelectedItems)
				upids.Add(((IRegistryItem)row.Tag).UPID);
			// For example, rows with UPIDs A and B give "A,B", and no selection gives null, which
			// callers test for. The registry is saved in both cases.
			selectedUpids = upids.Count == 0 ? null : String.Join(",", (string[])upids.ToArray(typeof(string)));
			PatternRegistry.GetRegistry().Save();
		}
	}
}
