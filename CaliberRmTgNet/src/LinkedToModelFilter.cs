/*
 * Filters requirements by trace state. Each option's value is the string form of one
 * ReqTraceStatus value or a combination of them, and Enum.Parse turns it back when testing or
 * describing.
 */
using System;
using Starbase.CaliberRM.Interop;
using CaliberRmTgNet;

// req filter by link state to the model
internal class LinkedToModelFilter: ConfigurableFilter
{
	public LinkedToModelFilter(
	string Id, 
	string Title, 
	string DescFormat)
		: base(Id, Title, DescFormat)
	{
	}

	public override SelectOption[] GetOptions() 
	{
		SelectOption[] options={ 
			new SelectOption(StringResources.Instance().GetString("not_linked_to_model_req_filter"), ReqTraceStatus.NotTraced.ToString()),
			new SelectOption(StringResources.Instance().GetString("linked_to_model_req_filter"), (ReqTraceStatus.Traced|ReqTraceStatus.TracedSuspect).ToString()),
			new SelectOption(StringResources.Instance().GetString("linked_to_other_model_req_filter"), (ReqTraceStatus.TracedOther|ReqTraceStatus.TracedSuspectOther).ToString())};
		return options;
	}

	public override bool Test(
	Starbase.CaliberRM.Interop.IRequirement SvrReq, 
	string Option )
	{
		ReqTraceStatus testStatus=ParseTraceStatus(Option);
		ReqTraceStatus reqStatus=CaliberClient.GetInstance().GetTraceStatus(SvrReq);
		// The not-linked option needs the status to be exactly NotTraced; the other options pass
		// when the requirement's status shares at least one flag with the option, so TracedSuspect
		// alone matches the linked option.
		return (
			testStatus==ReqTraceStatus.NotTraced
			?
			ReqTraceStatus.NotTraced==reqStatus
			:
			0!=(testStatus & reqStatus));
	}

	public override string Desc
	{ 
		get 
		{
			string displayString=null;
			ReqTraceStatus tracing=ParseTraceStatus(base.CurrentOption);
			SelectOption[] options=this.GetOptions();
			foreach (SelectOption opt in options)
			{
				// Options are matched by parsed value rather than by string, so an unparseable
				// current option parses as NotTraced and shows the not-linked title.
				if (ParseTraceStatus(opt.GetValue())==tracing)
				{
					displayString=opt.GetName();
					break;
				}
			}
			return displayString!=null?displayString:System.String.Format(base.descFormat, CurrentOption); 
		}
	}

	private ReqTraceStatus ParseTraceStatus(string str)
	{
		// NotTraced is returned when parsing fails, after a logged warning.
		ReqTraceStatus status=ReqTraceStatus.NotTraced;

		try
		{
			status=(ReqTraceStatus)System.Enum.Parse(typeof(ReqTraceStatus), str);
		}
		catch (System.Exception ex)
		{
			Logger.GetInstance().Warning(this, "failed to parse option "+str+": "+ex.Message);
		}
		return status;
	}
}
