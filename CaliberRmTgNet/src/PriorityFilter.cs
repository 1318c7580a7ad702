/*
 * Keeps requirements whose priority list value equals the chosen option; the options are the
 * project's priority values, sorted by name.
 */
using System;
using Starbase.CaliberRM.Interop;

internal class PriorityFilter: ConfigurableFilter
{
	public PriorityFilter(
	string Id, 
	string Title, 
	string DescFormat)
		: base(Id, Title, DescFormat)
	{
	}

	public override SelectOption[] GetOptions() 
	{
		return ConfigurableFilter.CreateOptions(CaliberClient.GetInstance().GetRequirementPriorityValues());	// get all requirement priorities from project
	}

	public override bool Test(
	Starbase.CaliberRM.Interop.IRequirement SvrReq, 
	string Option )
	{
		// Priority is read as a list attribute, and its selected value is compared by exact,
		// case-sensitive match.
		string priority=(string)((IUDAListValue)SvrReq.Priority).SelectedValue;
		return System.Object.Equals(priority, Option);
	}
}
