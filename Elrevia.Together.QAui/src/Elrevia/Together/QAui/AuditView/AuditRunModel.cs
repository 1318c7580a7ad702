/*
 * Audit flavour of the run model. It names the run "audit" for progress and tracing, and has the
 * converter translate standard functions.
 */
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.QAui.AuditView
{
	internal class AuditRunModel: CommonRunModel
	{
		internal AuditRunModel(	com.elrevia.velbero.core.IStaticAnalyzer analizer, 
			com.elrevia.velbero.core.ILogListener items, 
			Core.Registry.AuditItem root, 
			ArrayList modelSelection,
			String selection, String Language, String platform)
			: base(analizer, items, root, modelSelection, selection, Language, platform)
		{
		}

		protected internal override string Type {get{return "audit";}}
		protected internal override bool TranslateStdFunction {get{return true;}}
 
		public Core.ListModel.AuditListItems List
		{
			// Returns null when the current listener is not an AuditListItems.
			get{return Listener as Core.ListModel.AuditListItems;}
			set{Listener=value;}
		}
	}
}
