/*
 * Keeps requirements whose owner's name equals the chosen user name; the options list the
 * project's user names.
 */
using System;

// req filter by owner
internal class OwnerFilter: ConfigurableFilter
{
	public OwnerFilter(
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
        // A requirement without an owner yields a null name, which matches no non-null option.
        string ownerName = null;
        if (SvrReq.Owner != null)
            ownerName = ((Starbase.CaliberRM.Interop.IUser)SvrReq.Owner).Name;
        return System.Object.Equals(ownerName, Option);
	}
}
