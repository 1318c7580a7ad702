using System;
using System.Collections;

using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.IDECore.MessagePane;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.InternalAPI.License;
using Elrevia.Together.QAui.Actions;

/// <summary>
/// Menu item for analyze 
/// </summary>
internal partial class QaAuditAction : AbstractAction
{
	public QaAuditAction()
	{
		AbstractAction.ActionInitializer actionInitializer = this.myInitializeAction();

		//--- Initialize the base class
		base.Initialize(actionInitializer);
	}

	/// <summary>
	/// Defines the <code>ActionInitializer</code> used to initialize this action.
	/// </summary>
	/// <returns>just initialized action</returns>
	private AbstractAction.ActionInitializer myInitializeAction()
	{
		AbstractAction.ActionInitializer initializer = new ActionInitializer();

		ActionUIDescriptor descriptor = new ActionUIDescriptor(QaActionExtensionProvider.QA_GROUP, 35);
		descriptor.SetUIResourceText( ActionUIResource.Dialog_Text, ResourceStrings.GetText("dcm_text_qa_audit") );
		descriptor.SetUIResourceText( ActionUIResource.ToolTip, ResourceStrings.GetText("action_description_qa_audit") );
		
		initializer.UIDescriptor = descriptor;
		initializer.Id = "$qa_audit";
		initializer.Kind = ActionKind.ActionDialog;
		initializer.UseAreas.Add( ActionUseArea.Menu );
		initializer.UseAreas.Add( ActionUseArea.Popup );
		initializer.UseAreas.Add( ActionUseArea.Toolbar );
		initializer.Diagrams.Add( "Class Diagram" );
		initializer.Diagrams.Add( "Package Diagram" );
		initializer.Subjects.Add( "Class Diagram" );
		initializer.Subjects.Add( "Package Diagram" );
		initializer.Subjects.Add( "Delegate" );
		initializer.Subjects.Add( "Enum" );
		initializer.Subjects.Add( "Struct" );
		initializer.Subjects.Add( "Class" );
		initializer.Subjects.Add( "Interface" );
		initializer.Subjects.Add( "Package" );
		initializer.Subjects.Add( "Project" );

		return initializer;
	}

	/// <summary>
	/// Runs the audit.
	/// </summary>
	/// <param name="context">action context</param>
	/// <returns>true if apply ok</returns>
	public override bool Apply(IActionContext context)
	{
		// The flag false asks for the elements Apply will audit, while CanApply passes true; the
		// two lists may differ.
		ArrayList selectedElements = this.getElementsForAudit( context, false );
		// An empty selection still runs when the model holds a non-imported C# project, so the
		// menu item works with nothing selected.
		if(selectedElements.Count > 0 || myReadyForAudit())
		{
			PluginHolder.GetInstance().RunAudit( selectedElements );
		}
		// Returns true even when nothing was audited.
		return true;
	}

	/// <summary>
	/// This method supplies a decision of whether this action is applicable in the given context
	/// i.e. whether the action should appear in the context. This method provides the baseline per-instance
	/// decision to be used by clients. Note that this is only a factor with regard to selective application
	/// of an action, since by default all actions are totally permissive in their <code>IsApplicable()</code> implementation.
	/// </summary>
	/// <param name="objContext">currently presented action context</param>
	/// <returns>true if applicable</returns>
	public override bool IsApplicable(IActionContext objContext) 
	{
		return true;
	}

	/// <summary>
	/// This method supplies a decision whether this action will apply in a given context
	/// i.e. whether the action should perform its background work. This method provides the baseline per-instance
	///decision to be used by clients. This is the action method to override if a particular implementation should
	///make its performance protectable.
	/// </summary>
	/// <param name="context">current action context</param>
	/// <returns>true if applicable</returns>
	public override bool CanApply(IActionContext context)
	{
		
		// Only the menu entry is offered with an empty selection if the model has a C# project;
		// popup and toolbar need selected auditable elements.
		if(ActionUseArea.Menu.Equals( context.UseArea ))
		{
			return LicenseManagerAccess.LicenseManager.IsFeatureAllowed( "license.qa.audit" ) && (this.getElementsForAudit( context, true ).Count > 0 || myReadyForAudit());
		}

		// The license check comes first, so the selection is not walked when the feature is not
		// allowed.
		return LicenseManagerAccess.LicenseManager.IsFeatureAllowed( "license.qa.audit" ) && this.getElementsForAudit( context, true ).Count > 0;
	}

	/// <summary>
	/// Checks whether the model holds a non-imported C# project that can be audited.
	/// </summary>
	/// <returns>true if there is something to audit</returns>
	private bool myReadyForAudit()
	{
		Model _model = ModelAccess.getInstance();
		if(_model == null)
		{
			return false;
		}

		EntityEnumeration _bunch = _model.childEntities();
		while( _bunch.hasMoreElements() )
		{
			Entity _openApiEntity = _bunch.next();
			// Entities carrying "$libraryImport" are skipped, so imported libraries alone never
			// enable the audit.
			if(_openApiEntity.getPropertyValue("$libraryImport") != null)
			{
				continue;
			}

			if(IsCSharpEntity( _openApiEntity ))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True only when the nearest enclosing "Project" has "$language" equal to "csharp"; null
	/// entity or no owning project gives false.
	/// </summary>
	public static bool IsCSharpEntity(Entity entity)
	{
		if(entity == null)
		{
			return false;
		}

		Entity owner = ModelSearchHelper.FindParentByMetaclass(entity, "Project", true);
		if(owner == null)
		{
			return false;
		}

		string language = owner.getPropertyValue( "$language" );
		// The literal is the receiver, so a null language yields false instead of throwing.
		return "csharp".Equals( language );
	}

	/// <summary>
	/// Adds the element to the result if it is an auditable C# entity.
	/// </summary>
	/// <param name="result">collected entities</param>
	/// <param name="ele">element to check</param>
	private void myCheckElements(ArrayList result, Element ele)
	{
		Entity _entity = null;

		if(ele is Entity)
		{
			_entity = ele as Entity;
		}
		else if(ele is Reference)
		{
			// A reference is audited as the entity it points to.
			_entity = ((Reference)ele).getEntity();
		}

		if(_entity != null)
		{
			string metaclass = _entity.getUniqueName().getMetaclass();
			// Members such as operations, properties and enum values are accepted here although
			// they are not listed as action subjects.
			if ("Project".Equals(metaclass) || "Package".Equals(metaclass) || "Class".Equals(metaclass)
				|| "Interface".Equals(metaclass) || "Struct".Equals(metaclass) || "Enum".Equals(metaclass)
				|| "Delegate".Equals(metaclass) || "Constructor".Equals(metaclass) || "Destructor".Equals(metaclass)
				|| "Attribute".Equals(metaclass) || "Operation".Equals(metaclass) || "Operator".Equals(metaclass)
				|| "Property".Equals(metaclass) || "Indexer".Equals(metaclass) || "Event".Equals(metaclass)
				|| "EnumValue".Equals(metaclass))
			{
				if (IsCSharpEntity(_entity))
				{
					result.Add(_entity);
				}
			}
		}
	}
}
