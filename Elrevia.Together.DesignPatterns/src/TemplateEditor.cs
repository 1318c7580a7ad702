/*
 * Drives the template-creation dialog. The constructor turns the current selection into UI
 * parameters, derives the general header data from them and picks a free file name. The Populate
 * methods fill combo and checked list boxes. LoadTree builds the design tree and mirrors it into a
 * TreeView. The remaining methods keep the TreeView, property grid and buttons in step with the
 * DesignTreeNode model. ValidateName and ValidateBody report problems into a text box, and
 * SaveTemplate writes the header and tree to the user's templet folder.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.DesignPatterns.UI.Templet;

internal class TemplateEditor
{
	private TemplateData.PatternGeneralData generalData;
	/// <summary>
	/// The root is created once with its five fixed sections; ValidateBody and the writer reach the
	/// Body section by index 4.
	/// </summary>
	private DesignTreeNode designTree = DesignTreeNode.CreateRoot();
	private ArrayList selectedUIParameters = new ArrayList();

	public TemplateEditor(IActionContext context)
	{
		// The parameters must be collected first, because PatternGeneralData derives everything
		// from that list; CreateFileName runs last, since it may also rename generalData.
		bool linkPattern = this.initializeUIParameters(selectedUIParameters, context);
		generalData = new TemplateData.PatternGeneralData(selectedUIParameters, linkPattern);
		generalData.FileName = this.CreateFileName();
	}

	public TemplateData.PatternGeneralData GeneralData
	{
		get
		{
			return generalData;
		}
	}

	public void PopulateTargets(ComboBox targetCtrl)
	{
		targetCtrl.Items.Clear();
		targetCtrl.Items.Add("Source Code");
		targetCtrl.Items.Add("Design");
	}

	public void PopulateCategories(ComboBox targetCtrl)
	{
		targetCtrl.Items.Clear();
		targetCtrl.Items.Add("Unused");
		targetCtrl.Items.Add("Class");
		targetCtrl.Items.Add("Link");
		targetCtrl.Items.Add("Member");
	}

	/// <summary>
	/// Each item shows the resource text for "$pattern_diagram_" plus its metaclass and keeps the
	/// metaclass for reading back; all items start unchecked.
	/// </summary>
	public void PopulateDiagrams(CheckedListBox targetCtrl)
	{
		targetCtrl.Items.Clear();
		foreach (string sContainer in MetaclassLists.GetDiagramMetaclasses())
		{
			targetCtrl.Items.Add(new PatternCheckItem(PatternResources.GetString("$pattern_diagram_" + sContainer), sContainer), false);
		}
	}

	public void PopulateShapeTypes(CheckedListBox targetCtrl)
	{
		targetCtrl.Items.Clear();
		// A link pattern lists the linking metaclasses collected for each diagram metaclass.
		// Otherwise the list holds their child metaclasses, plus Project when Package is present
		// without it, and ends with a generic "diagram" entry.
		if (GeneralData.LinkPattern)
		{
			ArrayList arrmetaclasses = new ArrayList();
			foreach (string metaclass in MetaclassLists.GetDiagramMetaclasses())
			{
				MetaInfoCollector.CollectLinkingMetaclasses(metaclass, arrmetaclasses);
			}
			foreach (string metaclass in arrmetaclasses)
			{
				targetCtrl.Items.Add(new PatternCheckItem(PatternResources.GetString("$pattern_shapetype_" + metaclass), metaclass), false);
			}
		}
		else
		{
			ArrayList arrmetaclasses = new ArrayList();
			foreach (string sContainer in MetaclassLists.GetDiagramMetaclasses())
			{
				MetaInfoCollector.CollectChildMetaclasses(sContainer, arrmetaclasses);
			}
			if (!arrmetaclasses.Contains("Project") && arrmetaclasses.Contains("Package"))
			{
				arrmetaclasses.Add("Project");
			}
			foreach (string metaclass in arrmetaclasses)
			{
				targetCtrl.Items.Add(new PatternCheckItem(PatternResources.GetString("$pattern_shapetype_" + metaclass), metaclass), false);
			}
			targetCtrl.Items.Add(new PatternCheckItem(PatternResources.GetString("$pattern_shapetype_diagram"), "diagram"), false);
		}
	}

	/// <summary>
	/// The TreeView is rebuilt from scratch. The root gets a top TreeNode, PatternDiagramBuilder
	/// fills the model from the parameters, and AddToTree with addSelf false hangs the root's
	/// sections under that top node. BeginUpdate and EndUpdate suppress redraws while this happens.
	/// </summary>
	public void LoadTree(TreeView targetCtrl, TemplateParameterList parameters, bool selectable)
	{
		targetCtrl.BeginUpdate();
		targetCtrl.Nodes.Clear();
		TreeNode topNode = targetCtrl.Nodes.Add(designTree.GetCaption());
		topNode.Tag = designTree;
		PatternDiagramBuilder builder = new PatternDiagramBuilder(designTree, generalData);
		builder.GeneratePattern(parameters, selectable);
		designTree.AddToTree(topNode, false);
		targetCtrl.EndUpdate();
	}

	/// <summary>
	/// Returns false at once if the list is already filled, so a second call adds no duplicates.
	/// Subjects without an entity, and patterns or pattern links, are skipped; a link is kept only
	/// when it is the sole subject, which makes this a link pattern.
	/// </summary>
	private bool initializeUIParameters(ArrayList _list, IActionContext context)
	{
		bool linkPattern = false;

		if (_list.Count > 0) {
			return linkPattern;
		}

		Hashtable htNames = new Hashtable();

		IElementEnumerator enumerator = context.GetSubjects();
		while (enumerator.MoveNext())
		{
			Element element = enumerator.CurrentElement;
			Entity entity = ModelSearchHelper.GetEntity(element);
			if (entity == null)
			{
				continue;
			}
			Reference reference = element as Reference;
			string metaclass = entity.getUniqueName().getMetaclass();
			if ("Pattern".Equals(metaclass) || "Pattern Link".Equals(metaclass))
			{
				continue;
			}
			// This is reassigned for every subject that gets past the pattern filter, so the value
			// returned is the one set by the last such subject.
			linkPattern = (context.SubjectCount == 1 && MetaInfoRegistry.IsLinkMetaclass(metaclass));
			// we can create a pattern from a link even if the link is part of the subjects
			if (!linkPattern && MetaInfoRegistry.IsLinkMetaclass(metaclass))
			{
				continue;
			}
			TemplateUIParameter item = new TemplateUIParameter(entity, reference);
			string name = item.Name;
			// A repeated name gets the first free numeric suffix. Example: with "A" and "A.1"
			// taken, a third "A" tries "A.1", then becomes "A.2".
			if (htNames.Contains(name))
			{
				int i = 1;
				while (true)
				{
					if (!htNames.Contains(name + "." + i))
					{
						item.Name = name + "." + i;
						break;
					}
					i++;
				}
			}
			// The stored keys are final names, so renamed entries also block later duplicates and
			// this Add never meets an existing key.
			htNames.Add(item.Name, name);
			_list.Add(item);
		}
		return linkPattern;
	}

	/// <summary>
	/// The grid gets the node's own NodeData object, so edits there change the model directly; a
	/// TreeNode without a model tag clears the grid.
	/// </summary>
	public void ShowNodeProperties(TreeNode targetNode, PropertyGrid targetActivePropertyGrid)
	{
		DesignTreeNode nodeData = targetNode.Tag as DesignTreeNode;
		if (nodeData != null)
		{
			targetActivePropertyGrid.SelectedObject = nodeData.Data;
			return;
		}
		targetActivePropertyGrid.SelectedObject = null;
	}

	/// <summary>
	/// A TreeNode without a model tag disables both buttons; otherwise the model node's own rules
	/// decide.
	/// </summary>
	public void SetButtonStates(TreeNode targetNode, Button _delete, Button _rename)
	{
		DesignTreeNode nodeData = targetNode.Tag as DesignTreeNode;
		if (nodeData != null)
		{
			_delete.Enabled = nodeData.CanDelete();
			_rename.Enabled = nodeData.CanRename();
			return;
		}
		_delete.Enabled = false;
		_rename.Enabled = false;
	}

	public void AddChildNodes(TreeView targetTree, ComboBox targetCtrl)
	{
		DesignTreeBuilder.PopulateChildNodes(targetTree, targetCtrl);
	}

	/// <summary>
	/// The model node is detached before its TreeNode is removed, and the selection then moves to
	/// the removed node's parent, held in previousSibling. A TreeNode without a model tag is left
	/// in place.
	/// </summary>
	public void RemoveSelected(TreeView targetCtrl)
	{
		TreeNode selectedNode = targetCtrl.SelectedNode;
		if (selectedNode == null)
		{
			return;
		}
		TreeNode previousSibling = selectedNode.Parent;
		DesignTreeNode nodeData = selectedNode.Tag as DesignTreeNode;
		if (nodeData != null)
		{
			nodeData.Detach();
			targetCtrl.BeginUpdate();
			selectedNode.Remove();
			targetCtrl.EndUpdate();
			targetCtrl.SelectedNode = previousSibling;
			targetCtrl.Focus();
		}
	}

	/// <summary>
	/// Reads the caption from the model again, so the TreeNode text catches up with edits made to
	/// the node's data elsewhere.
	/// </summary>
	public void RefreshSelectedText(TreeView targetTree)
	{
		TreeNode selectedNode = targetTree.SelectedNode;
		if (selectedNode == null)
		{
			return;
		}
		DesignTreeNode nodeData = selectedNode.Tag as DesignTreeNode;
		if (nodeData != null)
		{
			targetTree.BeginUpdate();
			selectedNode.Text = nodeData.GetCaption();
			targetTree.EndUpdate();
		}
	}

	/// <summary>
	/// Returns the writer's result, which is false whenever writing throws.
	/// </summary>
	public bool SaveTemplate()
	{
		TemplateFileWriter saver = new TemplateFileWriter(generalData, designTree, this.TemplatePath);
		return saver.WriteFile();
	}

	/// <summary>
	/// The path follows FileName, so it changes whenever the user edits the file name.
	/// </summary>
	public string TemplatePath
	{
		get
		{
			return AppEnvironment.GetInstance().GetUserPath("templets\\" + generalData.FileName);
		}
	}

	/// <summary>
	/// Tries Pattern1.xml, Pattern2.xml and so on until no such file exists in the templet folder;
	/// above 1, the number is also appended to the default pattern name. Example: with Pattern1.xml
	/// and Pattern2.xml present, it returns Pattern3.xml and the name ends in " 3".
	/// </summary>
	private string CreateFileName()
	{
		string returnValue = "";
		int fileNameSequence = 0;
		string designTreeFileName;
		do 
		{
			fileNameSequence++;
			returnValue = "Pattern" + fileNameSequence.ToString() + ".xml";
			designTreeFileName = AppEnvironment.GetInstance().GetUserPath() + "\\templets\\" + returnValue;
		}
		while (System.IO.File.Exists(designTreeFileName));
		if (fileNameSequence > 1)
		{
			generalData.Name = PatternResources.GetString("$dlg_save_template_new_name") + " " + fileNameSequence.ToString();
		}
		return returnValue;
	}

	/// <summary>
	/// Checks run in a fixed order, and the first failure's message goes into the text box: the
	/// .xml ending, characters not allowed in file names, an existing file, a non-blank name, then
	/// at least one diagram and one container metaclass. On success the text box is left unchanged.
	/// </summary>
	public bool ValidateName(TextBox targetCtrl)
	{
		bool result = false;
		string message = null;
		if (!generalData.FileName.EndsWith(".xml"))
		{
			message = PatternResources.GetString("$error_save_template_file_extension");
		}
		else if (generalData.FileName.IndexOf('\\') >= 0 || generalData.FileName.IndexOf('/') >= 0 || generalData.FileName.IndexOf(':') >= 0 || generalData.FileName.IndexOf('?') >= 0 || generalData.FileName.IndexOf('*') >= 0 || generalData.FileName.IndexOf('"') >= 0 || generalData.FileName.IndexOf('|') >= 0 || generalData.FileName.IndexOf('>') >= 0 || generalData.FileName.IndexOf('<') >= 0)
		{
			message = PatternResources.GetString("$error_save_template_file_name");
		}
		else
		{
			bool canOverwrite = true;
			if (System.IO.File.Exists(this.TemplatePath))
			{				
				message = PatternResources.GetString("$error_save_template_file_exist");
				// Any answer but Yes stops with a "file exists" message; with Yes, a read-only
				// file still blocks the save.
				if (MessageBox.Show(message, PatternResources.GetString("$error_save_template_file_exist_confirm"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				{
					message = PatternResources.GetString("$error_save_template_file_exist_message");
					canOverwrite = false;
				}
				else
				{
					System.IO.FileInfo file = new System.IO.FileInfo(this.TemplatePath);
					if ((file.Attributes  & System.IO.FileAttributes.ReadOnly) != 0)
					{
						message = PatternResources.GetFormattedString("$error_save_template_file_readonly", this.TemplatePath);
						canOverwrite = false;
					}
				}
			}
			if (canOverwrite)
			{
				if (generalData.Name == null || generalData.Name.Trim().Length == 0)
				{
					message = PatternResources.GetString("$error_save_template_name");
				}
				else if (generalData.DiagramMetaclasses.Count == 0)
				{
					message = PatternResources.GetString("$error_save_template_select_diagram");
				}
				else if (generalData.ContainerMetaclasses.Count == 0)
				{
					message = PatternResources.GetString("$error_save_template_select_container");
				}
				else
				{
					result = true;
				}
			}
		}
		if (!result)
		{
			targetCtrl.Text = message;
		}
		return result;
	}

	/// <summary>
	/// Index 4 is the Body section that CreateRoot always adds fifth; a body with no children
	/// fails.
	/// </summary>
	public bool ValidateBody(TextBox targetCtrl)
	{
		bool result = false;
		string message = null;
		if (designTree.GetChild(4).ChildCount == 0)
		{
			message = PatternResources.GetString("$error_save_template_empty_body");
		}
		else
		{
			result = true;
		}
		if (!result)
		{
			targetCtrl.Text = message;
		}
		return result;
	}

	/// <summary>
	/// Returns the live parameter list, not a copy.
	/// </summary>
	public ArrayList Subjects
	{
		get
		{
			return selectedUIParameters;
		}
	}
}
