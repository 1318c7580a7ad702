using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.DesignPatterns;

namespace Elrevia.Together.DesignPatterns.Core.Templet
{
	/// <summary>
	/// A design template (templet) seen as a pattern. Templets are run by the templet compiler and
	/// engine, which this build does not hold: preparing one reports that as a load error.
	/// </summary>
	internal class TempletPatternImpl : IPattern
	{
		private string upid;
		private Hashtable properties = new Hashtable();
		private ArrayList errors = new ArrayList();

		public TempletPatternImpl(string upid)
		{
			this.upid = upid;
			properties["$out_errors"] = errors;
		}

		public Hashtable GetProperties()
		{
			return properties;
		}

		public bool Prepare()
		{
			errors.Add(new PatternError(ErrorSeverity.Error, PatternErrorStage.Load, upid,
				"Design templates need the templet compiler, which is not part of this build.", GetType().FullName, ""));
			return false;
		}

		public bool CanApply()
		{
			return false;
		}

		public bool Apply()
		{
			return false;
		}
	}
}
