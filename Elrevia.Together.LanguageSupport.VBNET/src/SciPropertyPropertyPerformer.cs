/*
 * Reads, validates and writes VB.NET property-member properties on the member's compound code
 * element, with the same GetValue, CanSetValue and SetValue flow as the operation performer.
 * MethodImplementsText, $overloads, $readwriteaccess and $default are handled here; every other
 * name goes to the base PropertyPropertyPerformer. $readwriteaccess is a three-way value built
 * from the READ_ONLY and WRITE_ONLY flags, and $default reflects PARAMETRIZED_PROPERTY. All three
 * methods swallow exceptions, which yields null or false.
 */
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils.Properties;
using Elrevia.Together.InternalAPI.Util;
using Elrevia.Together.OpenAPI3.SCI;
using Elrevia.Together.ModelPerformers.Basics;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.ModelPerformers.Properties;
using Elrevia.SCI;

internal class SciPropertyPropertyPerformer : Elrevia.Together.ModelPerformers.Properties.PropertyPropertyPerformer {

  /// <summary>
  /// The static constructor fills this once, and afterwards it is only enumerated through
  /// propertyNames.
  /// </summary>
  private static Hashset propertyNameSet = new Hashset();  
  
  static SciPropertyPropertyPerformer() {
    propertyNameSet.Add("$abstract");
    propertyNameSet.Add("Alias");
    propertyNameSet.Add("Associates");
    propertyNameSet.Add("Body");
    propertyNameSet.Add("$default");
    propertyNameSet.Add("docComment");
    propertyNameSet.Add("Getter");
    propertyNameSet.Add("$language");
    propertyNameSet.Add("MethodImplementsText");
    propertyNameSet.Add("$name");
    propertyNameSet.Add("New");
    propertyNameSet.Add("$overloads");
    propertyNameSet.Add("Override");
    propertyNameSet.Add("Output");
    propertyNameSet.Add("Params");
    propertyNameSet.Add("@preconditions");
    propertyNameSet.Add("@postconditions");
    propertyNameSet.Add("ReadOnly");
    propertyNameSet.Add("$readwriteaccess");
    propertyNameSet.Add("Sealed");
    propertyNameSet.Add("Semantics");
    propertyNameSet.Add("Static");
    propertyNameSet.Add("Setter");
    propertyNameSet.Add("$shortType");
    propertyNameSet.Add("Static");
    propertyNameSet.Add("@stereotype");
    propertyNameSet.Add("TypeName");
    propertyNameSet.Add("TypeRefElement");
    propertyNameSet.Add("Visibility");
    propertyNameSet.Add("Virtual");
  }

  protected override string GetValue (Element element, string propName) {
    string result = null;
    // A non-compound element gives null here and then an exception inside the try, so the result
    // stays null.
    SciCompoundMember sciProperty = SciUtils.FindCodeElement(element) as SciCompoundMember;
    try {
      switch (propName) {
        case "MethodImplementsText": result = ModelElementUtils.GetInterfaceMemberText(sciProperty); break;
        case "$overloads": result = sciProperty.SciProperties[SciProperty.OVERLOADS].ToString(); break;
        // READ_ONLY is tested first, so a member with both flags set reads as "readonly"; with
        // neither flag set, it reads as "read and write".
        case "$readwriteaccess":  result = getRWPropValue(sciProperty); break;
        // $default renders the PARAMETRIZED_PROPERTY flag as "True" or "False".
        case "$default": result = sciProperty.SciProperties[SciProperty.PARAMETRIZED_PROPERTY].ToString(); break;
        default: result = base.GetValue(element, propName); break;
      }
    } catch(Exception) {}
    return result;
  }

  protected override bool CanSetValue(Element element, string propName, string propValue) {
    bool result = false;
    SciCompoundMember sciProperty = SciUtils.FindCodeElement(element) as SciCompoundMember;
    // This lookup sits outside the try, so an exception from it reaches the caller.
    SciElement sciClassMember = SciHelperAccess.SciHelper.FindSciElement((Element)element.getParent());
    try {
      switch (propName) {
        case "MethodImplementsText": result = ModelElementUtils.CanSetInterfaceMemberText(sciProperty, propValue); break;
        case "$overloads": result = SciUtils.CanSetSciProperty(sciProperty, sciClassMember, SciProperty.OVERLOADS, bool.TrueString.Equals(propValue)); break;
        // This three-argument overload only asks CanSetSciProperty and changes nothing.
        case "$readwriteaccess":  result = setSciPropertyRW(sciProperty, sciClassMember, propValue); break;
        case "$default": result = SciUtils.CanSetSciProperty(sciProperty, sciClassMember, SciProperty.PARAMETRIZED_PROPERTY, bool.TrueString.Equals(propValue)); break;
        default: result = base.CanSetValue (element, propName, propValue); break;
      }
    } catch(Exception) {
      result = false;
    }
    return result;
  }

  protected override Property SetValue(Element element, string propName, string propValue) {
    bool setDone = false;
    string sPropValue = (propValue == null) ? null : propValue.Trim();
    SciCompoundMember sciProperty = SciUtils.FindCodeElement(element) as SciCompoundMember;
    try {
      switch (propName) {
        case "MethodImplementsText": setDone = ModelElementUtils.SetInterfaceMemberText(sciProperty, propValue); break;
        // $overloads and $default compare the untrimmed propValue against "True", while the
        // returned adapter carries the trimmed value.
        case "$overloads": setDone = SciUtils.SetSciProperty(sciProperty, SciProperty.OVERLOADS, bool.TrueString.Equals(propValue)); break;
        case "$readwriteaccess":  setDone = setSciPropertyRW(sciProperty, propValue); break;
        case "$default": setDone = SciUtils.SetSciProperty(sciProperty, SciProperty.PARAMETRIZED_PROPERTY, bool.TrueString.Equals(propValue)); break;
        // The base result is returned directly, so setDone and the adapter below do not apply.
        default: return base.SetValue(element, propName, sPropValue);
      }
    } catch(Exception) {/* do nothing */}
    return setDone ? new PropertyAdapter(propName, sPropValue, element) : null;
  }

  private string getRWPropValue(SciElement sciProperty) {
    string result = null;
    if (sciProperty.SciProperties[SciProperty.READ_ONLY]) {
      result = "readonly";
    } else if (sciProperty.SciProperties[SciProperty.WRITE_ONLY]) {
      result = "writeonly";
    } else {
      result = "read and write";
    }
    return result;
  }

  /// <summary>
  /// The opposite flag is cleared before the wanted one is set, and &amp;&amp; skips the second
  /// write when the first fails. If the first write succeeds and the second fails, the opposite
  /// flag stays cleared. Any value other than the three exact, case-sensitive strings, for example
  /// "ReadOnly", returns false and changes nothing.
  /// </summary>
  private bool setSciPropertyRW(SciElement sciProperty, string value) {
    bool result = false;
    switch (value) {
      case "readonly" :
        result = SciUtils.SetSciProperty(sciProperty, SciProperty.WRITE_ONLY, false);
        result = result && SciUtils.SetSciProperty(sciProperty, SciProperty.READ_ONLY, true);
        break;
      case "writeonly" :
        result = SciUtils.SetSciProperty(sciProperty, SciProperty.READ_ONLY, false);
        result = result && SciUtils.SetSciProperty(sciProperty, SciProperty.WRITE_ONLY, true);
        break;
      case "read and write" :
        result = SciUtils.SetSciProperty(sciProperty, SciProperty.READ_ONLY, false);
        result = result && SciUtils.SetSciProperty(sciProperty, SciProperty.WRITE_ONLY, false);
        break;
    }
    return result;
  }

  /// <summary>
  /// Mirrors the two-argument overload step for step, using CanSetSciProperty against the enclosing
  /// class element. A change is reported possible only when both flag changes are possible, in the
  /// same order.
  /// </summary>
  private bool setSciPropertyRW(SciElement sciProperty, SciElement sciClassMember, string value) {
    bool result = false;
    switch (value) {
      case "readonly" :
        result = SciUtils.CanSetSciProperty(sciProperty, sciClassMember, SciProperty.WRITE_ONLY, false);
        result = result && SciUtils.CanSetSciProperty(sciProperty, sciClassMember, SciProperty.READ_ONLY, true);
        break;
      case "writeonly" :
        result = SciUtils.CanSetSciProperty(sciProperty, sciClassMember, SciProperty.READ_ONLY, false);
        result = result && SciUtils.CanSetSciProperty(sciProperty, sciClassMember, SciProperty.WRITE_ONLY, true);
        break;
      case "read and write" :
        result = SciUtils.CanSetSciProperty(sciProperty, sciClassMember, SciProperty.READ_ONLY, false);
        result = result && SciUtils.CanSetSciProperty(sciProperty, sciClassMember, SciProperty.WRITE_ONLY, false);
        break;
    }
    return result;
  }

  protected override IEnumerator  propertyNames() {
    return propertyNameSet.GetEnumerator();
  }
}
