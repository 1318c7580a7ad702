/*
 * Node data with a name and a value multiplicity, edited in a property grid; the name is also the
 * tree caption.
 */
using System;
using System.ComponentModel;

internal partial class NamedNodeData : NodeData
{
	private string name;

	public NamedNodeData(string sName)
	{
		name = sName;
		// New entries start single-valued.
		type = ValueKind.Single;
	}

	[Description("ArgumentName")]
	public string Name
	{
		get
		{
			return name;
		}
		set
		{
		   name = value;
		}
	}

	[Description("ArgumentMultiplicity")]
	public ValueKind Type
	{
		get
		{
			return type;
		}
		set
		{
			type = value;
		}
	}

	public override string GetCaption()
	{
		return name;
	}
}
