/*
 * Defines the audit table's six columns in a fixed display order and turns a message into one
 * string and one sort key per column. Column widths survive rebuilding: building from an old set
 * copies its current header widths into a static table keyed by column id, and each new column
 * reads that table in its constructor.
 */
using System;
using System.Collections;
using com.elrevia.velbero.core.plugin.audit;

[System.Reflection.DefaultMemberAttribute("Item")]
internal class ColumnSet
{
	/// <summary>
	/// Shared by all sets; entries are overwritten on each rebuild and never removed.
	/// </summary>
	private static Hashtable savedWidths = new Hashtable();

	private ArrayList columns = new ArrayList();

	public ColumnSet(ColumnSet old)
	{
		if (old != null)
		{
			// Must run before the columns are created, because their constructors read the saved
			// widths.
			this.SaveWidths(old);
		}
		this.columns.Add(new AbbreviationColumn());
		this.columns.Add(new DescriptionColumn());
		this.columns.Add(new SeverityColumn());
		this.columns.Add(new ResourceColumn());
		this.columns.Add(new FolderColumn());
		this.columns.Add(new LineColumn());
	}

	/// <summary>
	/// Returns 0 for an unknown id, which the columns treat as a signal to use their default width.
	/// </summary>
	public static int GetSavedWidth(string id)
	{
		if (savedWidths.ContainsKey(id))
		{
			return (int)savedWidths[id];
		}
		return 0;
	}

	private void SaveWidths(ColumnSet old)
	{
		for (int i = 0; i < old.Count(); i++)
		{
			string id = old.GetColumn(i).ColumnId;
			int width = old.GetColumn(i).ColumnHeader.Width;
			savedWidths[id] = width;
		}
	}

	public int Count()
	{
		return this.columns.Count;
	}

	public IAuditColumn GetColumn(int item)
	{
		return this.columns[item] as IAuditColumn;
	}

	public string[] GetNames(com.elrevia.velbero.core.plugin.audit.IAuditMessage message)
	{
		// Index i of the result matches GetColumn(i), which is how AuditTreeItem maps a sort
		// column to its cell.
		string[] array = new string[this.Count()];
		for (int i = 0; i < this.Count(); i++)
		{
			IAuditColumn column = this.columns[i] as IAuditColumn;
			array[i] = column.GetName(message);
		}
		return array;
	}

	public object[] GetValues(com.elrevia.velbero.core.plugin.audit.IAuditMessage message)
	{
		object[] array = new object[this.Count()];
		for (int i = 0; i < this.Count(); i++)
		{
			IAuditColumn column = this.columns[i] as IAuditColumn;
			array[i] = column.GetValue(message);
		}
		return array;
	}
}
