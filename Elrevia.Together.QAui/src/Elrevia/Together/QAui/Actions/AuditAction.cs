/*
 * One action class serves two commands, audit and metrics, chosen by the constructor flag. The
 * flag picks the id, texts and image, and is passed on when the QA dialog opens. The action
 * appears in the browser, the context menu and diagram menus, for projects, namespaces, type
 * elements and class or package diagrams. Apply does nothing; PostApply collects the selection and
 * asks the QA manager to open the dialog.
 */
using System;
using Elrevia.SCI;
using Elrevia.Together.InternalAPI.License;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;


namespace Elrevia.Together.QAui.Actions
{
	/// <summary>
	/// AuditAction
	/// </summary>
	internal class AuditAction : BaseQAAction
	{
		private bool m_bAudit;
		/// <summary>
		/// ctro
		/// </summary>
		internal AuditAction(bool isAudit)
		{
			// Must be set before CreateInitializer runs, because the descriptor is built from it.
			m_bAudit=isAudit;
			ActionInitializer ai = CreateInitializer();
			Initialize(ai);
		}
		private ActionInitializer CreateInitializer()
		{
			ActionInitializer ai = new ActionInitializer();
			ActionUIDescriptor ad = null;
			if (m_bAudit)
			{
				ad = new ActionUIDescriptor("$qa_dialog", 35);
				ad.SetUIResourceText(ActionUIResource.Text,QAResources.GetString("dcm_text_qa_audit"),null);
				ad.SetUIResourceText(ActionUIResource.Description,QAResources.GetString("action_description_qa_audit"),null);
				ad.SetUIResourceImage(ActionUIResource.Image,"audit_bitmap",ResProvider);
				ai.UIDescriptor = ad;
				ai.Id="$qa_audit";
			}
			else
			{
				ad = new ActionUIDescriptor("$qa_dialog", 37);
				ad.SetUIResourceText(ActionUIResource.Text,QAResources.GetString("dcm_text_qa_metric"),null);
				ad.SetUIResourceText(ActionUIResource.Description,QAResources.GetString("action_description_qa_metric"),null);
				ad.SetUIResourceImage(ActionUIResource.Image,"metric_bitmap",ResProvider);
				ai.UIDescriptor = ad;
				ai.Id="$qa_metric";
			}
			ai.Kind= ActionKind.Default;
			//actions use areas
			ai.UseAreas.Add( ActionUseArea.Browser);
			ai.UseAreas.Add( ActionUseArea.ContextMenu);
			ai.UseAreas.Add( ActionUseArea.DiagramLocalMenu);
			// actions appear diagrams names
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
			ai.Subjects.Add("rc:Module");
			ai.Subjects.Add("rc:AssociationClass");
			ai.Subjects.Add("rc:Interface");
			ai.Subjects.Add("rc:Namespace");
			return ai;
		}

		/// <summary>
		/// Do nothing
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override bool Apply(IActionContext context)
		{
			return true;
		}

		public override void PostApply(IActionContext context)
		{
			SciModelAccess.Model.FireChangeEvent();//display every time diagram browser
			System.Collections.ArrayList array = GetSelection(context, false);
			// An empty selection still opens the dialog when the model has at least one supported
			// project that is not a library import.
			if(array.Count > 0 || IsAvaliableProject()){
				QAManagerAccess.Manager.RunQADialog(array,m_bAudit);
			}
		}

		public override bool IsApplicable(IActionContext context)
		{
			// Hidden while any QA run is in progress, so a second run cannot be started from this
			// menu.
			if(QAManagerAccess.Manager.isQAinProgress)
			{
				return false;
			}
			// Only in the context menu does the base class check also apply; other areas skip it.
			if(context.UseArea == ActionUseArea.ContextMenu && !base.IsApplicable(context)){
				return false;
			}
			return (GetSelection(context, true).Count > 0 || IsAvaliableProject());
		}

		public override bool CanApply(IActionContext context)
		{
			// Both branches require the same license feature, for audits and metrics alike. Only
			// in the browser may an empty selection pass when a supported project exists;
			// elsewhere at least one selected element is required.
			if(ActionUseArea.Browser.Equals(context.UseArea)){
				return  (LicenseManagerAccess.LicenseManager.IsFeatureAllowed("license.qa.audit") 
					&& (GetSelection(context, true).Count > 0 || IsAvaliableProject()));
			}
			return (LicenseManagerAccess.LicenseManager.IsFeatureAllowed("license.qa.audit") 
				&& GetSelection(context, true).Count > 0);
		}
	}
}
