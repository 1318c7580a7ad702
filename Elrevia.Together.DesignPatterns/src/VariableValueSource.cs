/*
 * Exposes a templet variable as a writable parameter value whose kind is the variable's Type.
 */
using System;
using Elrevia.Together.DesignPatterns.Core.Templet.Compiler;
using Elrevia.Together.OpenAPI3.Model.Elements;

internal partial class VariableValueSource : ParameterValue {
    private IVariable variable;


    public VariableValueSource(TemplateValue objOwner, string sSource, IVariable objVariable) : base(objOwner, sSource) {
        this.variable = objVariable;
    }


    protected override ValueKind DoGetValueType() {
        return (variable.Type);
    }


    /// <summary>
    /// An array value yields its first element, or null when the array is empty; any other value is
    /// returned as is.
    /// </summary>
    protected override object DoGetValue() {

        if (variable.Value is object[]) {
            object[] arr = variable.Value as object[];
            if (arr.Length > 0) {
                return (arr[0]);
            }
            return null;
        }
        return (variable.Value);
    }


    protected override object[] DoGetValues() {
        if (variable.Value is object[]) {
            object[] arr = variable.Value as object[];
            // The variable's own array is returned, not a copy, so changes the caller makes reach
            // the variable.
            return (arr);
        }
        // A null non-array value gives an empty array, not an array holding null.
        if (variable.Value != null) {
            return (new object[] { variable.Value });
        }
        return (new object[0]);
    }


    protected override void DoSetValue(object objValue) {

        if (CanSetValue(objValue)) {
            variable.Value = objValue;
        } else {
            // A rejected value leaves the variable unchanged and logs a level 3 message with the
            // source text as detail.
            GetOwner().GetLog().AddMessage(3, PatternResources.GetString("$error_bad_assign_type"), "", GetSource());
        }

    }


    protected override bool DoIsReadOnly() {
        return (false);
    }
}
