/*
 * Keeps requirements whose status list value exactly equals the chosen option; the options are the
 * project's status values, sorted by name.
 */
using System;
using Starbase.CaliberRM.Interop;

internal class StatusFilter: ConfigurableFilter
{
	public StatusFilter(
	string Id, 
	string Title, 
	string DescFormat)
		: base(Id, Title, DescFormat)
	{
	}

	public override SelectOption[] GetOptions() 
	{
		return ConfigurableFilter.CreateOptions(CaliberClient.GetInstance().GetRequirementStatusValues());	// get all requirement statuses from project
	}

	public override bool Test(
	Starbase.CaliberRM.Interop.IRequirement SvrReq, 
	string Option )
	{
		// A status that is not a list value makes this cast throw, which PassesFilters treats as a
		// rejection.
		string status=(string)((IUDAListValue)SvrReq.Status).SelectedValue;
		return System.Object.Equals(status, Option);
	}
}
