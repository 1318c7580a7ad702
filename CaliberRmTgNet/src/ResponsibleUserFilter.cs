/*
 * Keeps requirements where any responsible user's name equals the chosen user name; the options
 * list the project's user names.
 */
using System;

// req filter by responsible user
internal class ResponsibleUserFilter: ConfigurableFilter
{
	public ResponsibleUserFilter(
	string Id, 
	string Title, 
	string DescFormat)
		: base(Id, Title, DescFormat)
	{
	}

	public override SelectOption[] GetOptions() 
	{
		return ConfigurableFilter.CreateOptions(CaliberClient.GetInstance().GetUserNames());	// get all user names for current project
	}

	public override bool Test(
	Starbase.CaliberRM.Interop.IRequirement SvrReq, 
	string Option )
	{
		string[] userNames=CaliberClient.GetInstance().GetResponsibleUserNames(SvrReq);
		// A requirement with no responsible users never passes, because the loop never sets found.
		bool found=false;
		foreach (string userName in userNames)
			if (System.Object.Equals(userName, Option))
			{
				found=true;
				break;
			}
		return found;
	}
}
