/*
 * Reloads the last saved audit report for the selected element's project instead of running a new
 * audit. The action is offered only when no QA run is in progress and a QA folder holding
 * report.xml exists under that project's root folder. PostApply builds an AuditLoadModel from the
 * registry's analyzers, the selection and its language, then hands it to the QA manager together
 * with the report path.
 */
using System;
using Elrevia.Together.InternalAPI.License;
using System.Collections;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using System.IO;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.SCI;
using Elrevia.SCI;
using Elrevia.Together.QAui.QADialog;
using Elrevia.Together.QAui.AuditView;
using Elrevia.Together.QAui.Core.Registry;
using Elrevia.Together.QAui.Core;

namespace Elrevia.Together.QAui.Actions
{
	/// <summary>
	/// ShowAudits
	/// </summary>
	internal class ShowAudits : BaseQAAction
	{
		/// <summary>
		/// ctro
		/// </summary>
		internal ShowAudits()
		{
			ActionInitializer ai = CreateInitializer();
			Initialize(ai);
		}
		private ActionInitializer CreateInitializer()
		{
			ActionInitializer ai = new ActionInitializer();
			ActionUIDescriptor ad = new ActionUIDescriptor("$qa_dialog", 36);
			ad.SetUIResourceText(ActionUIResource.Text,QAResources.GetString("dcm_text_load_audit"),null);
			ad.SetUIResourceText(ActionUIResource.Description,QAResources.GetString("action_description_load_audit"),null);
			ai.UIDescriptor = ad;
			ai.Id="$qa_load_audit";
			ai.Kind= ActionKind.Default;
			//actions use areas
			ai.UseAreas.Add( ActionUseArea.Browser);
			ai.UseAreas.Add( ActionUseArea.ContextMenu);
			ai.UseAreas.Add( ActionUseArea.DiagramLocalMenu);
			//actions appear diagrams names
			ai.Diagrams.Add("Class Diagram");
			ai.Diagrams.Add("Package Diagram");
			//actions appear model metatypes
			ai.Subjects.Add("Class Diagram");
			ai.Subjects.Add("Package Diagram");
			ai.Subjects.Add("Project");
			ai.Subjects.Add("rc:Delegate");
			ai.Subjects.Add("rc:Enum");
			ai.Subjects.Add("rc:Struct");
			ai.Subjects.Add("rc:Class");
			ai.Subjects.Add("rc:Interface");
			ai.Subjects.Add("rc:Namespace");
			return ai;
		}

		/// <summary>
		/// Do nothing
		/// </summary>
		/// <param name="context">action context</param>
		/// <returns></returns>
		public override bool Apply(IActionContext context)
		{
			return true;
		}

		/// <summary>
		/// Load latest audit (xml)  form the disc
		/// </summary>
		/// <param name="context">action context</param>
		public override void PostApply(IActionContext context)
		{
			if(QAManagerAccess.Manager.isQAinProgress)
			{
				return;
			}
			// Any failure, including a first selected item that is not an Entity, is traced at
			// error level only when debugging and is otherwise ignored.
			try
			{
				SciModelAccess.Model.FireChangeEvent();
				ArrayList array = GetSelection(context, false);
				if(array.Count > 0)
				{
					// Only the analyzer list, the selection and the language are supplied;
					// listener, root, selection name and platform stay null.
					AuditLoadModel load= new AuditLoadModel(new AuditsRegistry(true).LoadVelbero(),
													null,
													null, 
													array, 
													null,
													BaseQAAction.getLanguage((Entity)array[0]), 
													null);
					// The report path is worked out again from the first selected item's project.
					QAManagerAccess.Manager.LoadQA(new PerformQA(load,getAuditResultPath(array),true));
				}
			}
			catch(Exception ex)
			{
				if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR)
					Tracer.Trace(Tracer.ERROR, ex);
			}
		}

		public override bool IsApplicable(IActionContext context)
		{
			if(QAManagerAccess.Manager.isQAinProgress)
			{
				return false;
			}
			ArrayList list = GetSelection(context, true);
			// Enabled only when something is selected and the report file exists on disk at the
			// moment of the check.
			return (GetSelection(context, true).Count > 0 && getAuditResultPath(list) != null);
		}

		public override bool CanApply(IActionContext context)
		{
			ArrayList list = GetSelection(context, true);
			// Also requires the audit license feature.
			return (LicenseManagerAccess.LicenseManager.IsFeatureAllowed("license.qa.audit") 
				&& GetSelection(context, true).Count > 0 && getAuditResultPath(list) != null);
		}
		
		/// <summary>
		/// Appends \QA to the project root folder and returns that folder's report.xml; for a root
		/// R the result is R\QA\report.xml. If either the folder or the file is missing, it returns
		/// null.
		/// </summary>
		private string getAuditResultPath(ArrayList selection){
			Entity entity = getProject(selection);
			string path = Gate.FolderGate.GetInstance().getProjectRootFolder(entity) + "\\QA";
			if(path != null && Directory.Exists(path) && File.Exists(path + @"\report.xml")){
				return path + @"\report.xml";
			}
			return null;
		}
	}
}
