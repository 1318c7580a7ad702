/*
 * Node data with a view location, an offset kept as text and a hidden checked flag; new entries
 * use Auto and the offset "10".
 */
using System.ComponentModel;

internal partial class ValueNodeData : NodeData
{
	private string offset;
	private bool isChecked;

	public ValueNodeData()
	{
		kind = ViewLocation.Auto;
		// GetNextOffset parses this string, and text that fails to parse counts as 0 there.
		offset = "10";
	}

	[Description("ViewLocation")]
	public ViewLocation Kind
	{
		get
		{
			return kind;
		}
		set
		{
		   kind = value;
		}
	}
	[Description("ViewOffset")]
	public string Value
	{
		get
		{
			return offset;
		}
		set
		{
		   offset = value;
		}
	}

	[ReadOnly(true), Browsable(false)]
	public bool IsChecked
	{
		get
		{
			return isChecked;
		}
		set
		{
		   isChecked = value;
		}
	}
}
