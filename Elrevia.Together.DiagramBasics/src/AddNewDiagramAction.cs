/*
 * Adds a diagram when the subject has no "$libraryImport" value. A dialog picks the action and its
 * context, and the choice then runs as an undoable action.
 */
using System;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.InternalAPI.Util;
using Elrevia.Together.DiagramBasics.Actions;

internal class AddNewDiagramAction : BaseDiagramAction
{
	public AddNewDiagramAction( AbstractAction.ActionInitializer initializer ) : base( initializer )
	{
	}

	public override bool CanApply(IActionContext context)
	{
		bool returnValue = false;
		Element subject = context.Subject;

		if ( subject != null )
		{
			// A null subject gives false, and so does any "$libraryImport" value.
			returnValue = subject.getPropertyValue( "$libraryImport" ) == null;
		}
		return returnValue;
	}
	
	
	public override void PostApply( IActionContext context )
	{
		Entity realSubject = this.GetRealSubject( context );

		if ( realSubject != null )
		{
			// Scope diagrams are offered only when the action is used from the overview diagram.
			bool displayScopeDiagrams = ( context.UseArea == ActionUseArea.OVERVIEW_DIAGRAM ) ? true : false;						
			ReferenceCollection diagram = context.Diagram;

			AddNewDiagramDlg dlg = new AddNewDiagramDlg( diagram, displayScopeDiagrams, realSubject );

			IAction action = null;
			IActionContext actionContext = null;

			if ( dlg.ShowDialog() == DialogResult.OK )
			{
				action = dlg.Action;
				actionContext = dlg.ActionContext;
			}										
				
			
			dlg.Dispose();

			// The dialog is disposed and queued window messages are handled before the chosen
			// action runs.
			Application.DoEvents();				

			// Cancelling leaves both values null, so nothing is executed.
			if ( action != null && actionContext != null )
			{
				ActionsUtil.ExecuteUndoableAction( action, actionContext );
			}				
		}			
	}		
}
