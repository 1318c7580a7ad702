/*
 * Base for statement executors. Subclasses supply DoExecute, and Execute2 runs it so that any
 * exception becomes a logged error carrying its message and stack trace, with a false result
 * instead of a propagated exception.
 */
using System;

internal abstract class StatementExecutor {
	protected StatementExecutor(Statement objStatement) {
		statement = objStatement;
	}
	
	public bool Execute2() {
		bool blnResult = false;
		try {
			blnResult = DoExecute();
		} catch (Exception objException) {
			statement.GetLog().AddError(ErrorSeverity.Error, PatternResources.GetString("$error_exception"), objException.Message, objException.StackTrace);
			blnResult = false;
		}
		return blnResult;
	}
	
	internal void ReportException(Exception objException) {
		statement.GetLog().AddError(ErrorSeverity.Error, PatternResources.GetString("$error_exception"), objException.Message, objException.StackTrace);
	}
	
	/// <summary>
	/// Defaults to StepResult.None; being virtual, it can be overridden by subclasses.
	/// </summary>
	public virtual StepResult Next {
		get {
			return StepResult.None;
		}
	}
	
	protected internal abstract bool DoExecute();
	
	protected Statement GetStatement() {
		return statement;
	}
	
	private Statement statement;
}
