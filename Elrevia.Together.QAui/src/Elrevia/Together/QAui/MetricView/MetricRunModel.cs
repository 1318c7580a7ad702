/*
 * A CommonRunModel for metric runs that reports its type as "metric", turns off
 * TranslateStdFunction and exposes its listener as MetricTreeItems.
 */
namespace Elrevia.Together.QAui.MetricView
{
	using System;
	using System.Collections;
	using com.elrevia.velbero.core;
	using com.elrevia.velbero.util;
	using Elrevia.Together.QAui.Core.Registry;
	using Elrevia.Together.QAui.AuditView;
	using Elrevia.Together.QAui.Core.TreeModel;

	internal class MetricRunModel : CommonRunModel
	{
		internal MetricRunModel(IStaticAnalyzer analizer, ILogListener items, AuditItem root,
			ArrayList modelSelection, string selection, string Language, string platform)
			: base(analizer, items, root, modelSelection, selection, Language, platform)
		{}

		protected internal override string Type
		{
			get
			{
				return "metric";
			}
		}

		protected internal override bool TranslateStdFunction
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The as cast gives null when the listener is not a MetricTreeItems; the setter stores the
		/// given value as the listener.
		/// </summary>
		public MetricTreeItems List
		{
			get
			{
				return Listener as MetricTreeItems;
			}
			set
			{
				Listener = value;
			}
		}
	}
}
