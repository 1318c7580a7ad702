/*
 * Keeps requirements where any responsible group's name equals the chosen group name; the options
 * list the project's group names.
 */
using System;

// req filter by responsible group
internal class ResponsibleGroupFilter: ConfigurableFilter
{
	public ResponsibleGroupFilter(
	string Id, 
	string Title, 
	string DescFormat)
		: base(Id, Title, DescFormat)
	{
	}

	public override SelectOption[] GetOptions() 
	{
		return ConfigurableFilter.CreateOptions(CaliberClient.GetInstance().GetGroupNames());	// get all group names for current project
	}

	public override bool Test(
	Starbase.CaliberRM.Interop.IRequirement SvrReq, 
	string Option )
	{
		string[] groupNames=CaliberClient.GetInstance().GetResponsibleGroupNames(SvrReq);
		// A requirement with no responsible groups never passes, because the loop never sets
		// found.
		bool found=false;
		foreach (string groupName in groupNames)
			if (System.Object.Equals(groupName, Option))
			{
				found=true;
				break;
			}
		return found;
	}
}
