using Elrevia.Together.OpenAPI3.Commands;
using Elrevia.Together.InternalAPI.Undo;
using Elrevia.Together.Core.Undo;
using EnvDTE;

using Elrevia.Together.OpenAPI3.ServiceProvider;

/// <summary>
/// Undo service that wraps commands into undo transactions of the IDE.
/// </summary>
internal class DteUndoService : Elrevia.Together.Core.Undo.UndoService
{
	/// <summary>
	/// The command an undo transaction has been started for; null when none.
	/// It is used to avoid closing some other undo transaction upon
	/// after Command#execute, in case an undo transaction has been started outside of command scope.
	/// </summary>
	private IUndoableCommand m_transactionStarted = null;
	
	public DteUndoService():base()
	{
	}

	/// <summary>
	/// If there is no active undo transaction (major undo), starts undo transaction on VS side.
	/// Since some IDE operations may have started on their own, we
	/// certainly need to check if there is any non-finished transaction.
	/// </summary>
	/// <param name="command"></param>
	protected override void BeforeExecute(IUndoableCommand command)
	{
		string description = (command.Description == null) ? "" : command.Description;
		// If a transaction is already open, the command joins it and this service must not close
		// it.
		if(DTE.UndoContext.IsOpen == true)
		{
			return;
		}

		// The second argument makes the undo context strict.
		DTE.UndoContext.Open(description, true);
		m_transactionStarted = command;
	}

	/// <summary>
	/// Executed after command execution. In case the transaction has been started, it will end it.
	/// </summary>
	/// <param name="command">Command that has been executed.</param>
	protected override void AfterExecute(IUndoableCommand command)
	{
		// Closes only the transaction opened in BeforeExecute, and leaves an outer one open.
		if(m_transactionStarted == command)
			DTE.UndoContext.Close();
	}

	/// <summary>
	/// The IDE automation object holding the undo context.
	/// </summary>
	private _DTE DTE
	{
		get
		{				
			// Looked up on every access, so no stale automation object is held.
			return ServiceProvider.Instance.GetService(typeof(_DTE)) as _DTE;
		}
	}
}
