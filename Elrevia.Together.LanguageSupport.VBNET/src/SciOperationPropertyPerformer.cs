/*
 * Reads, validates and writes VB.NET operation properties on the method's code element. The
 * performer framework lists the names through propertyNames and then calls GetValue, CanSetValue
 * or SetValue per name. $overloads, MethodHandlesText and, for checks and writes,
 * MethodImplementsText are handled here against SCI flags and the "vbnet" language helper; all
 * other names go to the base OperationPropertyPerformer. Each of the three methods swallows
 * exceptions, so a failure shows up as null or false.
 */
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils.Properties;
using Elrevia.Together.OpenAPI3.SCI;
using Elrevia.Together.InternalAPI.Util;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.ModelPerformers.Basics;
using Elrevia.Together.ModelPerformers.Properties;
using Elrevia.SCI;

internal class SciOperationPropertyPerformer : Elrevia.Together.ModelPerformers.Properties.OperationPropertyPerformer {

  /// <summary>
  /// Names this performer exposes; the static constructor fills it once, and afterwards it is only
  /// read through propertyNames.
  /// </summary>
  private static Hashset propertyNameSet = new Hashset();  
  
  static SciOperationPropertyPerformer() {
    propertyNameSet.Add("$abstract");
    propertyNameSet.Add("Alias");
    propertyNameSet.Add("Associates");
    propertyNameSet.Add("Body");
    propertyNameSet.Add("docComment");
    propertyNameSet.Add("Extern");
    propertyNameSet.Add("Input");
    propertyNameSet.Add("$issubroutine");
    propertyNameSet.Add("$language");
    propertyNameSet.Add("MethodImplementsText");
    propertyNameSet.Add("MethodHandlesText");
    propertyNameSet.Add("$name");
    propertyNameSet.Add("New");
    propertyNameSet.Add("Override");
    propertyNameSet.Add("$overloads");
    propertyNameSet.Add("Output");
    propertyNameSet.Add("Params");
    propertyNameSet.Add("@postconditions");
    propertyNameSet.Add("@preconditions");
    propertyNameSet.Add("ReadOnly");
    propertyNameSet.Add("ReturnTypeName");
    propertyNameSet.Add("ReturnTypeRefElement");
    propertyNameSet.Add("ReturnValue");
    propertyNameSet.Add("Semantics");
    propertyNameSet.Add("$shortType");
    propertyNameSet.Add("Static");
    propertyNameSet.Add("@stereotype");
    propertyNameSet.Add("Sealed");
    propertyNameSet.Add("Time");
    propertyNameSet.Add("TypeName");
    propertyNameSet.Add("Virtual");
    propertyNameSet.Add("Visibility");
  }

  protected override string GetValue (Element element, string propName) {
    string result = null;
    // If the element has no SciMethod, the cast yields null and the first dereference throws into
    // the empty catch, so the result is null.
    SciMethod sciMethod = SciUtils.FindCodeElement(element) as SciMethod;
    try {
      switch (propName) {
        // The OVERLOADS flag is rendered with bool.ToString, giving "True" or "False".
        case "$overloads": result = sciMethod.SciProperties[SciProperty.OVERLOADS].ToString(); break;
        case "MethodHandlesText":
          // Handles text is read only for methods flagged as interface member implementations;
          // otherwise the result stays null.
          if (sciMethod.SciProperties[SciProperty.INTERFACE_MEMBER_IMPLEMENTATION]) {
            SciVBNetHelper helper = (SciVBNetHelper)SciModelAccess.Model.GetLanguageHelper("vbnet");
            SciEventList events = helper.GetEventList(sciMethod);
            if (events != null) {
              result = events.GetText();
            }
          }
          break;
        default: result = base.GetValue(element, propName); break;
      }
    } catch(Exception) {}
    return result;
  }

  protected override bool CanSetValue(Element element, string propName, string propValue) {
    bool result = false;
    SciMethod sciMethod = SciUtils.FindCodeElement(element) as SciMethod;
    // This lookup sits outside the try, so an exception from it reaches the caller instead of
    // becoming false.
    SciElement sciEnclosingClass = SciHelperAccess.SciHelper.FindSciElement((Element)element.getParent());
    try {
      switch (propName) {
        // bool.TrueString.Equals is ordinal and case-sensitive, so only "True" asks to turn the
        // flag on; "true" or " True" ask to turn it off.
        case "$overloads": result = SciUtils.CanSetSciProperty(sciMethod, sciEnclosingClass, SciProperty.OVERLOADS, bool.TrueString.Equals(propValue)); break;
        case "MethodHandlesText": 
            if (sciMethod.SciProperties[SciProperty.INTERFACE_MEMBER_IMPLEMENTATION]) {
              SciVBNetHelper helper = (SciVBNetHelper)SciModelAccess.Model.GetLanguageHelper("vbnet");
              SciEventList events = helper.GetEventList(sciMethod);
              if (events != null) {
                result = events.CanSetText(propValue);
              }
            }
          break;
        // When the parent is an Interface, the answer is false without consulting the interface
        // member list.
        case "MethodImplementsText": result = ((Element)element.getParent()).getUniqueName().getMetaclass() != "Interface" && ModelElementUtils.CanSetInterfaceMemberText(sciMethod, propValue); break;
        default: result = base.CanSetValue (element, propName, propValue); break;
      }
    } catch(Exception) {
      result = false;
    }
    return result;
  }

  protected override Property SetValue(Element element, string propName, string propValue) {
    bool setDone = false;
    SciMethod sciMethod = SciUtils.FindCodeElement(element) as SciMethod;
    // The trimmed value feeds $overloads, the base call and the returned adapter. The handles and
    // implements texts get the value as passed.
    string sPropValue = (propValue == null) ? null : propValue.Trim();
    try {
      switch (propName) {
        case "$overloads": setDone = SciUtils.SetSciProperty(sciMethod, SciProperty.OVERLOADS, bool.TrueString.Equals(sPropValue)); break;
        case "MethodHandlesText":
          if (sciMethod.SciProperties[SciProperty.INTERFACE_MEMBER_IMPLEMENTATION]) {
            SciVBNetHelper helper = (SciVBNetHelper)SciModelAccess.Model.GetLanguageHelper("vbnet");
            SciEventList events = helper.GetEventList(sciMethod);
            if (events != null) {
              events.SetText(propValue);
              setDone = true;
            }
          }
          break;
        case "MethodImplementsText": setDone = ModelElementUtils.SetInterfaceMemberText(sciMethod, propValue); break;
        // Returns the base result directly, bypassing the setDone check below.
        default: return base.SetValue(element, propName, sPropValue);
      }
    } catch(Exception) {
      /* do nothing */
    }
    // A PropertyAdapter carrying the trimmed value signals success. Null means nothing was set,
    // including after a swallowed exception.
    return setDone ? new PropertyAdapter(propName, sPropValue, element) : null;
  }

  protected override IEnumerator  propertyNames() {
    return propertyNameSet.GetEnumerator();
  }
}
