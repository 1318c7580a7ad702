/*
 * Checks one property statement and, when it passes, attaches a bound PropertyItem to it. Apply
 * wraps the statement's value in a TemplateValue and lets ExpressionValidator turn it into
 * arguments. It then requires the value to be valid and of an acceptable type and count.
 */
using Elrevia.Together.DesignPatterns.Core.Templet.Compiler;
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.DesignPatterns.Templet;

internal partial class PropertyChecker {
    private StatementNode property;

    public PropertyChecker(StatementNode objProperty) {
        property = objProperty;
    }

    public bool Apply() {

        bool bSuccess = false;

        ExecutionContext objPropertyType = GetPropertyType();
        if (CheckPropertyType(objPropertyType)) {

            PropertyItem objPropertyValue = new PropertyItem(objPropertyType, property.Name, property);
            TemplateValue objOwner = new TemplateValue(objPropertyValue, property.Value);
            ExpressionValidator objParser = new ExpressionValidator(objOwner);

            // The && chain stops at the first failing check, and the item is bound and stored on
            // the statement only when all four checks pass.
            if (objParser.Validate() &&
                objOwner.IsValid() &&
                CheckValueType(objPropertyType, objOwner) &&
                CheckValueCount(objPropertyType, objOwner)) {
                objPropertyValue.Bind(objOwner);
                property.SetPropertyItem(objPropertyValue);
                bSuccess = true;
            }

        }

        return (bSuccess);
    }
}
