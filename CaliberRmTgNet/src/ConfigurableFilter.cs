/*
 * Base filter that stores its enabled flag and chosen option in Config under keys built from the
 * filter id, and saves each change at once. Subclasses override GetOptions and Test. The defaults
 * offer no options and pass every requirement.
 */
using System;
using CaliberRmTgNet;

internal class ConfigurableFilter: IValidationRule
{
	private string m_Id;
	private string m_Title;
	protected string descFormat;

	public ConfigurableFilter(
	string Id, 
	string Title, 
	string DescFormat )
	{
		m_Id=Id;
		m_Title=Title;
		descFormat=DescFormat;
	}

	public virtual bool Enabled
	{ get
		{
			// Any non-empty stored value counts as enabled, and the setter writes "1" or an empty
			// string; for id "Owner" the key is "Owner.Enabled".
			bool enabled=(0!=Config.GetInstance().GetProperty(GetEnabledKey(), "").Length);
			return enabled;
		}
		set
		{
			Config.GetInstance().SetProperty(GetEnabledKey(), value?"1":"");
			Config.GetInstance().Save();
		} 
	}
	public virtual string CurrentOption
	{ get
		{
			return Config.GetInstance().GetProperty(GetCurrentOptionKey(), "");
		}
		set
		{
			Config.GetInstance().SetProperty(GetCurrentOptionKey(), value);
			Config.GetInstance().Save();
		}
	}
	public virtual string Id { get { return m_Id; } }
	public virtual string Title { get { return m_Title; } }
	public virtual string Desc 
	{ 
		// descFormat receives the current option as its argument {0}.
		get { return System.String.Format(descFormat, CurrentOption); }
	}

	// methods

	// Get list of option
	public virtual SelectOption[] GetOptions() 
	{
		return new SelectOption[0]; 
	}

	// Test current option
	// returns true if test passed
	public virtual bool Test(Starbase.CaliberRM.Interop.IRequirement SvrReq, string Option) 
	{
		return true; 
	}

	// Create array of filter options
	public static SelectOption[] CreateOptions(
	string[] values)
	{
		// Each value serves as both display name and stored value, and the array is then sorted by
		// name through SelectOption.CompareTo.
		SelectOption[] options=new SelectOption[values.Length];

		for (int i=0; i<values.Length; i++)
		{
			options[i]=new SelectOption(values[i], values[i]);
		}

		System.Array.Sort(options);
		return options;
	}

	protected string GetEnabledKey() { return m_Id + ".Enabled"; }
	protected string GetCurrentOptionKey() { return m_Id + ".CurrentOption"; }
}
