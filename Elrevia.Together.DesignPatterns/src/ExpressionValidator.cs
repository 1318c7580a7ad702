/*
 * Turns the source text of a template value into arguments on that value. Validate first asks
 * StringUtil.getAllUserDefinedMacros for the macros in the text. If any exist, the value is marked
 * as a template and each macro becomes a named argument; otherwise the whole text becomes one
 * unnamed argument. The first character of each argument picks its source: '@' looks up a variable
 * in the templet, '#' accepts a function name, and anything else becomes a read-only literal.
 * Failures are reported through the owner's log checker and stop the loop at the first failing
 * argument.
 */
using System;
using System.Collections;
using Elrevia.Together.DesignPatterns;
using Elrevia.Together.DesignPatterns.Core.Templet.Compiler;

internal class ExpressionValidator {
    private TemplateValue expression;
    /// <summary>
    /// Filled only by AddSourceText, which the macro-free path of Validate calls once per run.
    /// </summary>
    private ArrayList sourceTexts = new ArrayList();
    /// <summary>
    /// Maps each full macro as found, such as "$name$", to its inner name "name". The inner name is
    /// what AddValue parses, and the full macro is the key of the named argument.
    /// </summary>
    private Hashtable macros = new Hashtable();

    public ExpressionValidator(TemplateValue objExpression) {
        expression = objExpression;
    }

    public bool Validate() {

        bool bSuccess = false;
        bool bAdded = true;

        CollectMacros();
        if (macros.Count > 0) {
            expression.SetIsTemplate(true);

            // Hashtable enumeration order is unspecified, so neither the order of the named
            // arguments nor which failing macro is met first follows the order in the text.
            IDictionaryEnumerator it = macros.GetEnumerator();
            while (it.MoveNext()) {
                string key = (string)it.Key;
                string value = (string)it.Value;

                if (!AddValue(value, key)) {
                    bAdded = false;
                    break;
                }
            }
        } else {
            AddSourceText();

            for (int i = 0; i < sourceTexts.Count; i++) {
                string text = sourceTexts[i] as string;
                if (!AddValue(text, null)) {
                    bAdded = false;
                    break;
                }
            }
        }


        if (bAdded) {
            bSuccess = true;
        }

        return (bSuccess);
    }


    private void AddSourceText() {
        sourceTexts.Add(expression.GetSourceText());
    }


    private void CollectMacros() {

        ArrayList objMacroNames = StringUtil.getAllUserDefinedMacros(expression.GetSourceText());
        if (objMacroNames.Count == 0) {
            return;
        }

        for (int i = 0; i < objMacroNames.Count; i++) {
            string fullMacro = (String)objMacroNames[i];
            // Strips the leading and trailing marker, so "$@count$" gives "@count", which AddValue
            // then treats as a variable reference. getAllUserDefinedMacros returns each macro
            // once, so Add does not meet a duplicate key.
            string macroName = fullMacro.Substring(1, fullMacro.Length - 2);
            macros.Add(fullMacro, macroName);
        }
    }


    private bool AddValue(string sText, string sKey) {

        bool bSuccess = false;
        char cFirst = ' ';
        // Empty text leaves cFirst as a space, so it falls through to a read-only literal.
        if (sText.Length > 0) {
            cFirst = sText[0];
        }

        ParameterValue objValue = null;

        if ('@'.Equals(cFirst)) {
            IVariable objVariable = FindVariable(sText);
            if (objVariable != null) {
                objValue = new VariableValueSource(expression, sText, objVariable);
            } else {
                // An unknown variable leaves objValue null, so AddValue returns false and Validate
                // stops.
                expression.GetLog().GetChecker().ReportError(PatternResources.GetFormattedString("$error_variable_not_found", sText), "", sText);
            }
        } else if ('#'.Equals(cFirst)) {
            string sFunctionName = null;

            if (!ParseFunctionName(sText, ref sFunctionName)) {
                return (false);
            }

            objValue = new FunctionValueSource(expression, sText, sFunctionName);
        } else {
            objValue = new ReadOnlyValueProvider(expression, sText);
        }

        if (objValue != null) {
            if (sKey == null) {
                expression.AddArgument(objValue);
            } else {
                expression.AddNamedArgument(objValue, sKey);
            }
            bSuccess = true;
        }


        return (bSuccess);
    }


    private IVariable FindVariable(string sText) {

        IVariable objVariable = null;

        if (sText.Length < 2) {
            expression.GetLog().GetChecker().ReportError(PatternResources.GetFormattedString("$error_variable_invalid_name", sText), "", sText);
            return (null);
        }

        // Drops the '@', so "@size" is looked up as "size". Input parameters are tried first, then
        // output parameters, then templet variables, and the first match wins.
        string sName = sText.Remove(0, 1);
        objVariable = ((IInputParameterContainer)expression.GetLog().Templet).getInputParameter(sName);
        if (objVariable == null) {
            objVariable = expression.GetLog().Templet.getOutputParameter(sName);
        }
        if (objVariable == null) {
            objVariable = expression.GetLog().Templet.getVariable(sName);
        }
        return (objVariable);

    }


    private bool ParseFunctionName(string sText, ref string sFunctionName) {

        bool bSuccess = false;
        if (sText.Length < 2) {
            expression.GetLog().GetChecker().ReportError(PatternResources.GetFormattedString("$error_function_invalid_name", sText), "", sText);
            return (false);
        }
        // sFunctionName is assigned before matching, so the caller's variable holds the stripped
        // name even when an error is then reported.
        sFunctionName = sText.Remove(0, 1);

        if (!"Container".Equals(sFunctionName) &&
            !"Container.Parent".Equals(sFunctionName) &&
            !"Client".Equals(sFunctionName) &&
            !"Supplier".Equals(sFunctionName) &&
            StringUtil.parseSample("Container.Role(0)", sFunctionName) == null &&
            StringUtil.parseSample("Get(0,1)", sFunctionName) == null &&
            StringUtil.parseSample("Container.Parameter(0)", sFunctionName) == null &&
            StringUtil.parseSample("Element.ParameterList", sFunctionName) == null) {
            expression.GetLog().GetChecker().ReportError(PatternResources.GetFormattedString("$error_function_not_found", sText), "", sText);
        } else {
            bSuccess = true;
        }


        return (bSuccess);
    }
}
