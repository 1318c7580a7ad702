/*
 * Node data for a shape or reference entry, holding a name, a description and a container kind for
 * the property grid.
 */
using System.ComponentModel;

internal partial class TypedNodeData : NodeData
{
	private string name;
	private string description;

	public TypedNodeData()
	{
		name = "";
		description = "";

		// New entries start with empty strings and no container kind.
		kind = ContainerKind.None;
	}

	[Description("ShapeDisplayModeName")]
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

	/// <summary>
	/// ReadOnly affects only the property grid; code can still set Description and Kind.
	/// </summary>
	[Description("ReferenceQualifierName"), ReadOnly(true)]
	public string Description
	{
		get
		{
			return description;
		}
		set
		{
		   description = value;
		}
	}

	[Description("ReferenceContainerType"), ReadOnly(true)]
	public ContainerKind Kind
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
}
