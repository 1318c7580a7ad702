/*
 * Supplies the value of a '#' function reference in a template expression, evaluated against the
 * model returned by GetModel. The function name is matched first against fixed names and then
 * against parseSample patterns whose digits mark argument positions, so "Container.Role(owner)"
 * yields the argument "owner". DoGetValueType reports the kind each name produces, DoGetValues
 * computes an array of results, and DoGetValue takes the first of them. The source is read-only:
 * DoSetValue does nothing and DoCanSetValue refuses every value.
 */
using System;
using Elrevia.Together.DesignPatterns.Core.Templet.Compiler;
using Elrevia.Together.DesignPatterns.Model.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

internal class FunctionValueSource : ParameterValue {
    private string functionName;

    public FunctionValueSource(TemplateValue objOwner, string sSource, string sFunctionName) : base(objOwner, sSource) {
        this.functionName = sFunctionName;
    }

    /// <summary>
    /// The checks run in the same order as in DoGetValues, and a name that matches none of them
    /// stays ValueKind.Unknown.
    /// </summary>
    protected override ValueKind DoGetValueType() {

        ValueKind valueType = ValueKind.Unknown;

        if ("Container".Equals(functionName) ||
            "Container.Parent".Equals(functionName) ||
            "Client".Equals(functionName) ||
            "Supplier".Equals(functionName)) {
            valueType = ValueKind.ModelElement;
        } else if (StringUtil.parseSample("Container.Role(0)", functionName) != null) {
            valueType = ValueKind.ModelElement;
        } else if (StringUtil.parseSample("Get(0,1)", functionName) != null) {
            valueType = ValueKind.ModelElement;
        } else if (StringUtil.parseSample("Container.Parameter(0)", functionName) != null) {
            valueType = ValueKind.String;
        } else if (StringUtil.parseSample("Element.ParameterList", functionName) != null) {
            valueType = ValueKind.String;
        }
        return (valueType);
    }

    protected override object DoGetValue() {
        object returnValue = null;
        // An empty result array gives null rather than an exception.
        object[] valuesArray = DoGetValues();
        if (valuesArray.Length == 0)
            return returnValue;
        returnValue = valuesArray[0];
        return (returnValue);
    }


    protected override object[] DoGetValues() {
        if ("Container".Equals(functionName)) {
            return new object[] { GetModel().ApplyFor };
        }
        if ("Client".Equals(functionName)) {
            return new object[] { GetModel().Client };
        }
        if ("Supplier".Equals(functionName)) {
            return new object[] { GetModel().Supplier };
        }
        if ("Container.Parent".Equals(functionName)) {
            // When the applied-to object is not an Entity, this branch returns nothing and control
            // reaches the empty array at the end.
            if (GetModel().ApplyFor is Entity) {
                Entity entity = GetModel().ApplyFor as Entity;
                entity = entity.getParent();
                if (entity == null) {
                    return (new object[0]);
                }
                String metaclass = entity.getUniqueName().getMetaclass();
                // Assumes the parent's unique name is non-null; a top-level container yields no
                // value.
                if (metaclass.Equals("Package Diagram") || metaclass.Equals("Class Diagram")) {
                    return (new object[] { entity.getParent() });
                }
                return (new object[] { entity });
            }
        } else {
            if (StringUtil.parseSample("Container.Role(0)", functionName) != null) {
                // parseSample runs again here to extract the argument. An empty role such as
                // "Container.Role()" makes parseSample return null, so role is never empty here.
                String role = StringUtil.parseSample("Container.Role(0)", functionName)[0] as String;
                Entity container = GetModel().ApplyFor as Entity;
                System.Collections.ArrayList collection = new System.Collections.ArrayList();
                if (container != null) {
                    EntityEnumeration enu = container.children();
                    while (enu.hasMoreElements()) {
                        Entity e = enu.next();
                        // Only link children count. Each link whose @supplierRole equals the role
                        // adds its destination, and the comparison is exact and case-sensitive.
                        if (MetaInfoRegistry.IsLinkMetaclass(e.getUniqueName().getMetaclass())) {
                            if (role.Equals(e.getPropertyValue("@supplierRole"))) {
                                collection.Add(((Link)e).Destination);
                            }
                        }
                    }
                }
                // Copies the ArrayList into an object array in the same order; no matching links
                // gives an empty array.
                object[] returnValue = new object[collection.Count];
                for (int i = 0; i < collection.Count; i++) {
                    returnValue[i] = collection[i];
                }
                return (returnValue);
            } else if (StringUtil.parseSample("Get(0,1)", functionName) != null) {
                System.Collections.ArrayList results = StringUtil.parseSample("Get(0,1)", functionName);
                // Only the first argument is used: "Get(Main,x)" looks up "Main" through
                // FindElement, and the second argument plays no part.
                String modelName = results[0] as String;
                Entity element = GetModel().FindElement(modelName);
                if (element != null) {
                    return new object[] { element };
                }
                return new object[0];
            } else if (StringUtil.parseSample("Container.Parameter(0)", functionName) != null) {
                string parameterName = StringUtil.parseSample("Container.Parameter(0)", functionName)[0] as string;
                Entity container = GetModel().ApplyFor as Entity;
                System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
                if (container != null && parameterName != null) {
                    string parameterString = container.getPropertyValue("PatternParameters");
                    if (parameterString != null && parameterString.Length > 0) {
                        // Splitting on both separators flattens "a=1;b=2" into a, 1, b, 2, so
                        // names sit at even indices and each value at the next odd index; for "b"
                        // this yields the single value "2". A repeated name adds one value per
                        // occurrence, and a trailing name with nothing after it is skipped by the
                        // bounds check.
                        string[] arr = parameterString.Split(new char[] { ';', '=' });
                        for (int i = 0; i < arr.Length; i += 2) {
                            if (parameterName.Equals(arr[i]) && i + 1 < arr.Length) {
                                arrayList.Add(arr[i + 1]);
                            }
                        }
                    }
                }
                object[] returnValue = new object[arrayList.Count];
                for (int i = 0; i < arrayList.Count; i++) {
                    returnValue[i] = arrayList[i];
                }
                return (returnValue);
            } else if (StringUtil.parseSample("Element.ParameterList", functionName) != null) {
                string paramList = "";
                if (GetModel().GetCurrentElement() != null) {
                    // The raw Params property is reduced by ParametersUtil.ParametersNameList
                    // using the element's $language property. With no current element, paramList
                    // stays the empty string and is still returned as one value; a null Params
                    // gives an empty array.
                    paramList = GetModel().GetCurrentElement().getPropertyValue("Params");
                    if (paramList != null) {
                        paramList = ParametersUtil.ParametersNameList(paramList, GetModel().GetCurrentElement().getPropertyValue("$language"));
                    }
                }
                if (paramList != null) {
                    return new object[] { paramList };
                }
            }
        }
        return (new object[0]);
    }


    /// <summary>
    /// Setting is a no-op, matching DoIsReadOnly returning true.
    /// </summary>
    protected override void DoSetValue(object objValue) {
    }


    protected override bool DoCanSetValue(object objValue) {
        return (false);
    }


    protected override bool DoIsReadOnly() {
        return (true);
    }

}
