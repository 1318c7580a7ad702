using System;
using System.IO;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Actions;

namespace Elrevia.Together.DesignPatterns.UI.Templet
{
	/// <summary>
	/// Saves the selected elements as a templet: the general data of the new pattern on the left,
	/// its design tree (inputs, outputs, locals, body) with the selected node's properties on the
	/// right; Save writes the file to the user's templets, adds it to the registry and lists it at the
	/// top of the pattern tree.
	/// </summary>
	internal class CreateTempletWizard : Form
	{
		private TemplateEditor editor;
		private PropertyGrid pgGeneral = new PropertyGrid();
		private TreeView trvDesign = new TreeView();
		private PropertyGrid pgNode = new PropertyGrid();
		private ComboBox cmbVisibility = new ComboBox();
		private Button btnAdd = new Button();
		private Button btnDelete = new Button();
		private Button btnRename = new Button();
		private Button btnSave = new Button();
		private Button btnCancel = new Button();
		private TextBox txtMessage = new TextBox();

		public CreateTempletWizard(IActionContext context)
		{
			editor = new TemplateEditor(context);
			Text = PatternResources.GetString("$dlg_save_template_title");
			Width = 760;
			Height = 520;
			StartPosition = FormStartPosition.CenterParent;

			pgGeneral.SetBounds(8, 8, 300, 430);
			pgGeneral.ToolbarVisible = false;
			// Mono's grid leaves out a category holding a property of its own name (Description).
			pgGeneral.PropertySort = PropertySort.Alphabetical;
			pgGeneral.SelectedObject = editor.GeneralData;
			trvDesign.SetBounds(316, 8, 200, 400);
			trvDesign.HideSelection = false;
			pgNode.SetBounds(524, 8, 220, 400);
			pgNode.ToolbarVisible = false;
			cmbVisibility.SetBounds(316, 414, 80, 24);
			cmbVisibility.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbVisibility.Items.AddRange(Enum.GetNames(typeof(ViewLocation)));
			cmbVisibility.SelectedIndex = 0;
			SetButton(btnAdd, "$dlg_save_template_add", 400, 414);
			SetButton(btnDelete, "$dlg_save_template_delete", 480, 414);
			SetButton(btnRename, "$dlg_save_template_rename", 560, 414);
			txtMessage.SetBounds(8, 446, 560, 24);
			txtMessage.ReadOnly = true;
			SetButton(btnSave, "$dlg_save_template_save", 584, 446);
			SetButton(btnCancel, "$dlg_save_template_cancel", 664, 446);
			btnCancel.DialogResult = DialogResult.Cancel;
			CancelButton = btnCancel;
			Controls.AddRange(new Control[] { pgGeneral, trvDesign, pgNode, cmbVisibility, btnAdd, btnDelete, btnRename, txtMessage, btnSave, btnCancel });

			editor.LoadTree(trvDesign, new TemplateParameterList(editor.Subjects), true);
			trvDesign.ExpandAll();
			btnDelete.Enabled = false;
			btnRename.Enabled = false;

			pgGeneral.PropertyValueChanged += new PropertyValueChangedEventHandler(OnGeneralChanged);
			trvDesign.AfterSelect += new TreeViewEventHandler(OnNodeSelected);
			pgNode.PropertyValueChanged += new PropertyValueChangedEventHandler(OnNodeChanged);
			btnAdd.Click += new EventHandler(OnAdd);
			btnDelete.Click += new EventHandler(OnDelete);
			btnRename.Click += new EventHandler(OnRename);
			btnSave.Click += new EventHandler(OnSave);
		}

		private static void SetButton(Button button, string textKey, int left, int top)
		{
			button.Text = PatternResources.GetString(textKey);
			button.SetBounds(left, top, 76, 24);
		}

		private void OnGeneralChanged(object sender, PropertyValueChangedEventArgs e)
		{
			if (e.ChangedItem.PropertyDescriptor.Name == "Name")
				RenamePatternShape(trvDesign.Nodes);
		}

		/// <summary>
		/// The tree was built with the templet's name then given as the name of its pattern shape (the
		/// node before its patternUPID): a name typed later goes there too.
		/// </summary>
		private void RenamePatternShape(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				TypedNodeData data = ((DesignTreeNode)node.Tag).Data as TypedNodeData;
				TypedNodeData next = node.NextNode == null ? null : ((DesignTreeNode)node.NextNode.Tag).Data as TypedNodeData;
				if (data != null && next != null && data.Name == "name" && next.Name == "patternUPID")
				{
					data.Description = editor.GeneralData.Name;
					node.Text = data.GetCaption();
				}
				RenamePatternShape(node.Nodes);
			}
		}

		private void OnNodeSelected(object sender, TreeViewEventArgs e)
		{
			editor.ShowNodeProperties(e.Node, pgNode);
			editor.SetButtonStates(e.Node, btnDelete, btnRename);
		}

		private void OnNodeChanged(object sender, PropertyValueChangedEventArgs e)
		{
			editor.RefreshSelectedText(trvDesign);
		}

		private void OnAdd(object sender, EventArgs e)
		{
			editor.AddChildNodes(trvDesign, cmbVisibility);
		}

		private void OnDelete(object sender, EventArgs e)
		{
			editor.RemoveSelected(trvDesign);
		}

		/// <summary>
		/// The name is edited in the node's property grid.
		/// </summary>
		private void OnRename(object sender, EventArgs e)
		{
			pgNode.Focus();
		}

		private void OnSave(object sender, EventArgs e)
		{
			if (!editor.ValidateName(txtMessage) || !editor.ValidateBody(txtMessage))
			{
				return;
			}
			Directory.CreateDirectory(AppEnvironment.GetInstance().GetUserPath("templets"));
			if (!editor.SaveTemplate())
			{
				txtMessage.Text = PatternResources.GetFormattedString("$error_save_template_write", editor.TemplatePath);
				return;
			}
			PatternRegistry.GetRegistry().Synchronize();
			IShortcutItem root = PatternRegistry.GetShortcutRepository().Root;
			root.Paste(root.CreatePattern(editor.GeneralData.Name, editor.GeneralData.Upid), null);
			PatternRegistry.GetShortcutRepository().Save();
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
