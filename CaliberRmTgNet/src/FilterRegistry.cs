/*
 * Singleton holding the six requirement filters in a fixed order, which is the order of their menu
 * entries, their description parts and their tests. Callers address filters by id, and every
 * per-id method goes through FindFilter, which throws CacheException for an unknown id. Enabled
 * flags and options live in Config through each filter, so the registry only holds the filter
 * objects.
 */
using System;
using System.Collections;
using CaliberRmTgNet;

internal class FilterRegistry
{
	private System.Collections.ArrayList m_Filters;
	// singleton
	private static FilterRegistry s_Instance = new FilterRegistry();
	// singleton accessor
	public static FilterRegistry GetInstance() { return s_Instance; }

	/// <summary>
	/// Titles and description formats come from string resources and are read once, when the
	/// singleton is created.
	/// </summary>
	private FilterRegistry()
	{
		m_Filters=new System.Collections.ArrayList();
		m_Filters.Add(new OwnerFilter(
			"Owner",
			StringResources.Instance().GetString("owner_filter_title"),
			StringResources.Instance().GetString("owner_filter_descformat")));
		m_Filters.Add(new StatusFilter(
			"Status",
			StringResources.Instance().GetString("status_filter_title"),
			StringResources.Instance().GetString("status_filter_descformat")));
		m_Filters.Add(new PriorityFilter(
			"Priority",
			StringResources.Instance().GetString("priority_filter_title"),
			StringResources.Instance().GetString("priority_filter_descformat")));
		m_Filters.Add(new ResponsibleUserFilter(
			"ResponsibleUser",
			StringResources.Instance().GetString("responsible_user_filter_title"),
			StringResources.Instance().GetString("responsible_user_filter_descformat")));
		m_Filters.Add(new ResponsibleGroupFilter(
			"ResponsibleGroup",
			StringResources.Instance().GetString("responsible_group_filter_title"),
			StringResources.Instance().GetString("responsible_group_filter_descformat")));
		m_Filters.Add(new LinkedToModelFilter(
			"LinkedToModel",
			StringResources.Instance().GetString("linked_to_model_filter_title"),
			StringResources.Instance().GetString("linked_to_model_filter_descformat")));
	}

	// returns filter ids
	public string[] GetFilterIds()
	{
		System.Collections.ArrayList ids=new System.Collections.ArrayList();
		foreach (IValidationRule filter in m_Filters) ids.Add(filter.Id);
		return (string[])ids.ToArray(typeof(string));
	}

	public string GetFilterTitle(string id) { return FindFilter(id).Title; }
	public SelectOption[] GetFilterOptions(string id) { return FindFilter(id).GetOptions(); }

	public bool AreAllFiltersOff()
	{
		foreach (IValidationRule filter in m_Filters)
			if (filter.Enabled) return false;
		return true;
	}

	public void DisableAllFilters()
	{
		// Each filter's setter saves the configuration, so this saves once per filter.
		foreach (IValidationRule filter in m_Filters) filter.Enabled=false;
	}

	public bool IsFilterEnabled(string id) { return FindFilter(id).Enabled; }
	public void SetFilterEnabled(string id, bool enabled) { FindFilter(id).Enabled=enabled; }
	public string GetFilterCurrentOption(string id) { return FindFilter(id).CurrentOption; }
	public void SetFilterCurrentOption(string id, string option) { FindFilter(id).CurrentOption=option; }

	// Get description of current filters
	public string GetActiveFilterDescription()
	{
		// With Owner and Status enabled, the result is the Owner description, then a comma and a
		// space, then the Status description.
		if (AreAllFiltersOff())
			return StringResources.Instance().GetString("all_filters_off_title");
		string desc="";
		foreach (IValidationRule filter in m_Filters)
			if (filter.Enabled) 
			{ 
				if (desc.Length!=0) desc+=", ";
				desc+=filter.Desc;
			}
		return desc;
	}

	// Test all enabled options
	// returns true if all tests passed
	public bool PassesFilters(
	Starbase.CaliberRM.Interop.IRequirement req)
	{
		// With no filter enabled, every requirement passes without any Test being called.
		if (AreAllFiltersOff()) return true;
		try
		{
			foreach (IValidationRule filter in m_Filters)
			{
				// A requirement must pass every enabled filter, each tested against its stored
				// option; disabled filters are skipped and the first rejection returns false.
				if (!filter.Enabled) 
				{ 
				}
				else if (!filter.Test(req, filter.CurrentOption))
					return false;
			}
		}
		catch (System.Exception ex)
		{
			// Any exception from a test is logged as a warning and counts as a rejection, so the
			// requirement is filtered out.
			Logger.GetInstance().Warning(this, "failed to test filter(s) for req "+req.ID.IDNumber+": "+ex.Message);
			return false;
		}
		return true;
	}

	private IValidationRule FindFilter(string id)
	{
		// Linear search that compares ids with Object.Equals, an exact case-sensitive match.
		IValidationRule found=null;
		foreach (IValidationRule filter in m_Filters)
			if (System.Object.Equals(filter.Id, id))
			{
				found=filter;
				break;
			}
		if (found==null)
			throw new CacheException("Filter "+id+" not found");
		return found;
	}
}
