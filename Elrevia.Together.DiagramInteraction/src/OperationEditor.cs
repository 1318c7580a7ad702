/*
 * Lets the user pick or type the operation a message link calls, and creates or renames that
 * operation in the model when a typed signature names none. EditValue opens a chooser seeded with
 * the link's activation object and dependency target and returns the chosen method's display name.
 * CanSetValue is exposed through Validator. It accepts blank or quoted text and looks up a
 * signature on the class of the linked object. When the lookup fails it asks the user whether to
 * create or rename, and runs the change as an undoable command. The private command classes share
 * an undo context built for the diagram that holds the link.
 */
using System;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Commands;
using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.Inspector.Basics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;

using Elrevia.Together.DiagramInteraction.Actions;
using Elrevia.Together.DiagramInteraction.Properties;

/// <summary>
/// custom editor for operation chooser.
/// </summary>
class OperationEditor : PropertyEditor, IExternalPropertyEditor, IPropertyValidator
{
	#region resource strings
	private static readonly string ChooseDialogTitle = 
		ResManager.CallerResourceProvider().GetString("editor.opertion.dialog.title");

	private static readonly string CreateMethodTitle = 
		ResManager.CallerResourceProvider().GetString("editor.opertion.mb.createmethod.title");
	private static readonly string CreateMethodText1 =
		ResManager.CallerResourceProvider().GetString("editor.opertion.mb.createmethod.text1") ;
    private static readonly string CreateMethodText2 =
		ResManager.CallerResourceProvider().GetString("editor.opertion.mb.createmethod.text2") ;
	private static readonly string CreateMethodText3 =
		ResManager.CallerResourceProvider().GetString("editor.opertion.mb.createmethod.text3") ;
	#endregion
    /// <summary>
    /// The message link whose operation is edited; every lookup, dialog and command starts from it.
    /// </summary>
    private Entity link;
    

    public OperationEditor(Entity link) : 
        base("$editor.operation_chooser", PropertyEditorType.EXTERNAL)
    {
        this.link = link;
    }

    public string EditValue(string sValue)
    {
        // Stays null when the dialog is cancelled or nothing is selected, so either case yields
        // null.
        string returnValue = null;
        Entity classEntity = MethodSignatureRegex.GetActivationObject(link);
        Entity destClassEntity = MethodSignatureRegex.GetDependencyTarget((Element)link);
        ChooseOperationDlg operationDialog  = new ChooseOperationDlg(classEntity, destClassEntity);
        if (operationDialog.ShowDialog() == DialogResult.OK)
        {
            Element selectedElement = operationDialog.SelectedElement;
            if (selectedElement != null)
            {
                returnValue = MethodSignatureRegex.GetMethodDisplayName(selectedElement, true, true);
            }
        }
        return returnValue;
    }

    public bool CanSetValue(string propValue)
    {
        bool result = false;
        bool cancelled = false;

        // Null, whitespace-only or quoted values are accepted without any lookup or dialog.
        if (propValue == null || 
            propValue.Trim().Length == 0 ||
            MethodSignatureRegex.IsQuotedName(propValue))
        {
            // property is Set To Empty
            result = true;
        }
        else if (MethodSignatureRegex.MatchesMethodName(propValue, link))
        {
            // Text that matches the method-name pattern is resolved against the class of the
            // linked object. Text that does not match skips this branch and leaves result false,
            // which brings up the error box below.
            Entity destClass = MethodSignatureRegex.FindClassOfLinkedObject(link);
            Entity destOper = MethodSignatureRegex.FindMethodBySignature(propValue, destClass);
                          
            if (destOper == null)
			{				          
				//show create operation dialog if possible.
                Entity destElement = MethodSignatureRegex.GetDependencyTarget((Element)link);
                // Rename is offered only when a dependency target exists and its signature matches
                // the typed text; a rename then acts on that target, while a creation always goes
                // to the linked object's class.
                if ((null != destElement)&&MethodSignatureRegex.IsMatchingMethodSignature(destElement, propValue))
                {
                    CreateOperationDialog dialog =
                            new CreateOperationDialog(link, propValue, false);                            
                    if (DialogResult.OK == dialog.ShowDialog())
                    {
                        if (dialog.RenameRequested)
                        {
                            RenameMethodCommand command = new RenameMethodCommand(propValue, destElement, link);
                            // Running through the command processor makes the change undoable; the
                            // renamed method is read back from the command after it executes.
                            CommandProcessorAccess.CommandProcessor.ExecuteUndoableCommand(command);
                            destOper = command.GetRenamedMethod();
                        }
                        else
                        {
                            CreateMethodCommand command = new CreateMethodCommand(propValue, destClass, link);
                            CommandProcessorAccess.CommandProcessor.ExecuteUndoableCommand(command);
                            destOper = command.GetCreatedMethod();
                        }
                    }
                    else
                    {
                        // Cancelling marks the outcome so no error message follows, while result
                        // still ends false.
                        cancelled = true;
                    }                            
                    dialog.Dispose();
                }                      
                else
                {                           
                    // Without a matching target, the dialog gets true as its third argument and
                    // its OK always leads to creation.
                    CreateOperationDialog dialog =
                        new CreateOperationDialog(link, propValue, true);
                    if(DialogResult.OK==dialog.ShowDialog())
                    {                            
                        CreateMethodCommand command = new CreateMethodCommand(propValue, destClass, link);
                        CommandProcessorAccess.CommandProcessor.ExecuteUndoableCommand(command);
                        // The created method is read back from the command; if it comes back null,
                        // the value is rejected below.
                        destOper = command.GetCreatedMethod();
                    }
                    else
                    {
                        cancelled = true;
                    }
                    dialog.Dispose();
                }
			}	
			// Example: typing a signature that already exists sets destOper at once, no dialog
			// opens, and the value is accepted.
			result = destOper != null;
		}
		
		// The message shows only for rejected values the user did not cancel, and it places the
		// typed value between two localized fragments.
		if (result == false && cancelled == false)
		{
			String text1 = ResManager.CallerResourceProvider().GetString("OperationEditor.Text1");
			String text2 = ResManager.CallerResourceProvider().GetString("OperationEditor.Text2");
			String caption = ResManager.CallerResourceProvider().GetString("OperationEditor.Caption");
			String text = text1 + propValue + text2;
			MessageBox.Show(text, caption);
		}
		return result;
	}

	/// <summary>
	/// Returns this editor, so its CanSetValue serves as the property's validator.
	/// </summary>
	public override IPropertyValidator Validator
	{
		get
		{
			return this;
		}
	}
	
	/// <summary>
	/// Base for the two operation commands: it keeps the link only to find its diagram and reports
	/// that diagram's undo context as the command's single context.
	/// </summary>
	private abstract class EntityUndoCommand : IUndoableCommand
	{
		private Entity m_link;
		public EntityUndoCommand(Entity link)
		{
			m_link = link;
		}
		
		#region IUndoableCommand Members

		public Elrevia.Together.OpenAPI3.Undo.IUndoContext[] GetUndoContexts()
		{
			Elrevia.Together.OpenAPI3.Undo.IUndoContext[] contexts = new Elrevia.Together.OpenAPI3.Undo.IUndoContext[1];
			contexts[0] = Elrevia.Together.InternalAPI.Util.Undo.UndoContext.CreateContextForDiagram(
				ModelSearchHelper.FindDiagramForEntity(m_link) as ReferenceCollection);
			return contexts;
		}

		#endregion

		#region ICommand Members

		public abstract void Execute();

		public abstract string Description
		{
			get;
		}

		#endregion
	}
    
	#region CreateOperation
	private class CreateMethodCommand : EntityUndoCommand
	{
		private Entity m_dataType;
		private Entity m_classEntity;
		private Entity m_operation;
		private string m_signature;
		private string m_description;
		public CreateMethodCommand(String signature, Entity clazz, Entity link) : base(link)
		{				
			m_signature = signature;
			m_classEntity = clazz;				
			m_description = ResManager.CallerResourceProvider().GetString("Command.CreateMethod.Text");
		}

		#region ICommand Members

		public override string Description
		{
			get
			{
				return m_description;
			}
		}

		public override void Execute()
		{
			// Builds the method on the stored class from the signature text and keeps it for
			// GetCreatedMethod.
			m_operation = MethodSignatureRegex.CreateMethodFromSignature(m_signature, m_classEntity);
		}

		#endregion

		public Entity GetCreatedMethod()
		{
			return m_operation;
		}
	}
	private class RenameMethodCommand: EntityUndoCommand
	{
		private Entity m_operation;
		private Entity m_newOperation;
		private string m_signature;
		private string m_description;
		public RenameMethodCommand(String signature, Entity oldMethod, Entity link): base(link)
		{				
			m_signature = signature;
			m_operation = oldMethod;
			
			m_description = ResManager.CallerResourceProvider().GetString("Command.RenameMethod.Text");
		}

		#region ICommand Members

		public override string Description
		{
			get
			{
				return m_description;
			}
		}

		public override void Execute()
		{				
			// Updates the existing method to the new signature; the result is kept separately from
			// the original entity and returned by GetRenamedMethod.
			m_newOperation = MethodSignatureRegex.UpdateMethodFromSignature(m_operation, m_signature);
		}

		#endregion

		public Entity GetRenamedMethod()
		{
			return m_newOperation;
		}
	}
	#endregion

}
