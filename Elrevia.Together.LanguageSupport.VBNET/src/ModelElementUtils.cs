/*
 * Static helpers for the VB.NET language support: visibility and ownership checks on model
 * elements, root-namespace lookups, and access to a member's interface-implementation list through
 * the "vbnet" language helper. The three interface-member text methods share
 * getInterfaceMemberList and return null or false when no list comes back. FormatParameters turns
 * a parameter list into a comma-separated signature string.
 */
using System;
using System.Text;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.SCI;
using Elrevia.Together.ModelPerformers.Basics;
using Elrevia.SCI;

internal abstract class ModelElementUtils {
  /**Operation will be visible
   */
  public static bool IsNotExtern(Element elem) {
    bool result = true;
    // Only operations are checked, and every other metaclass counts as not extern. An operation is
    // extern only when its Extern property reads exactly Boolean.TrueString.
    if (elem.getUniqueName().getMetaclass() == "Operation") {
      result = (((PropertyMap)ModelSearchHelper.GetEntity(elem)).getPropertyValue("Extern") != Boolean.TrueString);
    }
    return result;
  }

  public static string GetInterfaceMemberText(SciMember elem) {
    string result = null;
    SciInterfaceMemeberList implemsList = getInterfaceMemberList(elem);
    if (implemsList != null) {
      result = implemsList.GetText();
    }
    return result;
  }

  public static bool CanSetInterfaceMemberText(SciMember elem, string text) {
    bool result = false;
    SciInterfaceMemeberList implemsList = getInterfaceMemberList(elem);
    if (implemsList != null) {
      result = implemsList.CanSetText(text);
    }
    return result;
  }

  public static bool SetInterfaceMemberText(SciMember elem, string text) {
    bool result = false;
    SciInterfaceMemeberList implemsList = getInterfaceMemberList(elem);
    if (implemsList != null) {
      // Reports true as soon as a list exists, whatever SetText does with the text.
      implemsList.SetText(text);
      result = true;
    }
    return result;
  }

  private static SciInterfaceMemeberList getInterfaceMemberList(SciMember elem) {
    SciVBNetHelper helper = (SciVBNetHelper)SciModelAccess.Model.GetLanguageHelper("vbnet");
    return helper.GetInterfaceMemberList(elem);
  }

  public static string FormatParameters(SciParameterList parameters, string originator, bool includeParamNames, TypeNameResolver typeResolver) {
    bool noParams = true;
    StringBuilder result = new StringBuilder();
    // Entries that are not SciParameter are skipped. With names on, params a and b, and a resolver
    // that returns Integer and String, the builder holds "a as Integer,b as String," before the
    // trailing comma is cut. An empty list gives "".
    IEnumerator e = parameters.Parameters.GetEnumerator();
    while (e.MoveNext()) {
      SciParameter parameter = e.Current as SciParameter;
      if (parameter != null) {
        string enclosingClassRelativeName = typeResolver(originator, parameter.Type);
        if (includeParamNames) {
          result.Append(parameter.Name);
          result.Append(" as ");
        }
        result.Append(enclosingClassRelativeName);             
        result.Append(",");
        noParams = false;
      }
    }
    // The flag guards the comma removal, so an empty builder is never shortened.
    if (!noParams) {
      result.Remove(result.Length - 1, 1);
    }
    return result.ToString();
  }

  internal static bool HasEmptyRootNamespace(Entity project) {
    bool result = true;
    // When no Project is found, the namespace counts as empty; a null or whitespace-only
    // rootNamespace also counts as empty.
    Entity entity = ModelSearchHelper.FindParentByMetaclass(project, "Project", true);
    if (entity != null) {
      string rootNamespace = ((PropertyMap)entity).getPropertyValue("rootNamespace");
      result = ((rootNamespace == null) || (rootNamespace.Trim().Length == 0));
    }
    return result;
  }
  
  internal static bool IsEmptyRootNamespaceForProject(Entity entity) {
    bool result = true;
    // Non-Project entities always report true; only a Project has its rootNamespace examined.
    string metaclass = ((Element)entity).getUniqueName().getMetaclass();
    if (metaclass == "Project") {
      result = HasEmptyRootNamespace(entity);
    }
    return result;
  }
  
  private ModelElementUtils () {
  }

  public static bool IsTypeOwnedByPackageOrProject(Element entity) {
    bool result = false;
    Entity parentEntity = ModelSearchHelper.GetEntity(entity);
    if (parentEntity != null) {
      // The scope is the parent of the entity that GetEntity returns. The five type metaclasses
      // count as owned only under a Package or Project, so a class nested in a class yields false.
      // Other metaclasses yield true, and a null entity yields false.
      string scopeMetaclass = ((Element)((Element)parentEntity).getParent()).getUniqueName().getMetaclass();
      string metaclass = entity.getUniqueName().getMetaclass();
      switch(metaclass) {
        case "Class":
        case "Interface":
        case "Struct":
        case "Delegate":
        case "Enum": result = (scopeMetaclass == "Package") || (scopeMetaclass == "Project");
          break;
        default: result = true;
          break;
      }
    }
    return result;      
  }
}
