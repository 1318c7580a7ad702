/*
 * Two forms for working with PIM to PSM transforms, both filling a drop-down with the Transform
 * objects of a TransformTable, loaded from file when none is passed. The options form shows the
 * mappings of the selected transform, lets a registry pattern id replace a mapping's pattern in
 * place, and writes the table on OK. The transform form takes the selected transform and builds
 * its result in a new package next to the diagram. Each form sets DialogResult.OK and closes only
 * when its OK work goes through.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Model.Elements;

/// <summary>
/// Options of the PIM to PSM transforms: each transform's mappings (metaclass, conditions, pattern
/// applied); a mapping takes the pattern chosen among the enabled registry items. OK writes
/// Transforms.xml.
/// </summary>
internal class TransformOptionsDialog : Form
{
	/// <summary>
	/// Assign edits the mappings of this table in place, and OnOK saves this same object.
	/// </summary>
	private TransformTable transforms;
	private ComboBox cmbTransforms = new ComboBox();
	private ListView lvMappings = new ListView();
	private ComboBox cmbPatterns = new ComboBox();
	private Button btnAssign = new Button();
	private Button btnOK = new Button();
	private Button btnCancel = new Button();

	public TransformOptionsDialog(TransformTable transforms, ArrayList items)
	{
		this.transforms = transforms == null ? TransformTable.Load() : transforms;
		Text = "Transform options";
		Width = 560;
		Height = 400;
		cmbTransforms.SetBounds(8, 8, 528, 24);
		cmbTransforms.DropDownStyle = ComboBoxStyle.DropDownList;
		lvMappings.SetBounds(8, 40, 528, 240);
		lvMappings.View = View.Details;
		lvMappings.FullRowSelect = true;
		lvMappings.Columns.Add("Metaclass", 140, HorizontalAlignment.Left);
		lvMappings.Columns.Add("Conditions", 220, HorizontalAlignment.Left);
		lvMappings.Columns.Add("Pattern", 160, HorizontalAlignment.Left);
		cmbPatterns.SetBounds(8, 290, 420, 24);
		cmbPatterns.DropDownStyle = ComboBoxStyle.DropDownList;
		// The pattern list holds UPID strings, which OnAssign casts back to string; items must
		// contain only IRegistryItem objects or this cast throws.
		foreach (IRegistryItem item in items)
		{
			cmbPatterns.Items.Add(item.UPID);
		}
		btnAssign.Text = "Assign";
		btnAssign.SetBounds(436, 290, 100, 24);
		btnOK.Text = "OK";
		btnOK.SetBounds(350, 330, 88, 26);
		btnCancel.Text = PatternResources.GetString("$dlg_cancel");
		btnCancel.DialogResult = DialogResult.Cancel;
		btnCancel.SetBounds(448, 330, 88, 26);
		CancelButton = btnCancel;
		Controls.AddRange(new Control[] { cmbTransforms, lvMappings, cmbPatterns, btnAssign, btnOK, btnCancel });

		// The items are Transform objects, shown by their ToString name, and OnTransformChanged
		// casts the selection back to Transform.
		for (int i = 0; i < this.transforms.Size(); i++)
		{
			cmbTransforms.Items.Add(this.transforms.GetTransform(i));
		}
		// The handler is attached before index 0 is selected, so that selection fills the list
		// with the first transform's mappings.
		cmbTransforms.SelectedIndexChanged += new EventHandler(OnTransformChanged);
		btnAssign.Click += new EventHandler(OnAssign);
		btnOK.Click += new EventHandler(OnOK);
		if (cmbTransforms.Items.Count > 0)
		{
			cmbTransforms.SelectedIndex = 0;
		}
	}

	private void OnTransformChanged(object sender, EventArgs e)
	{
		lvMappings.Items.Clear();
		Transform transform = cmbTransforms.SelectedItem as Transform;
		for (int i = 0; i < transform.NodeMappingSize(); i++)
		{
			TransformNode mapping = transform.GetNodeMapping(i);
			string conditions = "";
			for (int j = 0; j < mapping.GetConditionsSize(); j++)
			{
				// For conditions a=1 and b=2 this builds "a=1, b=2"; with no conditions the cell
				// stays empty.
				conditions += (j > 0 ? ", " : "") + mapping.GetCondition(j).GetName() + "=" + mapping.GetCondition(j).GetValue();
			}
			// A mapping with no pattern shows an empty Pattern cell.
			ListViewItem row = new ListViewItem(new string[] { mapping.GetMetaclass(), conditions, mapping.GetPattern() == null ? "" : mapping.GetPattern().GetUPID() });
			// The row keeps its TransformNode so OnAssign can change the mapping behind it.
			row.Tag = mapping;
			lvMappings.Items.Add(row);
		}
	}

	private void OnAssign(object sender, EventArgs e)
	{
		// Nothing happens unless exactly one row and a pattern are selected.
		if (lvMappings.SelectedItems.Count == 1 && cmbPatterns.SelectedItem != null)
		{
			ListViewItem row = lvMappings.SelectedItems[0];
			((TransformNode)row.Tag).SetPattern((string)cmbPatterns.SelectedItem);
			// The cell is updated directly rather than refilling the list, keeping the selection.
			row.SubItems[2].Text = (string)cmbPatterns.SelectedItem;
		}
	}

	private void OnOK(object sender, EventArgs e)
	{
		// When Save returns false the form stays open with no DialogResult set.
		if (new TransformTableWriter(transforms).Save())
		{
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}

/// <summary>
/// Transforms a platform-independent diagram into a platform-specific one: the elements on the
/// diagram, their members and the links between them are made again, by the patterns of the
/// chosen transform, in a new package named after the transform beside the diagram.
/// </summary>
internal class TransformPimToPsmDialog : Form
{
	private Element diagram;
	private ComboBox cmbTransforms = new ComboBox();
	private Button btnOK = new Button();
	private Button btnCancel = new Button();

	public TransformPimToPsmDialog(Element diagram, TransformTable transforms)
	{
		this.diagram = diagram;
		// A table loaded here is used only to fill the drop-down and is not kept.
		if (transforms == null)
		{
			transforms = TransformTable.Load();
		}
		Text = "Transform PIM to PSM";
		Width = 360;
		Height = 130;
		cmbTransforms.SetBounds(8, 8, 328, 24);
		cmbTransforms.DropDownStyle = ComboBoxStyle.DropDownList;
		btnOK.Text = "OK";
		btnOK.SetBounds(150, 50, 88, 26);
		btnCancel.Text = PatternResources.GetString("$dlg_cancel");
		btnCancel.DialogResult = DialogResult.Cancel;
		btnCancel.SetBounds(248, 50, 88, 26);
		CancelButton = btnCancel;
		Controls.AddRange(new Control[] { cmbTransforms, btnOK, btnCancel });
		for (int i = 0; i < transforms.Size(); i++)
		{
			cmbTransforms.Items.Add(transforms.GetTransform(i));
		}
		if (cmbTransforms.Items.Count > 0)
		{
			cmbTransforms.SelectedIndex = 0;
		}
		btnOK.Click += new EventHandler(OnOK);
	}

	private void OnOK(object sender, EventArgs e)
	{
		Transform transform = cmbTransforms.SelectedItem as Transform;
		// When no transform is selected or the diagram is not a ReferenceCollection, OK does
		// nothing and the form stays open.
		ReferenceCollection source = diagram as ReferenceCollection;
		if (transform == null || source == null)
		{
			return;
		}
		// The package is created under the diagram's parent and then named after the transform.
		Entity target = source.getParent().createChildEntity("Package", null);
		target.setPropertyValue("$name", transform.GetName());
		new TransformApplier(source, target, source).Apply(new TransformExecutor(transform));
		DialogResult = DialogResult.OK;
		Close();
	}
}
