/*
 * Checks one template statement by its kind, reports each problem through the checker of the
 * statement's log, and returns false on the first failure. Node, parent and identity checks first
 * require the in-properties named by a MetaInfoRegistry list. They then hand each in-property and
 * each out-property to a PropertyChecker. End-of-foreach and end-of-ifdef checks only require that
 * the statement has no properties.
 */
using System;
using System.Collections.Specialized;
using Elrevia.Together.DesignPatterns.Core.Templet.Compiler;
using Elrevia.Together.OpenAPI3.DesignPatterns.Templet;

internal partial class StatementChecker {
    private Statement statement;

    public StatementChecker(Statement objStatement) {
        statement = objStatement;
    }

    private bool CheckNodeStatement() {
        bool success = false;
        if (CheckRequiredProperties(MetaInfoRegistry.GetIgnoredLinkNames())) {
            // Assumes ignored-link checking guarantees "shapetype" exists; a shape type that is
            // not a link needs no roles.
            string shapeType = MetaInfoRegistry.GetMetaclass(statement.getInProperty("shapetype").Value);
            // Roles are required only when the shape type resolves to a link metaclass. A null or
            // non-link type skips the role check, because the condition short-circuits, and goes
            // straight to the property checks.
            if (shapeType == null || !MetaInfoRegistry.IsLinkMetaclass(shapeType) || CheckRequiredProperties(MetaInfoRegistry.GetRoleNames())) {
                // The && short-circuits, so out-properties are not checked once an in-property
                // fails, and only the first failing property is reported.
                if (CheckInProperties() && CheckOutProperties()) {
                    success = true;
                }
            }
        }
        return (success);
    }

    private bool CheckParentStatement() {
        bool success = false;
        if (CheckRequiredProperties(MetaInfoRegistry.GetParentNames())) {
            if (CheckInProperties() && CheckOutProperties()) {
                success = true;
            }
        }
        return (success);
    }

    private bool CheckIdentityStatement() {
        bool success = false;
        if (CheckRequiredProperties(MetaInfoRegistry.GetIdentityNames())) {
            if (CheckInProperties() && CheckOutProperties()) {
                success = true;
            }
        }
        return (success);
    }

    /// <summary>
    /// End statements must carry no properties; any in or out property is an error tied to the
    /// statement number.
    /// </summary>
    private bool CheckEndForeach() {
        if (statement.InPropertyCount > 0 || statement.OutPropertyCount > 0) {
            statement.GetLog().GetChecker().ReportError(PatternResources.GetFormattedString("$error_bad_endforeach", statement.Number.ToString()), "", statement.Number.ToString());
            return false;
        }
        return (true);
    }

    private bool CheckEndIfdef() {
        // Same rule as CheckEndForeach, but with its own error text.
        if (statement.InPropertyCount > 0 || statement.OutPropertyCount > 0) {
            statement.GetLog().GetChecker().ReportError(PatternResources.GetFormattedString("$error_bad_endifdef", statement.Number.ToString()), "", statement.Number.ToString());
            return false;
        }
        return (true);
    }

    /// <summary>
    /// Stops at the first missing property, so only one error is reported per statement.
    /// </summary>
    private bool CheckRequiredProperties(StringEnumerator objEnumerator) {
        bool bSuccess = true;
        while (objEnumerator.MoveNext()) {
            String sPropertyName = objEnumerator.Current;
            if (statement.getInProperty(sPropertyName) == null) {
                // Here the statement number goes in the second argument and the missing property
                // name in the third, while the end checks pass an empty string second and the
                // number third.
                statement.GetLog().GetChecker().ReportError(PatternResources.GetString("$error_in_required"), statement.Number.ToString(), sPropertyName);
                bSuccess = false;
                break;
            }
        }
        return (bSuccess);
    }

    private bool CheckInProperties() {
        bool bSuccess = true;
        for (int i = 0; i < statement.InPropertyCount; i++) {
            // A fresh PropertyChecker is built for each property, and the loop stops at the first
            // Apply that returns false.
            StatementNode objInProperty = statement.getInProperty(i) as StatementNode;
            PropertyChecker objParseProperty = new PropertyChecker(objInProperty);
            if (!objParseProperty.Apply()) {
                bSuccess = false;
                break;
            }
        }
        return (bSuccess);
    }

    private bool CheckOutProperties() {
        bool bSuccess = true;
        for (int i = 0; i < statement.OutPropertyCount; i++) {
            // Out-properties follow the same first-failure rule as CheckInProperties.
            StatementNode objOutProperty = statement.getOutProperty(i) as StatementNode;
            PropertyChecker objParseProperty = new PropertyChecker(objOutProperty);
            if (!objParseProperty.Apply()) {
                bSuccess = false;
                break;
            }
        }
        return (bSuccess);
    }
}
