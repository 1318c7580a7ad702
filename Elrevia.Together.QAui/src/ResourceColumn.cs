/*
 * Supplies the "resource" column, which shows and sorts by the name of the message position's
 * scope, with a localized header and a width that is either saved or 60 by default.
 */
using System;
using System.Windows.Forms;
using com.elrevia.velbero.core.plugin.audit;

internal class ResourceColumn : IAuditColumn
{
	private string header;

	private ColumnHeader columnHeader = new ColumnHeader();

	public ResourceColumn()
	{
		this.header = ResourceStrings.GetText("audit.table.column." + this.ColumnId);
		this.columnHeader.Text = this.Header;
		int width = ColumnSet.GetSavedWidth(this.ColumnId);
		this.columnHeader.Width = ((width == 0) ? 60 : width);
	}

	public string Header
	{
		get
		{
			return this.header;
		}
	}

	public ColumnHeader ColumnHeader
	{
		get
		{
			return this.columnHeader;
		}
	}

	public string ColumnId
	{
		get
		{
			return "resource";
		}
	}

	public string GetName(com.elrevia.velbero.core.plugin.audit.IAuditMessage message)
	{
		try
		{
			// A null position, scope or name, or an exception, yields an empty string.
			if (message.getPosition() != null && message.getPosition().getScope() != null)
			{
				string name = message.getPosition().getScope().getName();
				if (name != null)
				{
					return name;
				}
			}
		}
		catch (Exception)
		{
		}
		return "";
	}

	public IComparable GetValue(com.elrevia.velbero.core.plugin.audit.IAuditMessage message)
	{
		return this.GetName(message);
	}
}
