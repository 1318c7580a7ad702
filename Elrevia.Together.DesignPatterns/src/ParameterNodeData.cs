/*
 * Input parameter data for the property grid, adding a display name, a description, a default
 * value and a hidden validation string to the inherited name and multiplicity.
 */
using System.ComponentModel;

internal class ParameterNodeData : NamedNodeData
{
	private string displayName;
	private string description;
	private string defaultValue;
	/// <summary>
	/// valid stays null until set; the writer leaves the attribute out when it is null or empty.
	/// </summary>
	private string valid;

	public ParameterNodeData(string sName) : base(sName)
	{
		displayName = "Enter display name here...";
		description = "Enter description here...";
		defaultValue = "";
	}

	/// <summary>
	/// This Name hides the base Name and exposes the display name; the identifier is reached only
	/// through a NamedNodeData reference, which is how the file writer gets both.
	/// </summary>
	[Description("ArgumentDisplayName")]
	public new string Name
	{
		get
		{
			return displayName;
		}
		set
		{
		   displayName = value;
		}
	}

	[Description("ArgumentDescription")]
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

	[Description("ArgumentDefaultValue")]
	public string DefaultValue
	{
		get
		{
			return defaultValue;
		}
		set
		{
		   defaultValue = value;
		}
	}

	[ReadOnly(true), Browsable(false)]
	public string Valid
	{
		get
		{
			return valid;
		}
		set
		{
		   valid = value;
		}
	}

	/// <summary>
	/// The caption is the identifier from the base class, not the display name.
	/// </summary>
	public override string GetCaption()
	{
		return base.Name;
	}
}
