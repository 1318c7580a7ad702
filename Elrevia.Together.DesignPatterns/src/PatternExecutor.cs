/*
 * Runs one pattern statement, starting from its "upid" input. If the registry lists that id as a
 * code pattern, the pattern object goes through prepare, input, applicability, apply and output
 * steps. Otherwise a compiler context for the same id is loaded, compiled, fed, executed and read.
 * Each chain stops at the first step that returns false and copies the errors of the failing
 * object into the statement's log. The context is kept in a field so that the error-reporting
 * helper can reach it.
 */
using System;
using Elrevia.Together.DesignPatterns.Core.Pattern;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

internal partial class PatternExecutor : StatementExecutor {
	public PatternExecutor(Statement objStatement) : base(objStatement) {
	}
	
	protected internal override bool DoExecute() {
		bool blnResult = false;
		// A missing "upid" logs a bad-value error tagged with the statement number, and the result
		// stays false.
		IPatternProperty objPropertyUpid = base.GetStatement().getInProperty("upid");
		if (objPropertyUpid == null) {
			base.GetStatement().GetLog().AddError(ErrorSeverity.Error, PatternResources.GetString("$error_bad_value"), "upid", base.GetStatement().Number);
		} else {
			// The cast gives null when the property's value is not a string.
			String sUpid = objPropertyUpid.Operation.Value.Value as String;
			IRegistryItem objImpl = PatternRegistry.GetRegistry().FindItem(sUpid);
			// Ids the registry does not know, or knows with another type, go to the compiler
			// branch.
			if (objImpl != null && PatternType.CodePattern.Equals(objImpl.Type)) {
				PatternImpl objPattern = PatternToolSmithAccess.getToolSmith(sUpid);
				objPattern.Initialize();
				if (objPattern.Prepare() == false) {
					ReportPatternErrors(objPattern);
				} else if (WriteInputParameters(objPattern) == false) {
					ReportPatternErrors(objPattern);
				} else if (objPattern.CanApply() == false) {
					ReportPatternErrors(objPattern);
				} else if (objPattern.Apply() == false) {
					ReportPatternErrors(objPattern);
				} else if (ReadOutputParameters(objPattern) == false) {
					ReportPatternErrors(objPattern);
				} else {
					blnResult = true;
				}
			} else {
				context = CompilerService.GetInstance().CreateContext(sUpid);
				if (context.IsLoaded == false) {
					ReportContextErrors();
				} else if (CompilerService.GetInstance().Compile(context) == false) {
					ReportContextErrors();
				} else if (WriteInputParameters() == false) {
					ReportContextErrors();
				} else if (CompilerService.GetInstance().Execute(context) == false) {
					ReportContextErrors();
				} else if (ReadOutputParameters() == false) {
					ReportContextErrors();
				} else {
					blnResult = true;
				}
			}
		}
		return blnResult;
	}
	
	private void ReportContextErrors() {
		// Copies every error the context has recorded, in index order.
		for (int index = 0; index < context.ErrorCount; index ++) {
			base.GetStatement().GetLog().AddError(context.getError(index));
		}
	}
	
	private void ReportPatternErrors(PatternImpl objImpl) {
		for (int index = 0; index < objImpl.ErrorCount; index ++) {
			base.GetStatement().GetLog().AddError((IPatternError)objImpl.GetError(index));
		}
	}
	
	private bool ReadOutputParameters(PatternImpl objImpl) {
		bool blnVerified = true;
		for (int index = 0; index < base.GetStatement().OutPropertyCount; index ++) {
			IPatternProperty objProperty = base.GetStatement().getOutProperty(index);
			String sName = objProperty.Name;
			if ("Result".Equals(sName)) {
				// The pattern reports its result element as an integer under "$out_element", and
				// that number is looked up in the model; any entry that is not an int sets the
				// output to null.
				objProperty.Operation.Value.Value = objImpl.GetProperties()["$out_element"] is int ? Elrevia.Together.OpenAPI3.Model.Elements.ModelAccess.getInstance().findElement((int)objImpl.GetProperties()["$out_element"]) : null;
			}
		}
		// Nothing clears the flag, so this returns true in every case shown.
		return blnVerified;
	}
	
	private IPatternContext context;
}
